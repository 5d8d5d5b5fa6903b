using System;
using System.Drawing;
using System.Windows.Forms;

namespace Draderel.Logistican.Helper
{
    /// <summary>
    /// An on-screen number pad for touch screens at the packing table: digits, a delete key and
    /// OK. Value is the entered number; the unit is shown beside it.
    /// </summary>
    public class FormTastatur : Form
    {
        private readonly TextBox txbValue;

        public FormTastatur(string unit)
        {
            Text = "Eingabe";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(236, 316);

            // Read-only, so only the pad's keys change the text.
            txbValue = new TextBox { Location = new Point(8, 8), Size = new Size(180, 30), Font = new Font(Font.FontFamily, 16F), ReadOnly = true };
            Controls.Add(txbValue);
            Controls.Add(new Label { Location = new Point(192, 14), AutoSize = true, Text = unit });

            // Filled row by row, three to a row, from 7-8-9 at the top down to ←-0-OK.
            string[] keys = { "7", "8", "9", "4", "5", "6", "1", "2", "3", "←", "0", "OK" };
            for (int i = 0; i < keys.Length; i++)
            {
                // A fresh variable each pass, so every handler captures its own key rather than
                // the shared loop counter.
                var key = keys[i];
                // Column i % 3, row i / 3: the key "5" (i = 4) lands at (82, 114).
                var button = new Button { Text = key, Location = new Point(8 + (i % 3) * 74, 48 + (i / 3) * 66), Size = new Size(70, 62), Font = new Font(Font.FontFamily, 16F) };
                button.Click += (s, e) => Press(key);
                Controls.Add(button);
            }
        }

        /// <summary>
        /// Stays empty unless OK is pressed, and is still empty if OK comes before any digit.
        /// </summary>
        public string Value { get; private set; } = string.Empty;

        private void Press(string key)
        {
            if (key == "OK")
            {
                Value = txbValue.Text;
                DialogResult = DialogResult.OK;
                Close();
            }
            else if (key == "←")
            {
                // Delete on an empty field does nothing.
                if (txbValue.Text.Length > 0) txbValue.Text = txbValue.Text.Substring(0, txbValue.Text.Length - 1);
            }
            else
            {
                txbValue.Text += key;
            }
        }
    }
}
