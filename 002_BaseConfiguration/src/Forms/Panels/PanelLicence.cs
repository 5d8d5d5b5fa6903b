/*
 * Runs a two-stage setup step: first it validates a licence key, then it stores a contact phone
 * number for the customer that licence belongs to. Both stages run on BackgroundWorkers so the UI
 * stays responsive, and a marquee progress bar temporarily takes the place of the input field. The
 * licChecked flag decides which stage btnCheck_Click starts: a successful licence check sets it
 * and swaps the key prompt for the phone prompt. A successful phone upload enables Next, which
 * marks this step done in the main form and switches to the update panel.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using BaseConfiguration.Properties;
using MySql.Data.MySqlClient;
using Draderel.Common.Database;
using Draderel.Common.Database.Licence;
using Draderel.Common.Logging;
using Draderel.Common.Utils;
using Draderel.Licence;

namespace BaseConfiguration.Forms.Panels
{
    public class PanelLicence : PanelBase
    {
        private readonly System.ComponentModel.BackgroundWorker _checkLicenceBgw = new System.ComponentModel.BackgroundWorker();
        private readonly System.ComponentModel.BackgroundWorker _uploadTelBgw = new System.ComponentModel.BackgroundWorker();
        /// <summary>
        /// Set only when the licence check succeeds; nothing in this class clears it, so once set,
        /// every later btnCheck click runs the phone stage.
        /// </summary>
        private bool licChecked;
        /// <summary>
        /// Used by all three phone-table commands in UploadTelBgw_DoWork; each command opens its
        /// own connection.
        /// </summary>
        private const string TEL_CONNECTION_STRING = "SERVER=sql.support.example;DATABASE=draderel;UID=<user>;PASSWORD=<password>;SslMode=none;";
        private const string UrlWoFindeIchLizenzkey = "https://portal.support.example/support/solutions/articles/wo-finde-ich-meinen-lizenzkey";

        /// <summary>
        /// Position of this step in the main form's checkbox list, ticked by BtnNext_Click.
        /// </summary>
        public override int _checkBoxListIndex { get { return 4; } }
        /// <summary>
        /// Hides the base member so SwitchPanel can address this panel by its type name.
        /// </summary>
        public new static string PanelName => typeof(PanelLicence).Name;

        /// <summary>
        /// If the designer setup throws, the error is reported and the worker handlers are still
        /// wired afterwards.
        /// </summary>
        public PanelLicence()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                ExceptionUtils.DoCatched(() =>
                {
                    MessageBox.Show(string.Format(Resources.Es_gab_ein_Problem_beim_Erzeugen_von, "PanelLicence"));
                }, false, Log.LogLevel.Error);
            }
            _checkLicenceBgw.DoWork += CheckLicenceBgw_DoWork;
            _checkLicenceBgw.RunWorkerCompleted += CheckLicenceBgw_RunWorkerCompleted;

            _uploadTelBgw.DoWork += UploadTelBgw_DoWork;
            _uploadTelBgw.RunWorkerCompleted += UploadTelBgw_RunWorkerCompleted;
        }

        /// <summary>
        /// Resets the panel to the key-entry state each time it is shown, with Next disabled until
        /// the phone stage succeeds.
        /// </summary>
        public override void Panel_VisibleChanged(object sender, EventArgs e)
        {
            base.Panel_VisibleChanged(sender, e);
            if (Visible)
            {
                btnNext.Enabled = false;
                txtLicenceKey.Visible = true;
                lblDesc2.Visible = false;
                txtTelNr.Visible = false;
                lblTelDesc.Visible = false;
                pbLicenceCheck.Style = ProgressBarStyle.Continuous;
                pbLicenceCheck.MarqueeAnimationSpeed = 0;
                pbLicenceCheck.Visible = false;
            }
        }

        public override void BtnNext_Click(object sender, EventArgs e)
        {
            txtLicenceKey.Visible = true;
            pbLicenceCheck.Style = ProgressBarStyle.Continuous;
            pbLicenceCheck.MarqueeAnimationSpeed = 0;
            pbLicenceCheck.Visible = false;
            mainForm.SetCheckboxState(_checkBoxListIndex, CheckState.Checked);
            mainForm.SwitchPanel(PanelUpdate.PanelName);
        }

        private void linkWoFindeIchLizenzkey_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start(UrlWoFindeIchLizenzkey);
        }

        /// <summary>
        /// Each stage swaps its input field for the progress bar, which sits at the same location
        /// (32,93). It also disables btnCheck, because RunWorkerAsync throws if a worker is already
        /// busy.
        /// </summary>
        private void btnCheck_Click(object sender, EventArgs e)
        {
            if (!licChecked)
            {
                // An empty key is rejected before any worker starts.
                if (!txtLicenceKey.Text.HasContent())
                {
                    MessageBox.Show(this, Resources.Bitte_geben_Sie_einen_gültigen_Lizenzkey_ein, Resources.Lizenzkey_fehlt, MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                    return;
                }

                btnCheck.Enabled = false;
                pbLicenceCheck.Visible = true;
                txtLicenceKey.Visible = false;

                // The Marquee style animates only with visual styles enabled.
                Application.EnableVisualStyles();
                pbLicenceCheck.Style = ProgressBarStyle.Marquee;
                pbLicenceCheck.MarqueeAnimationSpeed = 30;

                _checkLicenceBgw.WorkerReportsProgress = true;
                _checkLicenceBgw.RunWorkerAsync();
            }
            else
            {
                if (!txtTelNr.Text.HasContent())
                {
                    MessageBox.Show(this, Resources.Bitte_geben_Sie_eine_gültige_Telefonnummer_ein, Resources.Telefonnummer_fehlt, MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                    return;
                }

                btnCheck.Enabled = false;
                pbLicenceCheck.Visible = true;
                txtTelNr.Visible = false;

                Application.EnableVisualStyles();
                pbLicenceCheck.Style = ProgressBarStyle.Marquee;
                pbLicenceCheck.MarqueeAnimationSpeed = 30;
                _uploadTelBgw.WorkerReportsProgress = true;
                _uploadTelBgw.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Any exception leaves the result false, so the completion handler can always cast Result
        /// to bool.
        /// </summary>
        private void CheckLicenceBgw_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            var licenceIsValid = false;
            try
            {
                licenceIsValid = DatabaseConnector.DoWith(bdConnection => Lic.CheckFullLicence(bdConnection, txtLicenceKey.Text, true), new LicenceLogin(true));
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
            e.Result = licenceIsValid;
        }
        /// <summary>
        /// Runs on the UI thread, so it can restore the controls that btnCheck_Click hid.
        /// </summary>
        private void CheckLicenceBgw_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            txtLicenceKey.Visible = true;
            pbLicenceCheck.Style = ProgressBarStyle.Continuous;
            pbLicenceCheck.MarqueeAnimationSpeed = 0;
            pbLicenceCheck.Visible = false;

            btnCheck.Enabled = true;

            if ((bool) e.Result)
            {
                // On success, the key is locked and the panel switches to the phone prompt, so the
                // next btnCheck click takes the upload branch.
                txtLicenceKey.ReadOnly = true;
                lblResult.Text = Resources.Ihre_Lizenz_wurde_erfolgreich_überprüft;
                lblResult.ForeColor = System.Drawing.Color.Green;
                lblDesc2.Visible = true;
                txtTelNr.Visible = true;
                lblTelDesc.Visible = true;
                lblDesc1.Visible = false;
                txtLicenceKey.Visible = false;
                licChecked = true;
            }
            else
            {
                lblResult.Text = Resources.Wir_konnten_unter_dieser_Lizenznummer_leider_keine_gültige_Lizenz_finden;
                lblResult.ForeColor = System.Drawing.Color.Red;
                btnNext.Enabled = false;
            }
        }


        /// <summary>
        /// Normalises the number, looks up the customer number, then accepts the number if it is
        /// already stored for that customer, or inserts it as a new row.
        /// </summary>
        private void UploadTelBgw_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                var telnr = txtTelNr.Text.Trim();
                // A leading '+' becomes the international "00" prefix before non-digits are
                // stripped, so "+49 (0)30 1234567" becomes "00490301234567".
                if (telnr[0] == '+')
                {
                    telnr = telnr.Substring(1, telnr.Length - 1);
                    telnr = "00" + telnr;
                }
                telnr = new string(telnr.Where(char.IsDigit).ToArray());
                // Numbers of five digits or fewer are refused; this also ensures that the index
                // reads below stay in range.
                if (telnr.Length <= 5)
                {
                    // telefonnummer wird nicht akzeptiert
                    e.Result = false;
                    return;
                }

                // A national number (a single leading 0) gets 0049 in place of that zero:
                // "0301234567" becomes "0049301234567".
                if (telnr[0] == '0' & telnr[1] != '0')
                {
                    telnr = telnr.Substring(1, telnr.Length - 1);
                    telnr = "0049" + telnr;
                }
                else if (telnr[0] == '0' & telnr[1] == '0' & telnr[4] == '0')
                {
                    var firstpart = telnr.Substring(0, 4);
                    var secondpart = telnr.Substring(5, telnr.Length - 5);
                    telnr = firstpart + secondpart;
                }
                // After normalisation, anything that does not start with 0 is refused, such as
                // "12345678".
                if (telnr[0] != '0')
                {
                    e.Result = false;
                    // telefonnummer wird nicht akzeptiert
                    return;
                }

                // kundennummer holen
                var kdnr = string.Empty;
                // The customer number comes from the licence database; without one, nothing is
                // written.
                using (var db = new DatabaseConnector(new LicenceLogin()))
                {
                    kdnr = Lic.GetKdNr(db);
                }
                if (!kdnr.HasContent())
                {
                    e.Result = false;
                    return;
                }
                // telefonnummer in der supporttelefondatenbank suchen
                using (var connection = new MySqlConnection(TEL_CONNECTION_STRING))
                {
                    using (var readCommand = connection.CreateCommand())
                    {
                        readCommand.CommandText = "SELECT * FROM tTelefon WHERE kTelNr = @kTelNr ORDER BY kId";
                        readCommand.Parameters.AddWithValue("@kTelNr", telnr);
                        connection.Open();
                        using (var reader = readCommand.ExecuteReader())
                        {
                            if (reader.HasRows)
                            {
                                while (reader.Read())
                                {
                                    for (var i = 0; i < reader.FieldCount; i++)
                                    {
                                        try
                                        {
                                            if (i == 0)
                                            {
                                                var kNr = reader.GetValue(i).ToString();
                                                if (kdnr == kNr)
                                                {
                                                    e.Result = true;
                                                    return;
                                                }
                                            }
                                        }
                                        catch (Exception)
                                        {
                                            // ignored
                                        }
                                    }
                                }
                                e.Result = false;
                                // telefonnummer wird nicht akzeptiert
                                return;
                            }
                            reader.Close();
                        }
                        connection.Close();
                    }
                }

                // telefonnummer steht nicht in der datenbank
                var currentCount = 1;
                using (var connection = new MySqlConnection(TEL_CONNECTION_STRING))
                {
                    using (var readCommand = connection.CreateCommand())
                    {
                        readCommand.CommandText = "SELECT * FROM tTelefon WHERE kKdNr = @kKdNr ORDER BY kId";
                        readCommand.Parameters.AddWithValue("@kKdNr", kdnr);
                        connection.Open();
                        using (var reader = readCommand.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                currentCount++;
                            }
                            reader.Close();
                        }
                        connection.Close();
                    }
                }

                // value einpflegen
                using (var connection = new MySqlConnection(TEL_CONNECTION_STRING))
                {
                    using (var cmd = new MySqlCommand())
                    {
                        connection.Open();
                        cmd.Connection = connection;
                        // The INSERT is reached only when the lookup found no row for this number.
                        cmd.CommandText = "INSERT INTO tTelefon(kKdNr, kTelNr, kId) VALUES(@kKdNr, @kTelNr, @kId)";
                        cmd.Prepare();
                        cmd.Parameters.AddWithValue("@kKdNr", kdnr);
                        cmd.Parameters.AddWithValue("@kTelNr", telnr);
                        cmd.Parameters.AddWithValue("@kId", currentCount);
                        cmd.ExecuteNonQuery();
                        connection.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
            e.Result = true;
        }
        /// <summary>
        /// On success, the number is locked, Next is enabled and btnCheck is disabled. On failure,
        /// btnCheck is re-enabled so a corrected number can be submitted.
        /// </summary>
        private void UploadTelBgw_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            txtTelNr.Visible = true;
            pbLicenceCheck.Style = ProgressBarStyle.Continuous;
            pbLicenceCheck.MarqueeAnimationSpeed = 0;
            pbLicenceCheck.Visible = false;
         
            if ((bool)e.Result)
            {
                txtTelNr.ReadOnly = true;
                lblResult.Text = Resources.Ihre_Telefonnummer_wurde_erfolgreich_hinterlegt;
                lblResult.ForeColor = System.Drawing.Color.Green;
                btnNext.Enabled = true;
                btnCheck.Enabled = false;
            }
            else
            {
                lblResult.Text = Resources.Telefonnummer_nicht_gueltig;
                lblResult.ForeColor = System.Drawing.Color.Red;
                btnNext.Enabled = false;
                btnCheck.Enabled = true;
            }
        }

        /// <summary>
        /// Not assigned in InitializeComponent, so Dispose skips it while it stays null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Label lblHead;
        private Button btnNext;
        private Label lblDesc1;
        private TextBox txtLicenceKey;
        private LinkLabel linkWoFindeIchLizenzkey;
        private Button btnCheck;
        private ProgressBar pbLicenceCheck;
        private Label lblResult;
        private TextBox txtTelNr;
        private Label lblDesc2;
        private Label lblTelDesc;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The key box, phone box and progress bar share one position, and
        /// lblDesc1 and lblDesc2 share one row. Only the visibility toggles in the handlers decide
        /// which of them shows. The click and VisibleChanged handlers are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblHead = new Label();
            this.btnNext = new Button();
            this.lblDesc1 = new Label();
            this.txtLicenceKey = new TextBox();
            this.linkWoFindeIchLizenzkey = new LinkLabel();
            this.btnCheck = new Button();
            this.pbLicenceCheck = new ProgressBar();
            this.lblResult = new Label();
            this.txtTelNr = new TextBox();
            this.lblDesc2 = new Label();
            this.lblTelDesc = new Label();
            this.SuspendLayout();
            // 
            // lblHead
            // 
            this.lblHead.AutoSize = true;
            this.lblHead.Location = new Point(29, 33);
            this.lblHead.Name = "lblHead";
            this.lblHead.Size = new Size(37, 13);
            this.lblHead.TabIndex = 0;
            this.lblHead.Text = "Lizenz";
            // 
            // btnNext
            // 
            this.btnNext.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnNext.Location = new Point(468, 257);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new Size(75, 23);
            this.btnNext.TabIndex = 1;
            this.btnNext.Text = "Weiter";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += BtnNext_Click;
            // 
            // lblDesc1
            // 
            this.lblDesc1.AutoSize = true;
            this.lblDesc1.Location = new Point(31, 67);
            this.lblDesc1.Name = "lblDesc1";
            this.lblDesc1.Size = new Size(223, 13);
            this.lblDesc1.TabIndex = 2;
            this.lblDesc1.Text = "Bitte geben Sie Ihren unicorn 2 Lizenzkey ein:\r\n";
            // 
            // txtLicenceKey
            // 
            this.txtLicenceKey.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtLicenceKey.Location = new Point(32, 93);
            this.txtLicenceKey.Name = "txtLicenceKey";
            this.txtLicenceKey.Size = new Size(390, 20);
            this.txtLicenceKey.TabIndex = 3;
            // 
            // linkWoFindeIchLizenzkey
            // 
            this.linkWoFindeIchLizenzkey.AutoSize = true;
            this.linkWoFindeIchLizenzkey.Font = new Font("Microsoft Sans Serif", 6.75F, FontStyle.Italic, GraphicsUnit.Point, 0);
            this.linkWoFindeIchLizenzkey.Location = new Point(31, 116);
            this.linkWoFindeIchLizenzkey.Name = "linkWoFindeIchLizenzkey";
            this.linkWoFindeIchLizenzkey.Size = new Size(136, 12);
            this.linkWoFindeIchLizenzkey.TabIndex = 4;
            this.linkWoFindeIchLizenzkey.TabStop = true;
            this.linkWoFindeIchLizenzkey.Text = "Wo finde ich meinen Lizenzkey?";
            this.linkWoFindeIchLizenzkey.LinkClicked += linkWoFindeIchLizenzkey_LinkClicked;
            // 
            // btnCheck
            // 
            this.btnCheck.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnCheck.Location = new Point(468, 91);
            this.btnCheck.Name = "btnCheck";
            this.btnCheck.Size = new Size(75, 23);
            this.btnCheck.TabIndex = 5;
            this.btnCheck.Text = "Prüfen";
            this.btnCheck.UseVisualStyleBackColor = true;
            this.btnCheck.Click += btnCheck_Click;
            // 
            // pbLicenceCheck
            // 
            this.pbLicenceCheck.Location = new Point(32, 93);
            this.pbLicenceCheck.Name = "pbLicenceCheck";
            this.pbLicenceCheck.Size = new Size(390, 21);
            this.pbLicenceCheck.Style = ProgressBarStyle.Continuous;
            this.pbLicenceCheck.TabIndex = 6;
            // 
            // lblResult
            // 
            this.lblResult.AutoSize = true;
            this.lblResult.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblResult.Location = new Point(31, 184);
            this.lblResult.Name = "lblResult";
            this.lblResult.Size = new Size(425, 13);
            this.lblResult.TabIndex = 7;
            this.lblResult.Text = "Wir konnten unter dieser Lizenznummer leider keine gültige Lizenz finden.";
            // 
            // txtTelNr
            // 
            this.txtTelNr.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtTelNr.Location = new Point(32, 93);
            this.txtTelNr.Name = "txtTelNr";
            this.txtTelNr.Size = new Size(390, 20);
            this.txtTelNr.TabIndex = 8;
            // 
            // lblDesc2
            // 
            this.lblDesc2.AutoSize = true;
            this.lblDesc2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblDesc2.Location = new Point(29, 67);
            this.lblDesc2.Name = "lblDesc2";
            this.lblDesc2.Size = new Size(438, 13);
            this.lblDesc2.TabIndex = 9;
            this.lblDesc2.Text = "Bitte geben Sie eine Telefonnummer an, unter der wir Sie erreichen können:\r\n";
            // 
            // lblTelDesc
            // 
            this.lblTelDesc.AutoSize = true;
            this.lblTelDesc.Location = new Point(31, 117);
            this.lblTelDesc.Name = "lblTelDesc";
            this.lblTelDesc.Size = new Size(335, 52);
            this.lblTelDesc.TabIndex = 10;
            this.lblTelDesc.Text = "Wir nutzen diese Telefonnummer hauptsächlich für folgende Zwecke:\r\n- Rückfragen zu Tickets\r\n- Rückfragen technischer Natur\r\n- Rückfragen zur Lizenz, bzw. der Buchhaltung.";
            // 
            // PanelLicence
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.lblTelDesc);
            this.Controls.Add(this.lblDesc2);
            this.Controls.Add(this.txtTelNr);
            this.Controls.Add(this.lblResult);
            this.Controls.Add(this.btnCheck);
            this.Controls.Add(this.linkWoFindeIchLizenzkey);
            this.Controls.Add(this.txtLicenceKey);
            this.Controls.Add(this.lblDesc1);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.lblHead);
            this.Controls.Add(this.pbLicenceCheck);
            this.Name = "PanelLicence";
            this.Size = new Size(560, 300);
            this.VisibleChanged += Panel_VisibleChanged;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
