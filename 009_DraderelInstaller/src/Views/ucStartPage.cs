using System;
using System.Drawing;

namespace Draderel.Installer.Views
{
    /// <summary>
    /// First step: greets the user and tells what the installer will do; Start goes on.
    /// </summary>
    public class ucStartPage : BaseWizardPage
    {
        public ucStartPage()
        {
            AddFrame(Translator.GetText("txtWelcome"));
            AddLabel(Translator.GetText("txtWelcomeLong"), 306, 60);
            var startButton = AddButton(Translator.GetText("txtStart"), 747, 355);
            startButton.Click += (s, e) => WizardViewModel.PageCompleted();
        }
    }
}
