using System.Windows.Forms;

namespace Draderel.Common.Logging
{
    /// <summary>
    /// A message to the user in a box titled "unicorn 2", with one OK button.
    /// </summary>
    public static class MessageBoxUnicorn
    {
        public const string Caption = "unicorn 2";

        public static DialogResult Show(string text)
        {
            return Show(false, text);
        }

        /// <summary>
        /// topMost: the box stays above every other window, for notices that must not be lost
        /// behind one (shown before any window of the program is open, or over a full-screen one).
        /// </summary>
        public static DialogResult Show(bool topMost, string text)
        {
            if (!topMost)
            {
                return MessageBox.Show(text, Caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            using (var owner = new Form { TopMost = true, ShowInTaskbar = false, Size = new System.Drawing.Size(1, 1), StartPosition = FormStartPosition.CenterScreen })
            {
                owner.Show();
                return MessageBox.Show(owner, text, Caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
    }
}
