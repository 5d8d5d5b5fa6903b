using System;
using System.Drawing;
using System.Windows.Forms;
using Draderel.Installer.ViewModels;

namespace Draderel.Installer.Views
{
    /// <summary>
    /// Licence agreement: Next is enabled only while the agreement is accepted.
    /// </summary>
    public class ucEulaPage : BaseWizardPage
    {
        private readonly CheckBox chkAccept;
        private readonly DevExpress.XtraEditors.SimpleButton nextButton;

        public ucEulaPage()
        {
            AddFrame(Translator.GetText("txtEula"));
            Controls.Add(new TextBox
            {
                Multiline = true,
                ReadOnly = true,
                ScrollBars = ScrollBars.Vertical,
                Location = new Point(306, 60),
                Size = new Size(540, 220),
                Text = Translator.GetText("txtEulaLong")
            });
            chkAccept = new CheckBox { AutoSize = true, Location = new Point(306, 295), Text = Translator.GetText("txtEulaAccept") };
            Controls.Add(chkAccept);
            nextButton = AddButton(Translator.GetText("txtNext"), 747, 355);
            nextButton.Enabled = false;
            chkAccept.CheckedChanged += (s, e) => nextButton.Enabled = chkAccept.Checked;
            nextButton.Click += (s, e) =>
            {
                ((EulaPageViewModel)PageViewModel).Accepted = chkAccept.Checked;
                WizardViewModel.PageCompleted();
            };
        }
    }
}
