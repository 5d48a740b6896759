/*
 * Enables or disables a group box from any thread by running the assignment on its UI thread when
 * needed.
 */
using System.Windows.Forms;

namespace Callback
{
    public class Groupbox
    {
        private delegate void EnableDelegate(GroupBox groupbox, bool value);
        public static void Enable(GroupBox groupbox, bool value)
        {
            if (groupbox.InvokeRequired)
            {
                groupbox.Invoke(new EnableDelegate(Enable), groupbox, value);
            }
            else
            {
                groupbox.Enabled = value;
            }
        }
    }
}
