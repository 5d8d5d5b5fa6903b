namespace BaseConfiguration.Forms.Panels
{
    partial class PanelUpdate
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PanelUpdate));
            this.lblHead = new System.Windows.Forms.Label();
            this.btnNext = new System.Windows.Forms.Button();
            this.lblDesc = new System.Windows.Forms.Label();
            this.pbSearchUpdate = new System.Windows.Forms.ProgressBar();
            this.lblManuellUpdaten = new System.Windows.Forms.Label();
            this.picUpdate = new System.Windows.Forms.PictureBox();
            this.linkLabelUpdate = new System.Windows.Forms.LinkLabel();
            this.lblPbInfo = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.picUpdate)).BeginInit();
            this.SuspendLayout();
            // 
            // lblHead
            // 
            this.lblHead.AutoSize = true;
            this.lblHead.Location = new System.Drawing.Point(29, 33);
            this.lblHead.Name = "lblHead";
            this.lblHead.Size = new System.Drawing.Size(42, 13);
            this.lblHead.TabIndex = 0;
            this.lblHead.Text = "Update";
            // 
            // btnNext
            // 
            this.btnNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnNext.Location = new System.Drawing.Point(468, 257);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(75, 23);
            this.btnNext.TabIndex = 1;
            this.btnNext.Text = "Weiter";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.BtnNext_Click);
            // 
            // lblDesc
            // 
            this.lblDesc.AutoSize = true;
            this.lblDesc.Location = new System.Drawing.Point(29, 76);
            this.lblDesc.Name = "lblDesc";
            this.lblDesc.Size = new System.Drawing.Size(287, 13);
            this.lblDesc.TabIndex = 2;
            this.lblDesc.Text = "unicorn probiert nun den automatischen Updater zu starten.";
            // 
            // pbSearchUpdate
            // 
            this.pbSearchUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.pbSearchUpdate.Location = new System.Drawing.Point(32, 106);
            this.pbSearchUpdate.Name = "pbSearchUpdate";
            this.pbSearchUpdate.Size = new System.Drawing.Size(365, 23);
            this.pbSearchUpdate.TabIndex = 3;
            // 
            // lblManuellUpdaten
            // 
            this.lblManuellUpdaten.AutoSize = true;
            this.lblManuellUpdaten.Location = new System.Drawing.Point(29, 79);
            this.lblManuellUpdaten.Name = "lblManuellUpdaten";
            this.lblManuellUpdaten.Size = new System.Drawing.Size(368, 130);
            this.lblManuellUpdaten.TabIndex = 4;
            this.lblManuellUpdaten.Text = resources.GetString("lblManuellUpdaten.Text");
            // 
            // picUpdate
            // 
            this.picUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.picUpdate.Image = global::BaseConfiguration.Properties.Resources.InstallUpdateIcon;
            this.picUpdate.Location = new System.Drawing.Point(403, 76);
            this.picUpdate.Name = "picUpdate";
            this.picUpdate.Size = new System.Drawing.Size(140, 140);
            this.picUpdate.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picUpdate.TabIndex = 5;
            this.picUpdate.TabStop = false;
            // 
            // linkLabelUpdate
            // 
            this.linkLabelUpdate.AutoSize = true;
            this.linkLabelUpdate.Location = new System.Drawing.Point(29, 223);
            this.linkLabelUpdate.Name = "linkLabelUpdate";
            this.linkLabelUpdate.Size = new System.Drawing.Size(146, 13);
            this.linkLabelUpdate.TabIndex = 6;
            this.linkLabelUpdate.TabStop = true;
            this.linkLabelUpdate.Text = "http://updates.example/manuellupdaten";
            this.linkLabelUpdate.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelUpdate_LinkClicked);
            // 
            // lblPbInfo
            // 
            this.lblPbInfo.AutoSize = true;
            this.lblPbInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPbInfo.Location = new System.Drawing.Point(30, 132);
            this.lblPbInfo.Name = "lblPbInfo";
            this.lblPbInfo.Size = new System.Drawing.Size(17, 12);
            this.lblPbInfo.TabIndex = 7;
            this.lblPbInfo.Text = "....";
            // 
            // PanelUpdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblPbInfo);
            this.Controls.Add(this.linkLabelUpdate);
            this.Controls.Add(this.picUpdate);
            this.Controls.Add(this.pbSearchUpdate);
            this.Controls.Add(this.lblDesc);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.lblHead);
            this.Controls.Add(this.lblManuellUpdaten);
            this.Name = "PanelUpdate";
            this.Size = new System.Drawing.Size(560, 300);
            this.VisibleChanged += new System.EventHandler(this.Panel_VisibleChanged);
            ((System.ComponentModel.ISupportInitialize)(this.picUpdate)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblHead;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Label lblDesc;
        private System.Windows.Forms.ProgressBar pbSearchUpdate;
        private System.Windows.Forms.Label lblManuellUpdaten;
        private System.Windows.Forms.PictureBox picUpdate;
        private System.Windows.Forms.LinkLabel linkLabelUpdate;
        private System.Windows.Forms.Label lblPbInfo;
    }
}
