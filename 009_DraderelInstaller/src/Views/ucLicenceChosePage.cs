using System;
using System.Drawing;
using System.Windows.Forms;
using Draderel.Common.Logging;
using Draderel.Installer.ViewModels;

namespace Draderel.Installer.Views
{
    /// <summary>
    /// Licence key or trial. A trial is allowed once a machine: one used before (TrialSetter
    /// finds its marks) is refused, a new one is marked. The key goes on to the key check.
    /// </summary>
    public class ucLicenceChosePage : BaseWizardPage
    {
        private readonly RadioButton rbKey;
        private readonly RadioButton rbTrial;
        private readonly Label lblResult;

        public ucLicenceChosePage()
        {
            AddFrame(Translator.GetText("txtLicence"));
            rbKey = new RadioButton { AutoSize = true, Location = new Point(306, 60), Text = Translator.GetText("txtLicenceKey"), Checked = true };
            rbTrial = new RadioButton { AutoSize = true, Location = new Point(306, 88), Text = Translator.GetText("txtLicenceTrial") };
            Controls.Add(rbKey);
            Controls.Add(rbTrial);
            lblResult = AddLabel(string.Empty, 306, 125);
            lblResult.ForeColor = Color.Red;
            var nextButton = AddButton(Translator.GetText("txtNext"), 747, 355);
            nextButton.Click += (s, e) =>
            {
                lblResult.Text = string.Empty;
                if (rbKey.Checked)
                {
                    Settings.LicenceStep = LicenceSteps.Key;
                    WizardViewModel.PageCompleted();
                    return;
                }

                var trialSetter = new TrialSetter();
                if (trialSetter.checkTrial())
                {
                    Log.Info("Trial refused: it was used on this machine before");
                    lblResult.Text = Translator.GetText("txtTrialUsed");
                    return;
                }
                if (!trialSetter.setTrial())
                {
                    lblResult.Text = Translator.GetText("txtTrialNotSet");
                    return;
                }
                Settings.LicenceStep = LicenceSteps.Trial;
                WizardViewModel.PageCompleted();
            };
        }
    }
}
