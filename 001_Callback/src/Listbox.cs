/*
 * Sets a list box's selected index from any thread, marshalling the call to the owning UI thread
 * when required.
 */
using System.Windows.Forms;

namespace Callback
{
    public class Listbox
    {
        private delegate void SelectedIndexDelegate(ListBox listbox, int value);
        public static void SelectedIndex(ListBox listbox, int value)
        {
            if (listbox.InvokeRequired)
            {
                listbox.Invoke(new SelectedIndexDelegate(SelectedIndex), listbox, value);
            }
            else
                listbox.SelectedIndex = value;
        }
    }
}
