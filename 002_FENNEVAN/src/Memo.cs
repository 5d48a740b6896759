/*
 * Saves and restores the state of WinForms controls in a Configurations file, keyed by each
 * control's Name. Load walks a control tree, recursing into containers, and pushes stored text
 * into matching controls. AssignValueChanged hooks the same control types, so each change goes
 * through ValueChanged into Set and is written to the file at once. Calling Load before
 * AssignValueChanged keeps the restored values from being written straight back. Types are matched
 * exactly, so subclasses of these controls are walked as containers or skipped.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace FENNEVAN
{
    public class Memo
    {
        private Configurations config = null;
        /// <summary>
        /// One settings file per Memo, with the default separator and no warnings.
        /// </summary>
        public Memo(string filename)
        {
            config = new Configurations(filename);
        }

        /// <summary>
        /// Any other control with children is recursed into, so panels and group boxes are restored
        /// together with their contents.
        /// </summary>
        public void Load(Control.ControlCollection controls)
        {
            foreach (Control c in controls)
            {
                // NumericUpDown is tested before HasChildren because it holds child controls of
                // its own and would otherwise be walked into instead of loaded.
                if (c.GetType() == typeof(NumericUpDown))
                {
                    // ContainKey comes first because Get would add a missing name to the file.
                    if (config.ContainKey(c.Name))
                    {
                        double val = 0;
                        if (double.TryParse(config.Get(c.Name), out val))
                            Value((NumericUpDown)c, val);
                    }
                }
                else if (c.HasChildren)
                    Load(c.Controls);
                else if (config.ContainKey(c.Name))
                {
                    // The marker string stored in place of line breaks is turned back into "\r\n"
                    // for text boxes.
                    if (c.GetType() == typeof(TextBox))
                        Text((TextBox)c, config.Get(c.Name).Replace("!@#$%^&*()_+", "\r\n"));
                    else if (c.GetType() == typeof(CheckBox))
                        Checked((CheckBox)c, config.Get(c.Name).Equals("true"));
                    else if (c.GetType() == typeof(ComboBox))
                        Value((ComboBox)c, config.Get(c.Name));
                    else if (c.GetType() == typeof(HScrollBar))
                    {
                        // Unparsable text leaves the scroll bar unchanged.
                        int val = 0;
                        if (int.TryParse(config.Get(c.Name), out val))
                            Value((HScrollBar)c, val);
                    }
                    else if (c.GetType() == typeof(DateTimePicker))
                    {
                        // Splits the year-month-day, h, m, s text that ValueChanged writes into
                        // year, month, day, hour, minute and second, plus an empty part after 's';
                        // parts that do not parse stay 0.
                        string[] result = config.Get(c.Name).Split('-', ' ', 'h', 'm', 's');
                        int[] resultint = new int[result.Length];
                        for (int i = 0; i < result.Length; i++)
                            int.TryParse(result[i], out resultint[i]);
                        Value((DateTimePicker)c, 
                            new System.DateTime(
                                resultint[0],
                                resultint[1],
                                resultint[2],
                                resultint[3],
                                resultint[4],
                                resultint[5]));
                    }
                    else if(c.GetType() == typeof(PictureBox))
                    {
                        // The stored value is an image path, and nothing is shown if the file is
                        // gone. PictureBox gets no change hook, so its path only gets there
                        // through Set.
                        string file = config.Get(c.Name);
                        if (System.IO.File.Exists(file))
                            Value((PictureBox)c, new System.Drawing.Bitmap(file));
                    }
                    else if (c.GetType() == typeof(RadioButton))
                        Value((RadioButton)c, config.Get(c.Name).Equals("true"));
                }
            }
        }

        /// <summary>
        /// Hooks change events on the same exact types Load handles, except PictureBox; calling it
        /// twice hooks each event twice.
        /// </summary>
        public void AssignValueChanged(Control.ControlCollection controls)
        {
            foreach (Control c in controls)
            {
                if (c.GetType() == typeof(NumericUpDown))
                    ((NumericUpDown)c).ValueChanged += new System.EventHandler(ValueChanged);
                else if (c.HasChildren)
                    AssignValueChanged(c.Controls);
                else if (c.GetType() == typeof(TextBox))
                    c.TextChanged += new System.EventHandler(ValueChanged);
                else if (c.GetType() == typeof(CheckBox))
                    ((CheckBox)c).CheckedChanged += new System.EventHandler(ValueChanged);
                else if (c.GetType() == typeof(ComboBox))
                    ((ComboBox)c).SelectedIndexChanged += new System.EventHandler(ValueChanged);
                else if (c.GetType() == typeof(HScrollBar))
                    ((HScrollBar)c).ValueChanged += new System.EventHandler(ValueChanged);
                else if (c.GetType() == typeof(DateTimePicker))
                    ((DateTimePicker)c).ValueChanged += new System.EventHandler(ValueChanged);
                else if (c.GetType() == typeof(RadioButton))
                    ((RadioButton)c).CheckedChanged += new System.EventHandler(ValueChanged);
            }
        }

        public void Set(string name, string value)
        {
            config.Set(name, value);
        }

        public void Set(string name, bool value)
        {
            config.Set(name, value?"true":"false");
        }

        public void Set(string name, double value)
        {
            // Formats with the current culture, the same one double.TryParse uses in Load.
            config.Set(name, "" + value);
        }

        /// <summary>
        /// Checking ContainKey first lets an unknown name return "" without adding it to the file.
        /// </summary>
        public string Get(string name)
        {
            return config.ContainKey(name) ? config.Get(name) : "";
        }

        public void Delete(string name)
        {
            config.Delete(name);
        }

        public string RegistedEmail
        {
            get { return config.RegistedEmail; }
            set { config.RegistedEmail = value; }
        }

        public string ActivationKey
        {
            get { return config.ActivationKey; }
            set { config.ActivationKey = value; }
        }

        /// <summary>
        /// Writes the sender's current value under its Name; senders of any other type are ignored.
        /// </summary>
        public void ValueChanged(object sender, System.EventArgs e)
        {
            if (sender.GetType().Equals(typeof(NumericUpDown)))
            {
                NumericUpDown numeric = (NumericUpDown)sender;
                Set(numeric.Name, numeric.Value.ToString());
            }
            else if (sender.GetType().Equals(typeof(TextBox)))
            {
                TextBox text = (TextBox)sender;
                // Line breaks become a marker so the value stays on one line of the file.
                Set(text.Name, text.Text.Replace("\r\n", "!@#$%^&*()_+"));
            }
            else if (sender.GetType().Equals(typeof(CheckBox)))
            {
                CheckBox check = (CheckBox)sender;
                Set(check.Name, check.Checked);
            }
            else if (sender.GetType().Equals(typeof(ComboBox)))
            {
                ComboBox combo = (ComboBox)sender;
                Set(combo.Name, combo.Text);
            }
            else if (sender.GetType().Equals(typeof(HScrollBar)))
            {
                HScrollBar slide = (HScrollBar)sender;
                // The int goes through the double overload, so it is stored as plain digits.
                Set(slide.Name, slide.Value);
            }
            else if (sender.GetType().Equals(typeof(RadioButton)))
            {
                RadioButton radio = (RadioButton)sender;
                Set(radio.Name, radio.Checked);
            }
            else if (sender.GetType().Equals(typeof(DateTimePicker)))
            {
                DateTimePicker datetime = (DateTimePicker)sender;
                // Same layout that AbElement.Set(int, DateTime) writes and Load splits.
                Set(datetime.Name, datetime.Value.Year.ToString("0000") + "-"
                        + datetime.Value.Month.ToString("00") + "-"
                        + datetime.Value.Day.ToString("00") + " "
                        + datetime.Value.Hour.ToString("00") + "h"
                        + datetime.Value.Minute.ToString("00") + "m"
                        + datetime.Value.Second.ToString("00") + "s");
            }
        }

        /// <summary>
        /// Each setter below re-invokes itself on the control's UI thread when called from another
        /// thread, and then assigns there.
        /// </summary>
        public static void Text(TextBox textbox, string text)
        {
            if (textbox.InvokeRequired)
                textbox.Invoke(new TextDelegate(Text), new object[] { textbox, text });
            else
                textbox.Text = text;
        }
        private delegate void TextDelegate(TextBox textbox, string text);

        public static void Checked(CheckBox checkbox, bool value)
        {
            if (checkbox.InvokeRequired)
                checkbox.Invoke(new CheckedDelegate(Checked), new object[] { checkbox, value });
            else
                checkbox.Checked = value;
        }
        private delegate void CheckedDelegate(CheckBox checkbox, bool value);

        /// <summary>
        /// Clamps to the control's range, since assigning outside it throws; e.g. 250 with Maximum
        /// 100 sets 100.
        /// </summary>
        public static void Value(NumericUpDown numeric, double value)
        {
            if (numeric.InvokeRequired)
                numeric.Invoke(new ValueDelegate(Value), new object[] { numeric, value });
            else
                numeric.Value = ((double)numeric.Maximum < value ? numeric.Maximum :
                    ((double)numeric.Minimum > value ? numeric.Minimum : (decimal)value));
        }

        private delegate void ValueDelegate(NumericUpDown numeric, double value);

        /// <summary>
        /// Selects the stored text only if it is one of the items. Otherwise it falls back to the
        /// first item, and an empty list is left alone.
        /// </summary>
        public static void Value(ComboBox ComboBox, string value)
        {
            if (ComboBox.InvokeRequired)
                ComboBox.Invoke(new ComboBoxDelegate(Value), new object[] { ComboBox, value });
            else if(ComboBox.Items.Contains(value))
                ComboBox.Text = value;
            else if(0 < ComboBox.Items.Count)
                ComboBox.SelectedIndex = 0;
        }

        private delegate void ComboBoxDelegate(ComboBox ComboBox, string value);

        /// <summary>
        /// Clamped between Minimum and Maximum like the numeric setter, e.g. -5 with Minimum 0 sets
        /// 0.
        /// </summary>
        public static void Value(HScrollBar HScrollBar, int value)
        {
            if (HScrollBar.InvokeRequired)
                HScrollBar.Invoke(new HScrollBarDelegate(Value), new object[] { HScrollBar, value });
            else
                HScrollBar.Value = (HScrollBar.Maximum < value ? HScrollBar.Maximum :
                    (HScrollBar.Minimum > value ? HScrollBar.Minimum : value));
        }

        private delegate void HScrollBarDelegate(HScrollBar HScrollBar, int value);

        public static void Value(DateTimePicker DateTimePicker, System.DateTime value)
        {
            if (DateTimePicker.InvokeRequired)
                DateTimePicker.Invoke(new DateTimePickerDelegate(Value), new object[] { DateTimePicker, value });
            else
                DateTimePicker.Value = value;
        }

        private delegate void DateTimePickerDelegate(DateTimePicker DateTimePicker, System.DateTime value);

        public static void Value(PictureBox PictureBox, System.Drawing.Bitmap bitmap)
        {
            if (PictureBox.InvokeRequired) 
                PictureBox.Invoke(new PictureBoxDelegate(Value), new object[] { PictureBox, bitmap });
            else
                PictureBox.Image = bitmap;
        }
        private delegate void PictureBoxDelegate(PictureBox PictureBox, Bitmap bitmap);

        public static void Value(RadioButton RadioButton, bool check)
        {
            if (RadioButton.InvokeRequired)
                RadioButton.Invoke(new RadioButtonDelegate(Value), new object[] { RadioButton, check });
            else
                RadioButton.Checked = check;
        }
        private delegate void RadioButtonDelegate(RadioButton RadioButton, bool check);
    }
}
