/*
 * Holds one record as a list of string fields, parsed from and joined back into
 * separator-delimited text. Typed getters and setters store ints, doubles, bools and date-times as
 * text. Get returns empty text for an index outside the list, and the typed getters fall back to
 * zero, false or year 1 from that. Set past the end pads the list with empty fields. Count and the
 * header array decide how many columns DefaultView builds, and Configuration.Element only adds a
 * constructor that parses a line.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace FENNEVAN
{
    public abstract class AbElement
    {
        private ArrayList array = new ArrayList();
        /// <summary>
        /// Comma unless a subclass assigns another; FromString, ToString and Set all depend on it.
        /// </summary>
        protected char separator = ',';
        /// <summary>
        /// Column names, empty unless a subclass fills them.
        /// </summary>
        protected string[] header = new string[0];

        protected AbElement()
        {

        }

        /// <summary>
        /// Falls back to "Header" plus the index, e.g. "Header3", for indexes the header array does
        /// not cover.
        /// </summary>
        public string GetHeader(int index)
        {
            if (0 <= index && index < header.Length)
                return header[index];
            return "Header" + index;
        }

        public DataGridView DefaultView()
        {
            DataGridView view = new DataGridView();
            // The key column is added first and hidden, so data columns start at grid column 1.
            int kcol = view.Columns.Add("Key", "Key");
            view.Columns[kcol].Visible = false;
            // Adds one column per Count, which is at least header.Length.
            for (int i = Count, s = 0; s < i; s++)
                view.Columns.Add(GetHeader(s), GetHeader(s));
            return view;
        }

        public override string ToString()
        {
            String text = "";
            int count = 0;
            // Looks from the end for the last field that is not "", so trailing empty fields are
            // left out of the text.
            for (int i = array.Count - 1; 0 <= i; i--)
            {
                if (array[i] != "")
                {
                    count = i + 1;
                    break;
                }
            }
            for (int i = 0; i < count; i++)
                text += array[i] + (i == count - 1 ? "" : "" + separator);
            return text;
        }

        /// <summary>
        /// Parses in place and returns the same instance so calls can be chained.
        /// </summary>
        public AbElement From(string text)
        {
            FromString(text);
            return this;
        }

        public void FromString(string text)
        {
            // Split keeps empty fields, so "a,,b" gives three fields and "" gives one empty field.
            string[] splited = text.Split(separator);
            array.Clear();
            for (int i = 0; i < splited.Length; i++)
                array.Add(splited[i]);
        }

        public string[] GetRange(int startIndex)
        {
            return GetRange(startIndex, array.Count);
        }

        /// <summary>
        /// stopIndex is exclusive, e.g. (1, 3) returns fields 1 and 2.
        /// </summary>
        public string[] GetRange(int startIndex, int stopIndex)
        {
            if (stopIndex < startIndex)
                return new string[0];

            string[] range = new string[stopIndex - startIndex];
            for (int moveto = startIndex; moveto < stopIndex; moveto++)
                range[moveto - startIndex] = array[moveto].ToString();
            return range;
        }

        public string Get(int index)
        {
            if (0 <= index && index < array.Count)
                return array[index].ToString();
            else
                return "";
        }

        /// <summary>
        /// The text has the separator replaced with a space so the record still splits the same
        /// way.
        /// </summary>
        public void Set(int index, string text)
        {
            if (0 <= index && index < array.Count)
                array[index] = text.Replace(separator, ' ');
            else
            {
                // Pads with empty fields up to index, e.g. with two fields, index 4 adds "" at 2
                // and 3 and then the text at 4.
                for (int i = array.Count; i < index; i++)
                    array.Add("");
                array.Add(text.Replace(separator, ' '));
            }
        }

        public int GetInt(int index)
        {
            int val = 0;
            if (int.TryParse(Get(index), out val))
                return val;
            else
                return 0;
        }

        /// <summary>
        /// Parsing uses the invariant culture, the same form Set(int, double) writes, so a
        /// comma-decimal culture cannot split the value on a comma separator.
        /// </summary>
        public double GetDouble(int index)
        {
            double val = 0;
            if (double.TryParse(Get(index), System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out val))
                return val;
            else
                return 0;
        }

        public bool GetBool(int index)
        {
            // Only the exact text "true" counts, so "True" or "1" give false.
            return Get(index).Equals("true");
        }

        public System.DateTime GetDateTime(int index)
        {
            return TimeFromString(Get(index));
        }

        public void Set(int index, int value)
        {
            Set(index, value.ToString());
        }

        public void Set(int index, double value)
        {
            Set(index, value.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }

        public void Set(int index, bool value)
        {
            Set(index, value ? "true" : "false");
        }

        /// <summary>
        /// Written as a four-digit year, month and day, a space, then hours, minutes and seconds
        /// each followed by h, m and s; TimeFromString reads this form back.
        /// </summary>
        public void Set(int index, System.DateTime value)
        {
            Set(index, value.Year.ToString("0000") + "-"
                        + value.Month.ToString("00") + "-"
                        + value.Day.ToString("00") + " "
                        + value.Hour.ToString("00") + "h"
                        + value.Minute.ToString("00") + "m"
                        + value.Second.ToString("00") + "s");
        }

        /// <summary>
        /// Date part alone, which GetDateTime reads back with a time of 00:00:00.
        /// </summary>
        public void SetDate(int index, System.DateTime value)
        {
            Set(index, value.Year.ToString("0000") + "-"
                        + value.Month.ToString("00") + "-"
                        + value.Day.ToString("00"));
        }

        /// <summary>
        /// Time part alone; when it is read back, the date stays year 1, month 1, day 1.
        /// </summary>
        public void SetTime(int index, System.DateTime value)
        {
            Set(index, value.Hour.ToString("00") + "h"
                        + value.Minute.ToString("00") + "m"
                        + value.Second.ToString("00") + "s");
        }

        /// <summary>
        /// Appends the text as given, as a new last field.
        /// </summary>
        public void Add(string text)
        {
            array.Add(text);
        }

        public bool Contain(string text)
        {
            return array.Contains(text);
        }

        public void Remove(string text)
        {
            array.Remove(text);
        }

        /// <summary>
        /// Resets the record to count empty fields.
        /// </summary>
        public void New(int count)
        {
            array.Clear();
            for (int i = 0; i < count; i++)
                array.Add("");
        }

        /// <summary>
        /// Position just after the last field holding more than spaces, but not less than the
        /// header count; e.g. fields "a", " ", "" give 2 with two headers and 1 with none.
        /// </summary>
        public int Count
        {
            get
            {
                int lastindex = 0;
                for (int i = 0; i < array.Count; i++)
                    if (!array[i].ToString().Replace(" ", "").Equals(""))
                        lastindex = i + 1;
                return Math.Max(lastindex, header.Length);
            }
        }

        /// <summary>
        /// Parses the space-separated tokens: one containing '-' or '/' is a date, and one
        /// containing h, m, s or ':' is a time. A part that is not found keeps year 1, month 1, day
        /// 1 or 00:00:00. Any parse or range error returns year 1, month 1, day 1.
        /// </summary>
        private System.DateTime TimeFromString(string text)
        {
            try
            {
                char[] chardate = new char[] { '-', '/' };
                char[] chartime = new char[] { 'h', 'm', 's', ':' };

                string[] datetime = text.Split(' ');
                int year = 1, month = 1, day = 1;
                int hour = 0, minute = 0, second = 0;
                foreach (string dt in datetime)
                {
                    bool isSplitByDate = false;
                    foreach (char c in chardate)
                        if (dt.Contains(c))
                            isSplitByDate = true;

                    bool isSplitByTime = false;
                    if (!isSplitByDate)
                        foreach (char c in chartime)
                            if (dt.Contains(c))
                                isSplitByTime = true;

                    if (isSplitByDate)
                    {
                        string[] split = dt.Split(chardate);
                        if (2 < split.Length)
                        {
                            // The dash form is year-month-day.
                            if (dt.Contains('-'))
                            {
                                year = Convert.ToInt32(split[0]);
                                month = Convert.ToInt32(split[1]);
                                day = Convert.ToInt32(split[2]);
                            }
                            else
                            {
                                // The slash form has the year last: years above 2500 read day
                                // first, others month first. E.g. 4/2/2600 gives day 4, month 2
                                // and, after the subtraction below, year 2057.
                                year = Convert.ToInt32(split[2]);
                                if (2500 < year)
                                {
                                    month = Convert.ToInt32(split[1]);
                                    day = Convert.ToInt32(split[0]);
                                }
                                else
                                {
                                    month = Convert.ToInt32(split[0]);
                                    day = Convert.ToInt32(split[1]);
                                }
                            }
                            // This applies to dash dates too.
                            if (2500 < year)
                                year -= 543;
                        }
                    }
                    else if (isSplitByTime)
                    {
                        // "14h07m09s" splits into 14, 07, 09 and a trailing empty part, and
                        // "14:07:09" into three parts; both pass the length test.
                        string[] split = dt.Split(chartime);
                        if (2 < split.Length)
                        {
                            hour = Convert.ToInt32(split[0]);
                            minute = Convert.ToInt32(split[1]);
                            second = Convert.ToInt32(split[2]);
                        }
                    }
                }
                return new System.DateTime(year, month, day, hour, minute, second);
            }
            catch
            {
                return new System.DateTime(1, 1, 1);
            }
        }
    }


    namespace Configuration
    {
        public class Element : AbElement
        {
            public Element(string text)
            {
                FromString(text);
            }
        }
    }

}
