using System;
using Draderel.Common.Logging;
using Draderel.Common.Utils;

namespace Draderel.Logistican
{
    partial class FormApiCommunication
    {
        private const int CS_DROPSHADOW = 0x20000;

        private static System.Drawing.Font regularFont = new System.Drawing.Font("Tahoma", 9.0F, System.Drawing.FontStyle.Regular);
        private static System.Drawing.Font boldFont = new System.Drawing.Font("Tahoma", 9.0F, System.Drawing.FontStyle.Bold);

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.PictureBox picSendSuccess;
        private System.Windows.Forms.Label lblSendData;
        private System.Windows.Forms.Label lblReceiveData;
        private System.Windows.Forms.Label lblImportData;
        private System.Windows.Forms.Label lblPrintLabel;
        private System.Windows.Forms.PictureBox picSendWait;
        private System.Windows.Forms.PictureBox picSendFail;
        private System.Windows.Forms.PictureBox picReceiveSuccess;
        private System.Windows.Forms.PictureBox picReceiveWait;
        private System.Windows.Forms.PictureBox picReceiveFail;
        private System.Windows.Forms.PictureBox picImportSuccess;
        private System.Windows.Forms.PictureBox picImportWait;
        private System.Windows.Forms.PictureBox picImportFail;
        private System.Windows.Forms.PictureBox picPrintSuccess;
        private System.Windows.Forms.PictureBox picPrintWait;
        private System.Windows.Forms.PictureBox picPrintFail;
        private System.Windows.Forms.PictureBox picHeader;

        public FormApiCommunication()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception e)
            {
                ExceptionUtils.DoCatched(() => { Log.Warning(e); }, false);
                CloseForm();
            }
        }

        protected override System.Windows.Forms.CreateParams CreateParams
        {
            get
            {
                System.Windows.Forms.CreateParams baseParams = base.CreateParams;

                baseParams.ClassStyle |= CS_DROPSHADOW;

                return baseParams;
            }
        }

        public static void ShowForm()
        {
            form = new FormApiCommunication()
            {
                TopMost = true,
            };
            form.Show();
        }

        public static void CloseForm()
        {
            if (form == null)
                return;
            form.Close();
            form = null;
        }

        public static void SetSendState(ActionState state)
        {
            if (form == null)
                return;
            form.lblSendData.Font = FormApiCommunication.boldFont;
            form.lblReceiveData.Font = FormApiCommunication.regularFont;
            form.lblImportData.Font = FormApiCommunication.regularFont;
            form.lblPrintLabel.Font = FormApiCommunication.regularFont;
            switch (state)
            {
                case ActionState.Wait:
                    form.picSendSuccess.Visible = false;
                    form.picSendWait.Visible = true;
                    form.picSendFail.Visible = false;
                    break;
                case ActionState.Success:
                    form.picSendSuccess.Visible = true;
                    form.picSendWait.Visible = false;
                    form.picSendFail.Visible = false;
                    break;
                case ActionState.Fail:
                    form.picSendSuccess.Visible = false;
                    form.picSendWait.Visible = false;
                    form.picSendFail.Visible = true;
                    break;
            }
            form.Refresh();
        }

        public static void SetReceiveState(ActionState state)
        {
            if (form == null)
                return;
            form.lblSendData.Font = FormApiCommunication.regularFont;
            form.lblReceiveData.Font = FormApiCommunication.boldFont;
            form.lblImportData.Font = FormApiCommunication.regularFont;
            form.lblPrintLabel.Font = FormApiCommunication.regularFont;
            switch (state)
            {
                case ActionState.Wait:
                    form.picReceiveSuccess.Visible = false;
                    form.picReceiveWait.Visible = true;
                    form.picReceiveFail.Visible = false;
                    break;
                case ActionState.Success:
                    form.picReceiveSuccess.Visible = true;
                    form.picReceiveWait.Visible = false;
                    form.picReceiveFail.Visible = false;
                    break;
                case ActionState.Fail:
                    form.picReceiveSuccess.Visible = false;
                    form.picReceiveWait.Visible = false;
                    form.picReceiveFail.Visible = true;
                    break;
            }
            form.Refresh();
        }

        public static void SetImportState(ActionState state)
        {
            if (form == null)
                return;
            form.lblSendData.Font = FormApiCommunication.regularFont;
            form.lblReceiveData.Font = FormApiCommunication.regularFont;
            form.lblImportData.Font = FormApiCommunication.boldFont;
            form.lblPrintLabel.Font = FormApiCommunication.regularFont;
            switch (state)
            {
                case ActionState.Wait:
                    form.picImportSuccess.Visible = false;
                    form.picImportWait.Visible = true;
                    form.picImportFail.Visible = false;
                    break;
                case ActionState.Success:
                    form.picImportSuccess.Visible = true;
                    form.picImportWait.Visible = false;
                    form.picImportFail.Visible = false;
                    break;
                case ActionState.Fail:
                    form.picImportSuccess.Visible = false;
                    form.picImportWait.Visible = false;
                    form.picImportFail.Visible = true;
                    break;
            }
            form.Refresh();
        }

        public static void SetPrintState(ActionState state)
        {
            if (form == null)
                return;
            form.lblSendData.Font = FormApiCommunication.regularFont;
            form.lblReceiveData.Font = FormApiCommunication.regularFont;
            form.lblImportData.Font = FormApiCommunication.regularFont;
            form.lblPrintLabel.Font = FormApiCommunication.boldFont;
            switch (state)
            {
                case ActionState.Wait:
                    form.picPrintSuccess.Visible = false;
                    form.picPrintWait.Visible = true;
                    form.picPrintFail.Visible = false;
                    break;
                case ActionState.Success:
                    form.picPrintSuccess.Visible = true;
                    form.picPrintWait.Visible = false;
                    form.picPrintFail.Visible = false;
                    break;
                case ActionState.Fail:
                    form.picPrintSuccess.Visible = false;
                    form.picPrintWait.Visible = false;
                    form.picPrintFail.Visible = true;
                    break;
            }
            form.Refresh();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormApiCommunication));
            this.lblSendData = new System.Windows.Forms.Label();
            this.lblReceiveData = new System.Windows.Forms.Label();
            this.lblImportData = new System.Windows.Forms.Label();
            this.lblPrintLabel = new System.Windows.Forms.Label();
            this.picHeader = new System.Windows.Forms.PictureBox();
            this.picPrintFail = new System.Windows.Forms.PictureBox();
            this.picPrintWait = new System.Windows.Forms.PictureBox();
            this.picPrintSuccess = new System.Windows.Forms.PictureBox();
            this.picImportFail = new System.Windows.Forms.PictureBox();
            this.picImportWait = new System.Windows.Forms.PictureBox();
            this.picImportSuccess = new System.Windows.Forms.PictureBox();
            this.picReceiveFail = new System.Windows.Forms.PictureBox();
            this.picReceiveWait = new System.Windows.Forms.PictureBox();
            this.picReceiveSuccess = new System.Windows.Forms.PictureBox();
            this.picSendFail = new System.Windows.Forms.PictureBox();
            this.picSendWait = new System.Windows.Forms.PictureBox();
            this.picSendSuccess = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.picHeader)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPrintFail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPrintWait)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPrintSuccess)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picImportFail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picImportWait)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picImportSuccess)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picReceiveFail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picReceiveWait)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picReceiveSuccess)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSendFail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSendWait)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSendSuccess)).BeginInit();
            this.SuspendLayout();
            // 
            // lblSendData
            // 
            this.lblSendData.AutoSize = true;
            this.lblSendData.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSendData.Location = new System.Drawing.Point(86, 77);
            this.lblSendData.Name = "lblSendData";
            this.lblSendData.Size = new System.Drawing.Size(127, 14);
            this.lblSendData.TabIndex = 1;
            this.lblSendData.Text = "Versanddaten senden";
            // 
            // lblReceiveData
            // 
            this.lblReceiveData.AutoSize = true;
            this.lblReceiveData.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblReceiveData.Location = new System.Drawing.Point(86, 144);
            this.lblReceiveData.Name = "lblReceiveData";
            this.lblReceiveData.Size = new System.Drawing.Size(143, 14);
            this.lblReceiveData.TabIndex = 2;
            this.lblReceiveData.Text = "Abholungstermin senden";
            // 
            // lblImportData
            // 
            this.lblImportData.AutoSize = true;
            this.lblImportData.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblImportData.Location = new System.Drawing.Point(86, 209);
            this.lblImportData.Name = "lblImportData";
            this.lblImportData.Size = new System.Drawing.Size(159, 14);
            this.lblImportData.TabIndex = 3;
            this.lblImportData.Text = "Sendungsdaten importieren";
            // 
            // lblPrintLabel
            // 
            this.lblPrintLabel.AutoSize = true;
            this.lblPrintLabel.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPrintLabel.Location = new System.Drawing.Point(87, 268);
            this.lblPrintLabel.Name = "lblPrintLabel";
            this.lblPrintLabel.Size = new System.Drawing.Size(123, 14);
            this.lblPrintLabel.TabIndex = 4;
            this.lblPrintLabel.Text = "Versandlabel drucken";
            // 
            // picHeader
            // 
            this.picHeader.Image = ((System.Drawing.Image)(resources.GetObject("picHeader.Image")));
            this.picHeader.Location = new System.Drawing.Point(0, 0);
            this.picHeader.Name = "picHeader";
            this.picHeader.Size = new System.Drawing.Size(277, 46);
            this.picHeader.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picHeader.TabIndex = 16;
            this.picHeader.TabStop = false;
            // 
            // picPrintFail
            // 
            this.picPrintFail.Image = global::Draderel.Logistican.Properties.Resources.checkNoSmall;
            this.picPrintFail.Location = new System.Drawing.Point(12, 248);
            this.picPrintFail.Name = "picPrintFail";
            this.picPrintFail.Size = new System.Drawing.Size(48, 48);
            this.picPrintFail.TabIndex = 15;
            this.picPrintFail.TabStop = false;
            this.picPrintFail.Visible = false;
            // 
            // picPrintWait
            // 
            this.picPrintWait.Image = global::Draderel.Logistican.Properties.Resources.wait;
            this.picPrintWait.Location = new System.Drawing.Point(12, 248);
            this.picPrintWait.Name = "picPrintWait";
            this.picPrintWait.Size = new System.Drawing.Size(48, 48);
            this.picPrintWait.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picPrintWait.TabIndex = 14;
            this.picPrintWait.TabStop = false;
            this.picPrintWait.Visible = false;
            // 
            // picPrintSuccess
            // 
            this.picPrintSuccess.Image = global::Draderel.Logistican.Properties.Resources.checkSmall;
            this.picPrintSuccess.Location = new System.Drawing.Point(12, 248);
            this.picPrintSuccess.Name = "picPrintSuccess";
            this.picPrintSuccess.Size = new System.Drawing.Size(48, 48);
            this.picPrintSuccess.TabIndex = 13;
            this.picPrintSuccess.TabStop = false;
            this.picPrintSuccess.Visible = false;
            // 
            // picImportFail
            // 
            this.picImportFail.Image = global::Draderel.Logistican.Properties.Resources.checkNoSmall;
            this.picImportFail.Location = new System.Drawing.Point(12, 188);
            this.picImportFail.Name = "picImportFail";
            this.picImportFail.Size = new System.Drawing.Size(48, 48);
            this.picImportFail.TabIndex = 12;
            this.picImportFail.TabStop = false;
            this.picImportFail.Visible = false;
            // 
            // picImportWait
            // 
            this.picImportWait.Image = global::Draderel.Logistican.Properties.Resources.wait;
            this.picImportWait.Location = new System.Drawing.Point(12, 188);
            this.picImportWait.Name = "picImportWait";
            this.picImportWait.Size = new System.Drawing.Size(48, 48);
            this.picImportWait.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picImportWait.TabIndex = 11;
            this.picImportWait.TabStop = false;
            this.picImportWait.Visible = false;
            // 
            // picImportSuccess
            // 
            this.picImportSuccess.Image = global::Draderel.Logistican.Properties.Resources.checkSmall;
            this.picImportSuccess.Location = new System.Drawing.Point(12, 188);
            this.picImportSuccess.Name = "picImportSuccess";
            this.picImportSuccess.Size = new System.Drawing.Size(48, 48);
            this.picImportSuccess.TabIndex = 10;
            this.picImportSuccess.TabStop = false;
            this.picImportSuccess.Visible = false;
            // 
            // picReceiveFail
            // 
            this.picReceiveFail.Image = global::Draderel.Logistican.Properties.Resources.checkNoSmall;
            this.picReceiveFail.Location = new System.Drawing.Point(12, 124);
            this.picReceiveFail.Name = "picReceiveFail";
            this.picReceiveFail.Size = new System.Drawing.Size(48, 48);
            this.picReceiveFail.TabIndex = 9;
            this.picReceiveFail.TabStop = false;
            this.picReceiveFail.Visible = false;
            // 
            // picReceiveWait
            // 
            this.picReceiveWait.Image = global::Draderel.Logistican.Properties.Resources.wait;
            this.picReceiveWait.Location = new System.Drawing.Point(12, 124);
            this.picReceiveWait.Name = "picReceiveWait";
            this.picReceiveWait.Size = new System.Drawing.Size(48, 48);
            this.picReceiveWait.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picReceiveWait.TabIndex = 8;
            this.picReceiveWait.TabStop = false;
            this.picReceiveWait.Visible = false;
            // 
            // picReceiveSuccess
            // 
            this.picReceiveSuccess.Image = global::Draderel.Logistican.Properties.Resources.checkSmall;
            this.picReceiveSuccess.Location = new System.Drawing.Point(12, 124);
            this.picReceiveSuccess.Name = "picReceiveSuccess";
            this.picReceiveSuccess.Size = new System.Drawing.Size(48, 48);
            this.picReceiveSuccess.TabIndex = 7;
            this.picReceiveSuccess.TabStop = false;
            this.picReceiveSuccess.Visible = false;
            // 
            // picSendFail
            // 
            this.picSendFail.Image = global::Draderel.Logistican.Properties.Resources.checkNoSmall;
            this.picSendFail.Location = new System.Drawing.Point(12, 61);
            this.picSendFail.Name = "picSendFail";
            this.picSendFail.Size = new System.Drawing.Size(48, 48);
            this.picSendFail.TabIndex = 6;
            this.picSendFail.TabStop = false;
            this.picSendFail.Visible = false;
            // 
            // picSendWait
            // 
            this.picSendWait.Image = global::Draderel.Logistican.Properties.Resources.wait;
            this.picSendWait.Location = new System.Drawing.Point(12, 61);
            this.picSendWait.Name = "picSendWait";
            this.picSendWait.Size = new System.Drawing.Size(48, 48);
            this.picSendWait.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picSendWait.TabIndex = 5;
            this.picSendWait.TabStop = false;
            this.picSendWait.UseWaitCursor = true;
            // 
            // picSendSuccess
            // 
            this.picSendSuccess.Image = global::Draderel.Logistican.Properties.Resources.checkSmall;
            this.picSendSuccess.Location = new System.Drawing.Point(12, 61);
            this.picSendSuccess.Name = "picSendSuccess";
            this.picSendSuccess.Size = new System.Drawing.Size(48, 48);
            this.picSendSuccess.TabIndex = 0;
            this.picSendSuccess.TabStop = false;
            this.picSendSuccess.Visible = false;
            // 
            // FormApiCommunication
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(276, 307);
            this.Controls.Add(this.picHeader);
            this.Controls.Add(this.picPrintFail);
            this.Controls.Add(this.picPrintWait);
            this.Controls.Add(this.picPrintSuccess);
            this.Controls.Add(this.picImportFail);
            this.Controls.Add(this.picImportWait);
            this.Controls.Add(this.picImportSuccess);
            this.Controls.Add(this.picReceiveFail);
            this.Controls.Add(this.picReceiveWait);
            this.Controls.Add(this.picReceiveSuccess);
            this.Controls.Add(this.picSendFail);
            this.Controls.Add(this.picSendWait);
            this.Controls.Add(this.lblPrintLabel);
            this.Controls.Add(this.lblImportData);
            this.Controls.Add(this.lblReceiveData);
            this.Controls.Add(this.lblSendData);
            this.Controls.Add(this.picSendSuccess);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormApiCommunication";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "unicorn 2 - Versandlabel erzeugen";
            this.TopMost = true;
            ((System.ComponentModel.ISupportInitialize)(this.picHeader)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPrintFail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPrintWait)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPrintSuccess)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picImportFail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picImportWait)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picImportSuccess)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picReceiveFail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picReceiveWait)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picReceiveSuccess)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSendFail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSendWait)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSendSuccess)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
