using System;
using System.Windows.Forms;

namespace FENNEVAN {
    static class Program {
        /// <summary>
        /// คำสั่ง รันหน้า UI: AboutBox
        /// </summary>
        [STAThread]
        static void  Main(string[] args) {
            // Blocks on the message loop until the about window closes, so code after this line
            // runs only at shutdown.
            global::System.Windows.Forms.Application.Run(new AboutBox());
        }
    }
}
