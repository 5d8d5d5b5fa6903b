namespace Draderel.Logistican
{
    partial class FormOverview
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormOverview));
            this.btnClose = new DevExpress.XtraEditors.SimpleButton();
            this.lblOverview = new System.Windows.Forms.Label();
            this.dgvLabels = new System.Windows.Forms.DataGridView();
            this.LieferscheinNr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Datum = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PC = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Hinweis = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dynamicButton = new System.Windows.Forms.DataGridViewButtonColumn();
            this.btnUpdate = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.dgvLabels)).BeginInit();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Location = new System.Drawing.Point(821, 550);
            this.btnClose.LookAndFeel.SkinName = "Office 2010 Silver";
            this.btnClose.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "Schließen";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // lblOverview
            // 
            this.lblOverview.AutoSize = true;
            this.lblOverview.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOverview.Location = new System.Drawing.Point(24, 19);
            this.lblOverview.Name = "lblOverview";
            this.lblOverview.Size = new System.Drawing.Size(130, 31);
            this.lblOverview.TabIndex = 1;
            this.lblOverview.Text = "Übersicht";
            // 
            // dgvLabels
            // 
            this.dgvLabels.AllowUserToAddRows = false;
            this.dgvLabels.AllowUserToDeleteRows = false;
            this.dgvLabels.AllowUserToResizeColumns = false;
            this.dgvLabels.AllowUserToResizeRows = false;
            this.dgvLabels.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvLabels.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvLabels.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvLabels.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            this.dgvLabels.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvLabels.ColumnHeadersVisible = false;
            this.dgvLabels.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.LieferscheinNr,
            this.Datum,
            this.PC,
            this.Hinweis,
            this.dynamicButton});
            this.dgvLabels.GridColor = System.Drawing.SystemColors.Window;
            this.dgvLabels.Location = new System.Drawing.Point(30, 64);
            this.dgvLabels.Name = "dgvLabels";
            this.dgvLabels.ReadOnly = true;
            this.dgvLabels.RowHeadersVisible = false;
            this.dgvLabels.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dgvLabels.ShowCellErrors = false;
            this.dgvLabels.ShowEditingIcon = false;
            this.dgvLabels.ShowRowErrors = false;
            this.dgvLabels.Size = new System.Drawing.Size(866, 466);
            this.dgvLabels.TabIndex = 2;
            this.dgvLabels.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvLabels_CellContentClick);
            // 
            // LieferscheinNr
            // 
            this.LieferscheinNr.Frozen = true;
            this.LieferscheinNr.HeaderText = "LieferscheinNr";
            this.LieferscheinNr.MinimumWidth = 100;
            this.LieferscheinNr.Name = "LieferscheinNr";
            this.LieferscheinNr.ReadOnly = true;
            // 
            // Datum
            // 
            this.Datum.Frozen = true;
            this.Datum.HeaderText = "Datum";
            this.Datum.MinimumWidth = 150;
            this.Datum.Name = "Datum";
            this.Datum.ReadOnly = true;
            this.Datum.Width = 150;
            // 
            // PC
            // 
            this.PC.Frozen = true;
            this.PC.HeaderText = "PC";
            this.PC.MinimumWidth = 100;
            this.PC.Name = "PC";
            this.PC.ReadOnly = true;
            // 
            // Hinweis
            // 
            this.Hinweis.Frozen = true;
            this.Hinweis.HeaderText = "Hinweis";
            this.Hinweis.MinimumWidth = 346;
            this.Hinweis.Name = "Hinweis";
            this.Hinweis.ReadOnly = true;
            this.Hinweis.Width = 346;
            // 
            // dynamicButton
            // 
            this.dynamicButton.Frozen = true;
            this.dynamicButton.HeaderText = "";
            this.dynamicButton.MinimumWidth = 150;
            this.dynamicButton.Name = "dynamicButton";
            this.dynamicButton.ReadOnly = true;
            this.dynamicButton.Width = 150;
            // 
            // btnUpdate
            // 
            this.btnUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnUpdate.Location = new System.Drawing.Point(821, 29);
            this.btnUpdate.LookAndFeel.SkinName = "Office 2010 Silver";
            this.btnUpdate.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(75, 23);
            this.btnUpdate.TabIndex = 3;
            this.btnUpdate.Text = "Aktualisieren";
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // FormOverview
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(924, 600);
            this.Controls.Add(this.btnUpdate);
            this.Controls.Add(this.dgvLabels);
            this.Controls.Add(this.lblOverview);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormOverview";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Übersicht";
            ((System.ComponentModel.ISupportInitialize)(this.dgvLabels)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private DevExpress.XtraEditors.SimpleButton btnClose;
        private System.Windows.Forms.Label lblOverview;
        private System.Windows.Forms.DataGridView dgvLabels;
        private System.Windows.Forms.DataGridViewTextBoxColumn LieferscheinNr;
        private System.Windows.Forms.DataGridViewTextBoxColumn Datum;
        private System.Windows.Forms.DataGridViewTextBoxColumn PC;
        private System.Windows.Forms.DataGridViewTextBoxColumn Hinweis;
        private System.Windows.Forms.DataGridViewButtonColumn dynamicButton;
        private DevExpress.XtraEditors.SimpleButton btnUpdate;
    }
}
