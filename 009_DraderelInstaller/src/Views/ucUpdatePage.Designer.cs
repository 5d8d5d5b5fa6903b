namespace Draderel.Installer.Views {
    using System.ComponentModel;
    using System.Windows.Forms;
    using DevExpress.XtraEditors;
    using DevExpress.XtraLayout;

    partial class ucUpdatePage {
        private IContainer components;

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucUpdatePage));
            this.simpleLabelItem1 = new DevExpress.XtraLayout.SimpleLabelItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.simpleLabelItem2 = new DevExpress.XtraLayout.SimpleLabelItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.simpleLabelItem3 = new DevExpress.XtraLayout.SimpleLabelItem();
            this.lblUpdate = new System.Windows.Forms.Label();
            this.startButton = new DevExpress.XtraEditors.SimpleButton();
            this.backgroundWorkerInstall = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerSearch = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerManualUpdate = new System.ComponentModel.BackgroundWorker();
            this.picInstallSuccess = new DevExpress.XtraEditors.PictureEdit();
            this.picInstallWait = new DevExpress.XtraEditors.PictureEdit();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.pBUpdateSearch = new DevExpress.XtraEditors.ProgressBarControl();
            this.picSearchSuccess = new DevExpress.XtraEditors.PictureEdit();
            this.picSearchWait = new DevExpress.XtraEditors.PictureEdit();
            this.lblUpdateTime = new System.Windows.Forms.Label();
            this.pBUpdateInstall = new DevExpress.XtraEditors.MarqueeProgressBarControl();
            this.lblSearchUpdates = new System.Windows.Forms.Label();
            this.lblInstallUpdates = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.simpleLabelItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleLabelItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleLabelItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picInstallSuccess.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picInstallWait.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pBUpdateSearch.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSearchSuccess.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSearchWait.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pBUpdateInstall.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // simpleLabelItem1
            // 
            this.simpleLabelItem1.AllowHotTrack = false;
            this.simpleLabelItem1.AppearanceItemCaption.Font = new System.Drawing.Font("Segoe UI Semibold", 15.75F, System.Drawing.FontStyle.Bold);
            this.simpleLabelItem1.AppearanceItemCaption.Options.UseFont = true;
            this.simpleLabelItem1.CustomizationFormText = "Options:";
            this.simpleLabelItem1.Location = new System.Drawing.Point(0, 0);
            this.simpleLabelItem1.Name = "simpleLabelItem1";
            this.simpleLabelItem1.Size = new System.Drawing.Size(860, 40);
            this.simpleLabelItem1.Text = ":";
            this.simpleLabelItem1.TextSize = new System.Drawing.Size(171, 30);
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.CustomizationFormText = "emptySpaceItem1";
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 500);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(860, 10);
            this.emptySpaceItem1.Text = "emptySpaceItem1";
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.AppearanceItemCaption.Font = new System.Drawing.Font("Segoe UI", 14F);
            this.layoutControlItem2.AppearanceItemCaption.Options.UseFont = true;
            this.layoutControlItem2.ControlAlignment = System.Drawing.ContentAlignment.TopCenter;
            this.layoutControlItem2.CustomizationFormText = ":";
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 80);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Padding = new DevExpress.XtraLayout.Utils.Padding(80, 80, 80, 80);
            this.layoutControlItem2.Size = new System.Drawing.Size(860, 210);
            this.layoutControlItem2.Text = ":";
            this.layoutControlItem2.TextLocation = DevExpress.Utils.Locations.Right;
            this.layoutControlItem2.TextSize = new System.Drawing.Size(171, 25);
            this.layoutControlItem2.TextToControlDistance = 5;
            this.layoutControlItem2.TrimClientAreaToControl = false;
            // 
            // simpleLabelItem2
            // 
            this.simpleLabelItem2.AllowHotTrack = false;
            this.simpleLabelItem2.AppearanceItemCaption.Font = new System.Drawing.Font("Segoe UI Semibold", 15.75F, System.Drawing.FontStyle.Bold);
            this.simpleLabelItem2.AppearanceItemCaption.Options.UseFont = true;
            this.simpleLabelItem2.CustomizationFormText = "Options:";
            this.simpleLabelItem2.Location = new System.Drawing.Point(0, 40);
            this.simpleLabelItem2.Name = "simpleLabelItem1";
            this.simpleLabelItem2.Size = new System.Drawing.Size(860, 40);
            this.simpleLabelItem2.Text = ":";
            this.simpleLabelItem2.TextSize = new System.Drawing.Size(171, 30);
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.CustomizationFormText = "emptySpaceItem1";
            this.emptySpaceItem2.Location = new System.Drawing.Point(0, 250);
            this.emptySpaceItem2.Name = "emptySpaceItem1";
            this.emptySpaceItem2.Size = new System.Drawing.Size(780, 52);
            this.emptySpaceItem2.Text = "emptySpaceItem1";
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.AppearanceItemCaption.Font = new System.Drawing.Font("Segoe UI", 14F);
            this.layoutControlItem1.AppearanceItemCaption.Options.UseFont = true;
            this.layoutControlItem1.ControlAlignment = System.Drawing.ContentAlignment.TopCenter;
            this.layoutControlItem1.CustomizationFormText = "layoutControlItem2";
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 290);
            this.layoutControlItem1.Name = "layoutControlItem2";
            this.layoutControlItem1.Padding = new DevExpress.XtraLayout.Utils.Padding(80, 80, 80, 80);
            this.layoutControlItem1.Size = new System.Drawing.Size(860, 210);
            this.layoutControlItem1.Text = ":";
            this.layoutControlItem1.TextLocation = DevExpress.Utils.Locations.Right;
            this.layoutControlItem1.TextSize = new System.Drawing.Size(171, 25);
            this.layoutControlItem1.TextToControlDistance = 5;
            this.layoutControlItem1.TrimClientAreaToControl = false;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.CustomizationFormText = "Root";
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem2,
            this.simpleLabelItem1,
            this.simpleLabelItem2,
            this.emptySpaceItem1,
            this.layoutControlItem1});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(40, 40, 0, 40);
            this.layoutControlGroup1.Size = new System.Drawing.Size(860, 510);
            this.layoutControlGroup1.Text = "Root";
            this.layoutControlGroup1.TextVisible = false;
            // 
            // simpleLabelItem3
            // 
            this.simpleLabelItem3.AllowHotTrack = false;
            this.simpleLabelItem3.AppearanceItemCaption.Font = new System.Drawing.Font("Segoe UI Semibold", 15.75F, System.Drawing.FontStyle.Bold);
            this.simpleLabelItem3.AppearanceItemCaption.Options.UseFont = true;
            this.simpleLabelItem3.CustomizationFormText = "Options:";
            this.simpleLabelItem3.Location = new System.Drawing.Point(0, 0);
            this.simpleLabelItem3.Name = "simpleLabelItem1";
            this.simpleLabelItem3.Size = new System.Drawing.Size(780, 34);
            this.simpleLabelItem3.Text = ":";
            this.simpleLabelItem3.TextSize = new System.Drawing.Size(171, 30);
            // 
            // lblUpdate
            // 
            this.lblUpdate.AutoSize = true;
            this.lblUpdate.Font = new System.Drawing.Font("Segoe UI Semibold", 15.75F, System.Drawing.FontStyle.Bold);
            this.lblUpdate.Location = new System.Drawing.Point(38, 8);
            this.lblUpdate.Name = "lblUpdate";
            this.lblUpdate.Size = new System.Drawing.Size(0, 30);
            this.lblUpdate.TabIndex = 2;
            this.lblUpdate.Text = Translator.GetText("txtUpdate");
            // 
            // startButton
            // 
            this.startButton.Location = new System.Drawing.Point(128, 285);
            this.startButton.Name = "startButton";
            this.startButton.Size = new System.Drawing.Size(110, 28);
            this.startButton.TabIndex = 5;
            this.startButton.Click += new System.EventHandler(this.startButton_Click);
            this.startButton.Text = Translator.GetText("txtStart");
            // 
            // backgroundWorkerInstall
            // 
            this.backgroundWorkerInstall.WorkerReportsProgress = true;
            this.backgroundWorkerInstall.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerInstall_DoWork);
            this.backgroundWorkerInstall.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorkerInstall_ProgressChanged);
            this.backgroundWorkerInstall.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerInstall_RunWorkerCompleted);
            // 
            // backgroundWorkerSearch
            // 
            this.backgroundWorkerSearch.WorkerReportsProgress = true;
            this.backgroundWorkerSearch.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerSearch_DoWork);
            this.backgroundWorkerSearch.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorkerSearch_ProgressChanged);
            this.backgroundWorkerSearch.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerSearch_RunWorkerCompleted);
            // 
            // backgroundWorkerManualUpdate
            // 
            this.backgroundWorkerManualUpdate.WorkerReportsProgress = true;
            this.backgroundWorkerManualUpdate.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerManualUpdate_DoWork);
            this.backgroundWorkerManualUpdate.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorkerManualUpdate_ProgressChanged);
            this.backgroundWorkerManualUpdate.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerManualUpdate_RunWorkerCompleted);
            // 
            // picInstallSuccess
            // 
            this.picInstallSuccess.EditValue = ((object)(resources.GetObject("picInstallSuccess.EditValue")));
            this.picInstallSuccess.Location = new System.Drawing.Point(72, 200);
            this.picInstallSuccess.Name = "picInstallSuccess";
            this.picInstallSuccess.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picInstallSuccess.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            this.picInstallSuccess.Size = new System.Drawing.Size(38, 33);
            this.picInstallSuccess.TabIndex = 11;
            this.picInstallSuccess.Visible = false;
            // 
            // picInstallWait
            // 
            this.picInstallWait.EditValue = global::Draderel.Installer.Properties.Resources.wait;
            this.picInstallWait.Location = new System.Drawing.Point(72, 200);
            this.picInstallWait.Name = "picInstallWait";
            this.picInstallWait.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picInstallWait.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            this.picInstallWait.Size = new System.Drawing.Size(38, 33);
            this.picInstallWait.TabIndex = 9;
            this.picInstallWait.Visible = false;
            // 
            // pBUpdateSearch
            // 
            this.pBUpdateSearch.Location = new System.Drawing.Point(131, 101);
            this.pBUpdateSearch.Name = "pBUpdateSearch";
            this.pBUpdateSearch.Size = new System.Drawing.Size(729, 33);
            this.pBUpdateSearch.TabIndex = 12;
            // 
            // picSearchSuccess
            // 
            this.picSearchSuccess.EditValue = ((object)(resources.GetObject("picSearchSuccess.EditValue")));
            this.picSearchSuccess.Location = new System.Drawing.Point(72, 101);
            this.picSearchSuccess.Name = "picSearchSuccess";
            this.picSearchSuccess.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picSearchSuccess.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            this.picSearchSuccess.Size = new System.Drawing.Size(38, 33);
            this.picSearchSuccess.TabIndex = 13;
            this.picSearchSuccess.Visible = false;
            // 
            // picSearchWait
            // 
            this.picSearchWait.EditValue = global::Draderel.Installer.Properties.Resources.wait;
            this.picSearchWait.Location = new System.Drawing.Point(72, 101);
            this.picSearchWait.Name = "picSearchWait";
            this.picSearchWait.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picSearchWait.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            this.picSearchWait.Size = new System.Drawing.Size(38, 33);
            this.picSearchWait.TabIndex = 14;
            this.picSearchWait.Visible = false;
            // 
            // lblUpdateTime
            // 
            this.lblUpdateTime.AutoSize = true;
            this.lblUpdateTime.Location = new System.Drawing.Point(379, 292);
            this.lblUpdateTime.Name = "lblUpdateTime";
            this.lblUpdateTime.Size = new System.Drawing.Size(0, 13);
            this.lblUpdateTime.TabIndex = 15;
            this.lblUpdateTime.Text = Translator.GetText("txtUpdateNotification");
            // 
            // pBUpdateInstall
            // 
            this.pBUpdateInstall.Location = new System.Drawing.Point(131, 200);
            this.pBUpdateInstall.Name = "pBUpdateInstall";
            this.pBUpdateInstall.Size = new System.Drawing.Size(729, 33);
            this.pBUpdateInstall.TabIndex = 16;
            // 
            // lblSearchUpdates
            // 
            this.lblSearchUpdates.AutoSize = true;
            this.lblSearchUpdates.Location = new System.Drawing.Point(128, 85);
            this.lblSearchUpdates.Name = "lblSearchUpdates";
            this.lblSearchUpdates.Size = new System.Drawing.Size(35, 13);
            this.lblSearchUpdates.TabIndex = 17;
            this.lblSearchUpdates.Text = Translator.GetText("txtSearchUpdates");
            // 
            // lblInstallUpdates
            // 
            this.lblInstallUpdates.AutoSize = true;
            this.lblInstallUpdates.Location = new System.Drawing.Point(128, 184);
            this.lblInstallUpdates.Name = "lblInstallUpdates";
            this.lblInstallUpdates.Size = new System.Drawing.Size(35, 13);
            this.lblInstallUpdates.TabIndex = 18;
            this.lblInstallUpdates.Text = Translator.GetText("txtInstallUpdates");
            // 
            // ucUpdatePage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblInstallUpdates);
            this.Controls.Add(this.lblSearchUpdates);
            this.Controls.Add(this.pBUpdateInstall);
            this.Controls.Add(this.lblUpdateTime);
            this.Controls.Add(this.picSearchWait);
            this.Controls.Add(this.picSearchSuccess);
            this.Controls.Add(this.pBUpdateSearch);
            this.Controls.Add(this.picInstallSuccess);
            this.Controls.Add(this.picInstallWait);
            this.Controls.Add(this.startButton);
            this.Controls.Add(this.lblUpdate);
            this.Name = Translator.GetText("txtUpdate");
            this.Size = new System.Drawing.Size(860, 400);
            ((System.ComponentModel.ISupportInitialize)(this.simpleLabelItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleLabelItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleLabelItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picInstallSuccess.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picInstallWait.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pBUpdateSearch.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSearchSuccess.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picSearchWait.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pBUpdateInstall.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private SimpleLabelItem simpleLabelItem1;
        private EmptySpaceItem emptySpaceItem1;
        private LayoutControlItem layoutControlItem2;
        private SimpleLabelItem simpleLabelItem2;
        private EmptySpaceItem emptySpaceItem2;
        private LayoutControlItem layoutControlItem1;
        private LayoutControlGroup layoutControlGroup1;
        private SimpleLabelItem simpleLabelItem3;
        private Label lblUpdate;
        private PictureEdit picInstallWait;
        private PictureEdit picInstallSuccess;
        private SimpleButton startButton;
        private BackgroundWorker backgroundWorkerSearch;
        private BackgroundWorker backgroundWorkerInstall;
        private BackgroundWorker backgroundWorkerManualUpdate;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private ProgressBarControl pBUpdateSearch;
        private PictureEdit picSearchSuccess;
        private PictureEdit picSearchWait;
        private Label lblUpdateTime;
        private MarqueeProgressBarControl pBUpdateInstall;
        private Label lblSearchUpdates;
        private Label lblInstallUpdates;
    }
}
