/*
 * Lets a worker thread read or set a combo box's selected index: each method checks whether it
 * runs off the control's owning thread and, if so, calls itself again there through
 * Control.Invoke, which blocks until the UI thread is done.
 */
using System.Windows.Forms;

namespace Callback
{
    public class ComboBox
    {
        private delegate void SetSelectedIndexDelegate(System.Windows.Forms.ComboBox comboBox, int selectedIndex);
        public static void SetSelectedIndex(System.Windows.Forms.ComboBox comboBox, int selectedIndex)
        {
            if (comboBox.InvokeRequired)
            {
                comboBox.Invoke(new SetSelectedIndexDelegate(SetSelectedIndex), comboBox, selectedIndex);
            }
            else
            {
                comboBox.SelectedIndex = selectedIndex;
            }
        }

        private delegate void GetSelectedIndexDelegate(System.Windows.Forms.ComboBox comboBox, out int selectedIndex);
        public static void GetSelectedIndex(System.Windows.Forms.ComboBox comboBox, out int selectedIndex)
        {
            // Set first because the out value is copied into the argument array before any other
            // assignment.
            selectedIndex = 0;
            if (comboBox.InvokeRequired)
            {
                object[] args = new object[] { comboBox, selectedIndex };
                // Invoke writes the out result back into args rather than into the local, so
                // args[1] is read after the call returns.
                comboBox.Invoke(new GetSelectedIndexDelegate(GetSelectedIndex), args);
                selectedIndex = (int)args[1];
            }
            else
            {
                selectedIndex = comboBox.SelectedIndex;
            }
        }
    }
}
