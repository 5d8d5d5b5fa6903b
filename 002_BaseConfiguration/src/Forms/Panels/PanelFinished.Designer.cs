using System.Drawing;
using System.Windows.Forms;
using BaseConfiguration.Properties;

namespace BaseConfiguration.Forms.Panels{
    partial class PanelFinished{

        private System.ComponentModel.IContainer components;
        private Label lblHead;
        private Button btnNext;
        private PictureBox pictureBox1;
        private Label lblDesc;

        protected override void Dispose( bool disposing ){
            if( disposing && components != null ){
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent(){
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PanelFinished));
            this.lblHead = new Label();
            this.btnNext = new Button();
            this.pictureBox1 = new PictureBox();
            this.lblDesc = new Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // lblHead
            // 
            this.lblHead.AutoSize = true;
            this.lblHead.Location = new Point(29, 33);
            this.lblHead.Name = "lblHead";
            this.lblHead.Size = new Size(128, 13);
            this.lblHead.TabIndex = 0;
            this.lblHead.Text = "Herzlichen Glückwunsch!";
            // 
            // btnNext
            // 
            this.btnNext.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnNext.Location = new Point(468, 257);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new Size(75, 23);
            this.btnNext.TabIndex = 1;
            this.btnNext.Text = "Fertig";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += this.BtnNext_Click;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.pictureBox1.Image = Resources.businessmanThumbsUp;
            this.pictureBox1.Location = new Point(403, 64);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(140, 140);
            this.pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 2;
            this.pictureBox1.TabStop = false;
            // 
            // lblDesc
            // 
            this.lblDesc.AutoSize = true;
            this.lblDesc.Location = new Point(29, 76);
            this.lblDesc.Name = "lblDesc";
            this.lblDesc.Size = new Size(354, 117);
            this.lblDesc.TabIndex = 3;
            this.lblDesc.Text = resources.GetString("lblDesc.Text");
            // 
            // PanelFinished
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.lblDesc);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.lblHead);
            this.Name = "PanelFinished";
            this.Size = new Size(560, 300);
            this.VisibleChanged += this.Panel_VisibleChanged;
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
