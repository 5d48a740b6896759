using System.Drawing;
using System.Runtime.InteropServices;

namespace FENNEVAN {
    /// <summary>
    /// กำหนดตัวแปรของ Screen
    /// </summary>
    public class Screen {
        /// <summary>
        /// [DLLImport(...)] เป็น meta ของ attribute
        /// เรียก user32.dll เอาไว้หาตำแหน่งของเคอร์เซอร์บน Screen 
        /// มีค่าเป็น true และ false
        /// </summary>
        [DllImport("user32.dll")]
        private static extern bool GetCursorPos(ref Point lpPoint);
        
        /// <summary>
        /// คำสั่ง get ข้อมูลใน Point
        /// </summary>
        public static Point GetCurserPos() {
            // The position is in screen coordinates, not relative to any window.
            Point lpPoint = new Point();
            // The returned success flag is ignored, so a failed call yields the point (0, 0).
            GetCursorPos(ref lpPoint);
            return lpPoint;
        }
    }
}
