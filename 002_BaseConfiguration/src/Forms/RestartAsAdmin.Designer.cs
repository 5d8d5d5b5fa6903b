using System.Drawing;
using System.Windows.Forms;
using BaseConfiguration.Properties;

namespace BaseConfiguration.Forms{
    partial class RestartAsAdmin{

        private System.ComponentModel.IContainer components;
        private PictureBox pictureBox1;
        private Label lblHeader;
        private Label lblDescription;
        private Label lblPleaseRestart;
        private Button btnRestart;

        protected override void Dispose( bool disposing ){
            if( disposing && components != null ){
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent(){
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RestartAsAdmin));
            this.pictureBox1 = new PictureBox();
            this.lblHeader = new Label();
            this.lblDescription = new Label();
            this.lblPleaseRestart = new Label();
            this.btnRestart = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = Resources.exception;
            this.pictureBox1.Location = new Point(12, 12);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(115, 108);
            this.pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // lblHeader
            // 
            this.lblHeader.AutoSize = true;
            this.lblHeader.Font = new Font("Microsoft Sans Serif", 14.25F, FontStyle.Bold | FontStyle.Italic, GraphicsUnit.Point, 0);
            this.lblHeader.Location = new Point(144, 26);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new Size(252, 24);
            this.lblHeader.TabIndex = 1;
            this.lblHeader.Text = "Nicht ausreichend Rechte";
            // 
            // lblDescription
            // 
            this.lblDescription.AutoSize = true;
            this.lblDescription.Location = new Point(145, 68);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new Size(266, 52);
            this.lblDescription.TabIndex = 2;
            this.lblDescription.Text = "unicorn 2 benötigt für die initiale Konfiguration\r\nvolle Administratorrechte, da verschiedene tiefgehende\r\nEinstellungen aus der Windows Registry ausgelesen\r\nund geschrieben werden müssen. ";
            // 
            // lblPleaseRestart
            // 
            this.lblPleaseRestart.AutoSize = true;
            this.lblPleaseRestart.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblPleaseRestart.Location = new Point(12, 147);
            this.lblPleaseRestart.Name = "lblPleaseRestart";
            this.lblPleaseRestart.Size = new Size(265, 32);
            this.lblPleaseRestart.TabIndex = 3;
            this.lblPleaseRestart.Text = "Bitte starten Sie die Konfiguration mit \r\nAdministratorrechten neu.";
            // 
            // btnRestart
            // 
            this.btnRestart.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.btnRestart.Location = new Point(242, 208);
            this.btnRestart.Name = "btnRestart";
            this.btnRestart.Size = new Size(154, 52);
            this.btnRestart.TabIndex = 4;
            this.btnRestart.Text = "Als Administrator starten";
            this.btnRestart.UseVisualStyleBackColor = true;
            this.btnRestart.Click += this.BtnRestart_Click;
            // 
            // RestartAsAdmin
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(432, 294);
            this.Controls.Add(this.btnRestart);
            this.Controls.Add(this.lblPleaseRestart);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.lblHeader);
            this.Controls.Add(this.pictureBox1);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RestartAsAdmin";
            this.Text = "Als Administrator neustarten";
            this.FormClosing += this.RestartAsAdmin_FormClosing;
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
