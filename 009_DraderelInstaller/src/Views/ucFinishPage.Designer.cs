using System;
using System.Collections.Generic;
using DevExpress.XtraLayout;
using Draderel.Installer.Properties;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Database;
using Draderel.Common.Logging;
using System.Diagnostics;

namespace Draderel.Installer.Views
{
    public class ucFinishPage : BaseWizardPage
    {
        private System.ComponentModel.IContainer components;
        private EmptySpaceItem emptySpaceItem3;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lblFinish;
        private DevExpress.XtraEditors.RadioGroup radioFinishAction;
        private System.Windows.Forms.Label lblChoseFinishAction;
        private DevExpress.XtraEditors.GroupControl groupAnmerkung;
        private DevExpress.XtraEditors.LabelControl lblAnmerkung;
        private DevExpress.XtraEditors.SimpleButton finishButton;

        public ucFinishPage()
        {
            InitializeComponent();
            InitializeLanguage();
        }

        void InitializeLanguage()
        {
            lblFinish.Text = Translator.GetText("txtInstallWasSuccessfully");
            lblChoseFinishAction.Text = Translator.GetText("txtPleaseChooseNextStep") + ":";

            radioFinishAction.Properties.Items.Clear();
            radioFinishAction.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem("Wizard", Translator.GetText("txtStartInitialConfigWizard")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem("Doku", Translator.GetText("txtOpenDocumentation")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem("GUI", Translator.GetText("txtOpenGUI")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem("Desktop", Translator.GetText("txtBackToDesktop"))});

            groupAnmerkung.Text = Translator.GetText("txtAnnotation");
            lblAnmerkung.Text = Translator.GetText("txtAnnotationLong");

            finishButton.Text = Translator.GetText("txtFinish");
        }

        private void finishButton_Click_1(object sender, EventArgs ee)
        {
            MessageBoxUnicorn.Show(true, "unicorn 2 wird ständig auf dem aktuellen Stand gehalten!\r\nVeränderungen in Wawi und bei den Marktplätzen sorgen so dafür,\r\ndass es fast jeden Tag neue unicorn 2 Builds gibt.\r\n\r\nDamit Sie nach Ihrer Installation stets mit vollem Funktionsumfang\r\nstarten können, updaten Sie nun unicorn 2 bitte auf den\r\ntagesaktuellen Build gemäß folgender Anleitung:\r\n\r\nhttp://updates.example/manuellupdaten");

            Log.Info("=======================================");
            Log.Info("Setup finished");
            Log.Info("Clearing ulasterror");
            try
            {
                DatabaseConnector.DoWith(ULastError.DeleteAllButUpdate, Settings.UnicornMasterLogin);
            }
            catch (KeyNotFoundException ex)
            {
                Log.Error("Could not read unicorn login data from registry");
                Log.Error(ex);
            }
            catch (DatabaseException ex)
            {
                Log.Error("Could not connect to database");
                Log.Error(ex);
            }
            catch (Exception ex)
            {
                Log.Error("Could not clear tLastError");
                Log.Error(ex);
            }

            string exePath = Settings.InstallPath + (Settings.InstallPath.EndsWith("\\") ? string.Empty : "\\") + "Draderel.exe";
            Log.Info("unicorn 2 path: {0}", exePath);

            if (radioFinishAction.SelectedIndex == 0)
            {
                Log.Info("Start initial config wizard");
                try
                {
                    Process.Start(new ProcessStartInfo
                    {
                        FileName = exePath,
                        Arguments = "wizardinitialconfig"
                    });
                }
                catch (Exception ex)
                {
                    Log.Error("Could not start initial config wizard: {0}", ex.Message);
                    Log.Error(ex);
                }
            }

            if (radioFinishAction.SelectedIndex == 1)
            {
                Log.Info("Open documentation");
                Process.Start("http://docs.example");
            }

            if (radioFinishAction.SelectedIndex == 2)
            {
                try
                {
                    Log.Info("Start unicorn 2 ui");
                    Process.Start(exePath);
                }
                catch (Exception ex)
                {
                    Log.Error("Could not start unicorn 2 ui: {0}", ex.Message);
                    Log.Error(ex);
                }
            }

            Log.Info("Close Setup");
            WizardViewModel.Close(false);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(ucFinishPage));
            this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblFinish = new System.Windows.Forms.Label();
            this.lblChoseFinishAction = new System.Windows.Forms.Label();
            this.radioFinishAction = new DevExpress.XtraEditors.RadioGroup();
            this.groupAnmerkung = new DevExpress.XtraEditors.GroupControl();
            this.lblAnmerkung = new DevExpress.XtraEditors.LabelControl();
            this.finishButton = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioFinishAction.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupAnmerkung)).BeginInit();
            this.groupAnmerkung.SuspendLayout();
            this.SuspendLayout();
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.AllowHotTrack = false;
            this.emptySpaceItem3.CustomizationFormText = "emptySpaceItem2";
            this.emptySpaceItem3.Location = new System.Drawing.Point(206, 0);
            this.emptySpaceItem3.Name = "emptySpaceItem2";
            this.emptySpaceItem3.Size = new System.Drawing.Size(882, 406);
            this.emptySpaceItem3.Text = "emptySpaceItem2";
            this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(146)))), ((int)(((byte)(30)))));
            this.panel1.BackgroundImage = Properties.Resources.Install;
            this.panel1.Location = new System.Drawing.Point(12, 12);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(253, 371);
            this.panel1.TabIndex = 6;
            // 
            // lblFinish
            // 
            this.lblFinish.AutoSize = true;
            this.lblFinish.Font = new System.Drawing.Font("Segoe UI Semibold", 15.75F, System.Drawing.FontStyle.Bold);
            this.lblFinish.Location = new System.Drawing.Point(304, 12);
            this.lblFinish.Name = "lblFinish";
            this.lblFinish.Size = new System.Drawing.Size(448, 30);
            this.lblFinish.TabIndex = 3;
            this.lblFinish.Text = Translator.GetText("txtInstallWasSuccessfully");
            // 
            // lblChoseFinishAction
            // 
            this.lblChoseFinishAction.AutoSize = true;
            this.lblChoseFinishAction.Location = new System.Drawing.Point(306, 51);
            this.lblChoseFinishAction.Name = "lblChoseFinishAction";
            this.lblChoseFinishAction.Size = new System.Drawing.Size(249, 13);
            this.lblChoseFinishAction.TabIndex = 19;
            this.lblChoseFinishAction.Text = Translator.GetText("txtPleaseChooseNextStep") + ":";
            // 
            // radioFinishAction
            // 
            this.radioFinishAction.EditValue = "Wizard";
            this.radioFinishAction.Location = new System.Drawing.Point(300, 77);
            this.radioFinishAction.Name = "radioFinishAction";
            this.radioFinishAction.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.radioFinishAction.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] { new DevExpress.XtraEditors.Controls.RadioGroupItem("Wizard", Translator.GetText("txtStartInitialConfigWizard")), new DevExpress.XtraEditors.Controls.RadioGroupItem("Doku", Translator.GetText("txtOpenDocumentation")), new DevExpress.XtraEditors.Controls.RadioGroupItem("GUI", Translator.GetText("txtOpenGUI")), new DevExpress.XtraEditors.Controls.RadioGroupItem("Desktop", Translator.GetText("txtBackToDesktop")) });
            this.radioFinishAction.Size = new System.Drawing.Size(557, 96);
            this.radioFinishAction.TabIndex = 20;
            // 
            // groupAnmerkung
            // 
            this.groupAnmerkung.Controls.Add(this.lblAnmerkung);
            this.groupAnmerkung.Location = new System.Drawing.Point(309, 179);
            this.groupAnmerkung.Name = "groupAnmerkung";
            this.groupAnmerkung.Size = new System.Drawing.Size(548, 150);
            this.groupAnmerkung.TabIndex = 21;
            this.groupAnmerkung.Text = Translator.GetText("txtAnnotation");
            // 
            // lblAnmerkung
            // 
            this.lblAnmerkung.Location = new System.Drawing.Point(17, 34);
            this.lblAnmerkung.Name = "lblAnmerkung";
            this.lblAnmerkung.Size = new System.Drawing.Size(450, 104);
            this.lblAnmerkung.TabIndex = 0;
            this.lblAnmerkung.Text = Translator.GetText("txtAnnotationLong");
            // 
            // finishButton
            // 
            this.finishButton.Location = new System.Drawing.Point(747, 355);
            this.finishButton.Name = "finishButton";
            this.finishButton.Size = new System.Drawing.Size(110, 28);
            this.finishButton.TabIndex = 22;
            this.finishButton.Text = Translator.GetText("txtFinish");
            this.finishButton.Click += new System.EventHandler(this.finishButton_Click_1);
            // 
            // ucFinishPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.finishButton);
            this.Controls.Add(this.groupAnmerkung);
            this.Controls.Add(this.radioFinishAction);
            this.Controls.Add(this.lblChoseFinishAction);
            this.Controls.Add(this.lblFinish);
            this.Controls.Add(this.panel1);
            this.Name = "ucFinishPage";
            this.Size = new System.Drawing.Size(860, 400);
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioFinishAction.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupAnmerkung)).EndInit();
            this.groupAnmerkung.ResumeLayout(false);
            this.groupAnmerkung.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
