using System;
using System.Windows.Forms;
using Draderel.Common.Logging;
using Draderel.Common.Utils;
using BaseConfiguration.Properties;

namespace BaseConfiguration.Forms.Panels
{
    /// <summary>
    /// First wizard step ("Willkommen"): tells what the wizard will do; Next goes on to the
    /// services step.
    /// </summary>
    public class PanelWelcome : PanelBase
    {
        private System.ComponentModel.IContainer components;
        private Label lblHead;
        private Label lblDesc;
        private Button btnNext;

        /// <summary>
        /// A failure while building the controls is shown in a message box rather than thrown, so
        /// the wizard can still open.
        /// </summary>
        public PanelWelcome()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                ExceptionUtils.DoCatched(() => MessageBox.Show(string.Format(Resources.Es_gab_ein_Problem_beim_Erzeugen_von, nameof(PanelWelcome))), false, Log.LogLevel.Error);
            }
        }

        /// <summary>
        /// Index of the first checklist entry, "Willkommen".
        /// </summary>
        public override int _checkBoxListIndex => 0;
        /// <summary>
        /// The name under which SwitchPanel finds this panel.
        /// </summary>
        public static string PanelName => nameof(PanelWelcome);

        public override void BtnNext_Click(object sender, EventArgs e)
        {
            // Ticks entry 0 of the checklist, then moves on to the services step. The index must
            // match this step's place in the checklist.
            mainForm.SetCheckboxState(_checkBoxListIndex, CheckState.Checked);
            mainForm.SwitchPanel(PanelRegistry.PanelName);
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
            this.lblDesc = new System.Windows.Forms.Label();
            this.btnNext = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblHead
            // 
            this.lblHead.AutoSize = true;
            this.lblHead.Location = new System.Drawing.Point(29, 33);
            this.lblHead.Name = "lblHead";
            this.lblHead.Size = new System.Drawing.Size(65, 13);
            this.lblHead.TabIndex = 0;
            this.lblHead.Text = "Willkommen";
            // 
            // lblDesc
            // 
            this.lblDesc.AutoSize = true;
            this.lblDesc.Location = new System.Drawing.Point(29, 76);
            this.lblDesc.Name = "lblDesc";
            this.lblDesc.Size = new System.Drawing.Size(400, 78);
            this.lblDesc.TabIndex = 1;
            this.lblDesc.Text = "Dieser Assistent richtet unicorn 2 ein:\r\n\r\n- die Dienste und ihre Einträge in der Registry,\r\n- die Verbindung zum SQL Server und die Datenbanken,\r\n- die Tabellen, die Lizenz und das erste Update.";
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
            // PanelWelcome
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.lblDesc);
            this.Controls.Add(this.lblHead);
            this.Name = "PanelWelcome";
            this.Size = new System.Drawing.Size(560, 300);
            this.VisibleChanged += new System.EventHandler(this.Panel_VisibleChanged);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
