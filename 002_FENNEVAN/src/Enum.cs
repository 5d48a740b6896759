/*
 * Holds three enums, with helpers that parse them from text or numbers and turn a Frequency into a
 * rate per day. Text parsing first tries an exact, case-sensitive name match, then the text with
 * spaces removed, so "Every Day" becomes EveryDay. Text that matches neither way falls back to
 * VeryPoor or Never. ToFrequency(double) inverts ConvertFrequency by choosing the nearest rate.
 */
namespace FENNEVAN {
    public class Enum {
        public enum Satisfaction { VeryPoor = 1, Poor = 2, Fair = 3, Good = 4, VeryGood = 5 }
        /// <summary>
        /// A null text fails the first loop and then throws at Replace.
        /// </summary>
        public static Satisfaction ToSatisfaction(string text) {
            foreach (Satisfaction i in System.Enum.GetValues(typeof(Satisfaction))) {
                if (i.ToString().Equals(text)) return i;
            }
            foreach (Satisfaction i in System.Enum.GetValues(typeof(Satisfaction))) {
                if (i.ToString().Equals(text.Replace(" ", ""))) return i;
            }
            return Satisfaction.VeryPoor;
        }
        /// <summary>
        /// Numbers outside 1 to 5, such as 0, give VeryPoor.
        /// </summary>
        public static Satisfaction ToSatisfaction(int text) {
            foreach (Satisfaction i in System.Enum.GetValues(typeof(Satisfaction))) {
                if ((int)i==text) return i;
            }
            return Satisfaction.VeryPoor;
        }
        public enum Frequency { Never = 0, OnceAYear = 1, TwiceAYear = 2, EveryThreeMonths = 3, EveryMonth = 4, EveryWeek = 5, EveryCoupleDays = 6, EveryDay = 7, WorkingDays = 8, Weekend = 9 }
        /// <summary>
        /// Rates are occurrences per day: EveryWeek is 7/49 = 1/7, about 0.143, and EveryMonth is
        /// 1/30, about 0.033. A value outside the enum gives 0.
        /// </summary>
        public static double ConvertFrequency(Frequency f) {
            switch (f) {
                case Frequency.Never: return 0;
                case Frequency.OnceAYear: return 1.0 / 365;
                case Frequency.TwiceAYear: return 2.0 / 365;
                case Frequency.EveryThreeMonths: return 4.0 / 365;
                case Frequency.EveryMonth: return 1.0 / 30;
                case Frequency.EveryWeek: return 7.0 / 49;
                case Frequency.EveryCoupleDays: return 3.0 / 7;
                case Frequency.WorkingDays: return 5.0 / 7;
                case Frequency.Weekend: return 2.0 / 7;
                case Frequency.EveryDay: return 1;
            }
            return 0;
        }
        public static double ConvertFrequency(string text) {
            Frequency f = ToFrequency(text);
            return ConvertFrequency(f);
        }
        public static Frequency ToFrequency(string text) {
            foreach (Frequency i in System.Enum.GetValues(typeof(Frequency))) {
                if (i.ToString().Equals(text)) return i;
            }
            foreach (Frequency i in System.Enum.GetValues(typeof(Frequency))) {
                if (i.ToString().Equals(text.Replace(" ", ""))) return i;
            }
            return Frequency.Never;
        }
        /// <summary>
        /// For 0.15, EveryWeek (0.143) differs by 0.007 and Weekend (0.286) by 0.136, so EveryWeek
        /// wins. Because the comparison is strict, a tie keeps the earlier member.
        /// </summary>
        public static Frequency ToFrequency(double value) {
            if (value >= 1) return Frequency.EveryDay;
            if (value <= 0) return Frequency.Never;
            double delta = 1;
            Frequency result = Enum.Frequency.Never;
            foreach (Enum.Frequency i in System.Enum.GetValues(typeof(Enum.Frequency))) {
                double fvalue = System.Math.Abs(ConvertFrequency(i) - value);
                if (fvalue < delta) {
                    delta = fvalue;
                    result = i;
                }
            }
            return result;
        }
        public enum Repeat { Day = 1, Week = 2, Month = 3, Year = 4 }
    }
}
