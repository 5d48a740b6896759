/*
 * Exposes an installation value from the hash of the first CPU id element. Also offers a key check
 * that stores its message statically for ErrorMessage to read after IsValid.
 */
namespace FENNEVAN.Security {
    public class Keys {
        /// <summary>
        /// When the CPU id result has zero length, the value is 0.
        /// </summary>
        private static int HardwareInfo() {
            if (FENNEVAN.MachineInfo.CPU.GetCPUId().Length>0)
            return FENNEVAN.MachineInfo.CPU.GetCPUId()[0].GetHashCode();
            else return 0;
        }
        public static string Installation { get { return HardwareInfo().ToString();} }
        static string errormessage = "";
        public static bool IsValid(string softwarename, string email, string key) {
            int b = 0; // Invalid key
            errormessage = "Invalided Key. (Error Code: " + b + ")";
            return false;
        }
        public static string ErrorMessage { get { return errormessage; } }
    }
}
