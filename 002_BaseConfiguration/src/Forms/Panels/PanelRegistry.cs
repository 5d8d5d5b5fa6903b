using System;
using System.IO;
using System.Windows.Forms;
using Draderel.Common;
using Draderel.Common.Logging;
using Draderel.Common.Utils;
using Draderel.Utils;
using BaseConfiguration.Properties;

namespace BaseConfiguration.Forms.Panels
{
    /// <summary>
    /// Second wizard step ("Dienste"): lists which of the unicorn services lie in the installation
    /// folder and writes that folder into the instance's registry key, where the services and the
    /// later steps read it. Next is enabled once the key is written.
    /// </summary>
    public class PanelRegistry : PanelBase
    {
        /// <summary>
        /// The executables of the services installed beside this program.
        /// </summary>
        public static readonly string[] ServiceExecutables =
        {
            "Core.exe", "DeletionService.exe", "OrderService.exe", "RessourcesService.exe", "StockService.exe", "UpdateService.exe"
        };

        private System.ComponentModel.IContainer components;
        private Label lblHead;
        private Button btnNext;
        private RichTextBox rtbServices;

        /// <summary>
        /// A failure while building the controls is shown in a message box rather than thrown, so
        /// the wizard can still open.
        /// </summary>
        public PanelRegistry()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                ExceptionUtils.DoCatched(() => MessageBox.Show(string.Format(Resources.Es_gab_ein_Problem_beim_Erzeugen_von, nameof(PanelRegistry))), false, Log.LogLevel.Error);
            }
        }

        /// <summary>
        /// Index of the checklist entry "Dienste".
        /// </summary>
        public override int _checkBoxListIndex => 1;
        /// <summary>
        /// The name under which SwitchPanel finds this panel. nameof keeps it equal to the class
        /// name.
        /// </summary>
        public static string PanelName => nameof(PanelRegistry);

        public override void Panel_VisibleChanged(object sender, EventArgs e)
        {
            base.Panel_VisibleChanged(sender, e);

            if (Visible)
            {
                // This runs each time the step is shown, so the list starts empty and the key is
                // written again on every visit.
                rtbServices.Clear();
                // Next stays disabled while the key cannot be written.
                btnNext.Enabled = RegisterServices();
            }
        }

        /// <summary>
        /// Lists each service as found or missing, then stores the installation folder under the
        /// instance's key. Only a failure to write the key makes this false; missing services are
        /// only reported.
        /// </summary>
        private bool RegisterServices()
        {
            var folder = UnicornEnvironment.LocalPath;
            WriteRtbEntry("Installationsordner: " + folder);
            foreach (var service in ServiceExecutables)
            {
                // A missing executable is only listed; the folder is still written.
                WriteRtbEntry(service + (File.Exists(Path.Combine(folder, service)) ? " gefunden" : " fehlt"));
            }

            try
            {
                var instanceName = UnicornInstance.InstanceName;
                RegistryAccess.Get(instanceName, true)["InstallationPath"] = folder;
                WriteRtbEntry("Registry-Eintrag der Instanz " + instanceName + " geschrieben");
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                WriteRtbEntry("Registry-Eintrag konnte nicht geschrieben werden (" + ex.Message + ")");
                return false;
            }
        }

        private void WriteRtbEntry(string text)
        {
            // A line break goes only between entries, so the box never starts with an empty line.
            var leadingStr = rtbServices.Text.HasContent(false) ? Environment.NewLine : string.Empty;
            // Each entry is stamped with the time of day, e.g. "[14:05:09.031] StockService.exe
            // gefunden".
            rtbServices.AppendText(leadingStr + $"[{DateTime.Now:HH:mm:ss.fff}] {text}");
        }

        public override void BtnNext_Click(object sender, EventArgs e)
        {
            // Ticks entry 1 of the checklist before moving on to the database step.
            mainForm.SetCheckboxState(_checkBoxListIndex, CheckState.Checked);
            mainForm.SwitchPanel(PanelDatabase.PanelName);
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
            this.lblHead = new System.Windows.Forms.Label();
            this.btnNext = new System.Windows.Forms.Button();
            this.rtbServices = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // lblHead
            // 
            this.lblHead.AutoSize = true;
            this.lblHead.Location = new System.Drawing.Point(29, 33);
            this.lblHead.Name = "lblHead";
            this.lblHead.Size = new System.Drawing.Size(43, 13);
            this.lblHead.TabIndex = 0;
            this.lblHead.Text = "Dienste";
            // 
            // rtbServices
            // 
            this.rtbServices.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rtbServices.Location = new System.Drawing.Point(32, 66);
            this.rtbServices.Name = "rtbServices";
            this.rtbServices.ReadOnly = true;
            this.rtbServices.Size = new System.Drawing.Size(511, 169);
            this.rtbServices.TabIndex = 1;
            this.rtbServices.Text = "";
            // 
            // btnNext
            // 
            this.btnNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnNext.Location = new System.Drawing.Point(468, 257);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(75, 23);
            this.btnNext.TabIndex = 2;
            this.btnNext.Text = "Weiter";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.BtnNext_Click);
            // 
            // PanelRegistry
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.rtbServices);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.lblHead);
            this.Name = "PanelRegistry";
            this.Size = new System.Drawing.Size(560, 300);
            this.VisibleChanged += new System.EventHandler(this.Panel_VisibleChanged);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
