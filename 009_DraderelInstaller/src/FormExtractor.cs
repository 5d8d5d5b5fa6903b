using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Draderel.Installer
{
    /// <summary>
    /// Shows that the installer's archive (the language files) is being unpacked; StartExtract
    /// unpacks it on a worker thread and sets finished when done, failed or not.
    /// </summary>
    public class FormExtractor : XtraForm
    {
        private readonly string zipFile;

        public volatile bool finished;

        public FormExtractor(string zipFile)
        {
            this.zipFile = zipFile;
            Text = "unicorn 2 Installation";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(360, 90);
            ControlBox = false;
            Controls.Add(new Label { AutoSize = true, Location = new Point(16, 16), Text = Translator.GetText("txtExtract") });
            Controls.Add(new MarqueeProgressBarControl { Location = new Point(16, 46), Size = new Size(328, 20) });
        }

        public void StartExtract(string path)
        {
            finished = false;
            new Thread(() =>
            {
                try
                {
                    Program.Extract(zipFile, path);
                }
                finally
                {
                    finished = true;
                }
            }) { IsBackground = true }.Start();
        }
    }
}
