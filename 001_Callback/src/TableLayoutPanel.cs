/*
 * Changes a table layout panel's child controls from worker threads. Both methods marshal through
 * the panel's Invoke, so adding and clearing happen on the panel's UI thread in the order they are
 * called.
 */
using System.Windows.Forms;

namespace Callback
{
    public class TableLayoutPanel
    {
        private delegate void AddControlDelegate(System.Windows.Forms.TableLayoutPanel table, System.Windows.Forms.Control control, int column, int row);
        public static void AddControl(System.Windows.Forms.TableLayoutPanel table, System.Windows.Forms.Control control, int column, int row)
        {
            if (table.InvokeRequired)
            {
                table.Invoke(new AddControlDelegate(AddControl), table, control, column, row);
            }
            else
            {
                // The column and row arguments place the control in that cell of the grid.
                table.Controls.Add(control, column, row);
            }
        }
        private delegate void ClearControlsDelegate(System.Windows.Forms.TableLayoutPanel table);
        public static void ClearControls(System.Windows.Forms.TableLayoutPanel table)
        {
            if (table.InvokeRequired)
            {
                table.Invoke(new ClearControlsDelegate(ClearControls), table);
            }
            else
            {
                // Clear removes the children but does not dispose them, so they stay owned by the
                // caller.
                table.Controls.Clear();
            }
        }
    }
}
