using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Draderel.Common.Database;
using Draderel.Common.Logging;
using Draderel.Licence;

namespace Draderel.Installer.Views
{
    /// <summary>
    /// Checks the licence key against the licence server (Lic.CheckFullLicence, which also
    /// stores it in the licence database). Only a valid licence lets the installer go on.
    /// </summary>
    public class ucCheckLicencePage : BaseWizardPage
    {
        private readonly DevExpress.XtraEditors.TextEdit txtKey;
        private readonly DevExpress.XtraEditors.SimpleButton checkButton;
        private readonly Label lblResult;
        private readonly BackgroundWorker checkWorker = new BackgroundWorker();

        public ucCheckLicencePage()
        {
            AddFrame(Translator.GetText("txtCheckLicence"));
            AddLabel(Translator.GetText("txtLicence") + ":", 306, 63);
            txtKey = AddTextEdit(430, 60, 410);
            lblResult = AddLabel(string.Empty, 306, 100);
            lblResult.ForeColor = Color.Red;

            checkWorker.DoWork += (s, e) => e.Result = CheckKey((string)e.Argument);
            checkWorker.RunWorkerCompleted += (s, e) =>
            {
                checkButton.Enabled = true;
                Settings.LicenceValid = (bool)e.Result;
                if (Settings.LicenceValid)
                {
                    WizardViewModel.PageCompleted();
                }
                else
                {
                    lblResult.Text = Translator.GetText("txtLicenceInvalid");
                }
            };

            checkButton = AddButton(Translator.GetText("txtCheckLicence"), 747, 355);
            checkButton.Click += (s, e) =>
            {
                if (txtKey.Text.Trim().Length == 0) return;
                checkButton.Enabled = false;
                lblResult.Text = string.Empty;
                checkWorker.RunWorkerAsync(txtKey.Text.Trim());
            };
        }

        public static bool CheckKey(string key)
        {
            try
            {
                return DatabaseConnector.DoWith(licence => Lic.CheckFullLicence(licence, key, true), Settings.LicenceMasterLogin);
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
                return false;
            }
        }
    }
}
