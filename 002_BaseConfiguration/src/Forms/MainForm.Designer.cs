using System.Drawing;
using System.Windows.Forms;

namespace BaseConfiguration.Forms{
    partial class MainForm{

        private System.ComponentModel.IContainer components;
        private Panel panelMain;
        private CheckedListBox cheLiBoxSteps;
        private Label lblHead;
        private ProgressBar pBarComplete;

        protected override void Dispose( bool disposing ){
            if( disposing && components != null ){
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent(){
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.panelMain = new Panel();
            this.cheLiBoxSteps = new CheckedListBox();
            this.lblHead = new Label();
            this.pBarComplete = new ProgressBar();
            this.SuspendLayout();
            // 
            // panelMain
            // 
            this.panelMain.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.panelMain.Location = new Point(212, 12);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new Size(560, 297);
            this.panelMain.TabIndex = 0;
            // 
            // cheLiBoxSteps
            // 
            this.cheLiBoxSteps.BackColor = SystemColors.Control;
            this.cheLiBoxSteps.BorderStyle = BorderStyle.None;
            this.cheLiBoxSteps.FormattingEnabled = true;
            this.cheLiBoxSteps.Items.AddRange(new object[] {
                "Willkommen",
                "Dienste",
                "MSSQL Datenbank",
                "MSSQL Tabellen",
                "Lizenz",
                "Update",
                "Fertig"});
            this.cheLiBoxSteps.Location = new Point(12, 105);
            this.cheLiBoxSteps.Name = "cheLiBoxSteps";
            this.cheLiBoxSteps.Size = new Size(194, 150);
            this.cheLiBoxSteps.TabIndex = 1;
            this.cheLiBoxSteps.ItemCheck += this.cheLiBoxSteps_ItemCheck;
            this.cheLiBoxSteps.SelectedIndexChanged += this.cheLiBoxSteps_SelectedIndexChanged;
            // 
            // lblHead
            // 
            this.lblHead.AutoSize = true;
            this.lblHead.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblHead.Location = new Point(12, 24);
            this.lblHead.Name = "lblHead";
            this.lblHead.Size = new Size(116, 40);
            this.lblHead.TabIndex = 2;
            this.lblHead.Text = "unicorn 2\r\nKonfiguration";
            // 
            // pBarComplete
            // 
            this.pBarComplete.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.pBarComplete.Location = new Point(12, 285);
            this.pBarComplete.Name = "pBarComplete";
            this.pBarComplete.Size = new Size(194, 24);
            this.pBarComplete.TabIndex = 3;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(784, 321);
            this.Controls.Add(this.pBarComplete);
            this.Controls.Add(this.lblHead);
            this.Controls.Add(this.cheLiBoxSteps);
            this.Controls.Add(this.panelMain);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(800, 360);
            this.Name = "MainForm";
            this.Text = "Konfiguration";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
