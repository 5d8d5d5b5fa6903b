/*
 * A wizard page that shows the shipment read from the shared FormLogistican.LabelInfo: carrier
 * logo, shipping method, the cash-on-delivery amount when there is one, two read-only notes and
 * the delivery address. All values are copied into the controls once, in the constructor, so
 * changes made to LabelInfo afterwards do not appear unless a new page is built. The address is
 * put together line by line, and any part for which HasContent is false is left out. The Weiter
 * button calls FormLogistican.SetShouldWeight and then FormLogistican.SkipPage.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using Draderel.Logistican.Helper;
using Draderel.Logistican.Views;
using Draderel.Utils;

namespace Draderel.Logistican
{
    using System.Runtime.InteropServices;

    public class ViewInfo : BaseWizardPage
    {
        /// <summary>
        /// Native HideCaret from user32, called by TextBoxGotFocus when one of the note boxes
        /// receives focus.
        /// </summary>
        [DllImport("user32.dll")]
        static extern bool HideCaret(IntPtr hWnd);

        // required designer variable
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private PictureBox picLogistiker;
        private Label lblVersandart;
        private Label lblLieferanschrift;
        private TextBox txbHinweisLieferschein;
        private TextBox txbHinweisPaket;
        private DevExpress.XtraEditors.SimpleButton btnNext;
        private GroupBox grpHinweisLieferschein;
        private GroupBox grpHinweisPaket;
        private GroupBox groupBox1;
        private Label lblNN;
        private PictureBox picNN;

        // initialize a UserControl
        public ViewInfo()
        {
            // Must run first, because it creates every control that the rest of the constructor
            // writes to; before this call the fields are null.
            this.InitializeComponent();
            
            LabelInfo labelInfo = FormLogistican.LabelInfo;
            picLogistiker.Image = labelInfo.Logistiker.Logo;
            lblVersandart.Text = labelInfo.Versandart;

            // The designer hides lblNN and picNN, so they appear only for cash on delivery. With
            // NachnahmeWert 12.5 and currency EUR the "0.00" format gives "12.50 EUR", using the
            // current culture's decimal separator.
            if (labelInfo.IsNachnahme)
            {
                this.lblNN.Text = string.Format("{0:0.00} {1}", labelInfo.NachnahmeWert, labelInfo.NachnahmeWaehrung);
                lblNN.Visible = true;
                this.picNN.Visible = true;
            }

            txbHinweisLieferschein.Text = labelInfo.HinweisLieferschein;
            txbHinweisPaket.Text = labelInfo.HinweisPaket;

            // The designer gives txbHinweisLieferschein the system control colour; these lines
            // give both read-only notes a white background with black text.
            txbHinweisLieferschein.BackColor = Color.White;
            txbHinweisLieferschein.ForeColor = Color.Black;
            txbHinweisPaket.BackColor = Color.White;
            txbHinweisPaket.ForeColor = Color.Black;

            // AppendLine puts each part that has content on its own line, so empty fields leave no
            // blank lines in the address.
            var anschrift = new StringBuilder();
            if (labelInfo.Lieferanschrift.Firma.HasContent())
            {
                anschrift.AppendLine(labelInfo.Lieferanschrift.Firma);
            }
            if (labelInfo.Lieferanschrift.FirmenZusatz.HasContent())
            {
                anschrift.AppendLine(labelInfo.Lieferanschrift.FirmenZusatz);
            }

            // Salutation, title, first and last name are joined with single spaces, and a space is
            // added only when name already has content. Anrede "Herr", empty Titel and Vorname,
            // Nachname "Meier" gives "Herr Meier".
            var name = string.Empty;
            if (labelInfo.Lieferanschrift.Anrede.HasContent())
            {
                name = labelInfo.Lieferanschrift.Anrede;
            }
            if (labelInfo.Lieferanschrift.Titel.HasContent())
            {
                name += string.Format("{0}{1}", name.HasContent() ? " " : string.Empty, labelInfo.Lieferanschrift.Titel);
            }
            if (labelInfo.Lieferanschrift.Vorname.HasContent())
            {
                name += string.Format("{0}{1}", name.HasContent() ? " " : string.Empty, labelInfo.Lieferanschrift.Vorname);
            }
            if (labelInfo.Lieferanschrift.Nachname.HasContent())
            {
                name += string.Format("{0}{1}", name.HasContent() ? " " : string.Empty, labelInfo.Lieferanschrift.Nachname);
            }
            if (name.HasContent())
            {
                anschrift.AppendLine(name);
            }

            if (labelInfo.Lieferanschrift.Zhd.HasContent())
            {
                anschrift.AppendLine(labelInfo.Lieferanschrift.Zhd);
            }

            // The house number is appended only after a street, so a house number without a street
            // does not appear.
            if (labelInfo.Lieferanschrift.Adresse.Straße.HasContent())
            {
                string strasse = labelInfo.Lieferanschrift.Adresse.Straße;
                if (labelInfo.Lieferanschrift.Adresse.Hausnummer.HasContent())
                {
                    strasse = string.Format("{0} {1}", strasse, labelInfo.Lieferanschrift.Adresse.Hausnummer);
                }
                anschrift.AppendLine(strasse);
            }
            if (labelInfo.Lieferanschrift.Adresse.Anmerkung.HasContent())
            {
                anschrift.AppendLine(labelInfo.Lieferanschrift.Adresse.Anmerkung);
            }

            // Same joining rule as the name: PLZ "10115" and Ort "Berlin" give "10115 Berlin", and
            // Ort alone gives "Berlin".
            string ort = string.Empty;
            if (labelInfo.Lieferanschrift.Adresse.PLZ.HasContent())
            {
                ort = labelInfo.Lieferanschrift.Adresse.PLZ;
            }
            if (labelInfo.Lieferanschrift.Adresse.Ort.HasContent())
            {
                ort += string.Format("{0}{1}", ort.HasContent() ? " " : string.Empty, labelInfo.Lieferanschrift.Adresse.Ort);
            }
            if (ort.HasContent())
            {
                anschrift.AppendLine(ort);
            }
            if (labelInfo.Lieferanschrift.Adresse.Bundesland.HasContent())
            {
                anschrift.AppendLine(labelInfo.Lieferanschrift.Adresse.Bundesland);
            }
            if (labelInfo.Lieferanschrift.Adresse.Land.Deutsch.HasContent())
            {
                anschrift.AppendLine(labelInfo.Lieferanschrift.Adresse.Land.Deutsch);
            }

            // Contact lines get a label prefix so the numbers and the mail address can be told
            // apart in the block.
            if (labelInfo.Lieferanschrift.Email.HasContent())
            {
                anschrift.AppendLine("Mail: " + labelInfo.Lieferanschrift.Email);
            }
            if (labelInfo.Lieferanschrift.Telefon.HasContent())
            {
                anschrift.AppendLine("Tel: " + labelInfo.Lieferanschrift.Telefon);
            }
            if (labelInfo.Lieferanschrift.Mobil.HasContent())
            {
                anschrift.AppendLine("Mobil: " + labelInfo.Lieferanschrift.Mobil);
            }
            if (labelInfo.Lieferanschrift.Fax.HasContent())
            {
                anschrift.AppendLine("Fax: " + labelInfo.Lieferanschrift.Fax);
            }
            // lblLieferanschrift has AutoSize on, so it grows with the number of lines; the text
            // ends with the line break of the last AppendLine.
            lblLieferanschrift.Text = anschrift.ToString();

            // Focus handler, arrow cursor and hidden selection keep the read-only note boxes from
            // looking editable.
            this.txbHinweisLieferschein.GotFocus += this.TextBoxGotFocus;
            this.txbHinweisLieferschein.Cursor = Cursors.Arrow;
            this.txbHinweisLieferschein.HideSelection = true;
            this.txbHinweisLieferschein.SelectionLength = 0;

            this.txbHinweisPaket.GotFocus += this.TextBoxGotFocus;
            this.txbHinweisPaket.Cursor = Cursors.Arrow;
            this.txbHinweisPaket.HideSelection = true;
            this.txbHinweisPaket.SelectionLength = 0;


            // Both note groups start hidden in the designer and are shown here even when the note
            // text is empty.
            this.grpHinweisLieferschein.Visible = true;
            this.grpHinweisPaket.Visible = true;

        }
        
        private void TextBoxGotFocus(object sender, EventArgs args)
        {
            ViewInfo.HideCaret(this.Handle);
        }
        /// <summary>
        /// Wired to btnNext.Click in InitializeComponent; SetShouldWeight is called before
        /// SkipPage.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            FormLogistican.SetShouldWeight();
            FormLogistican.SkipPage();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only when disposing is true; base.Dispose runs on both paths.
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lblVersandart = new System.Windows.Forms.Label();
            this.lblLieferanschrift = new System.Windows.Forms.Label();
            this.txbHinweisLieferschein = new System.Windows.Forms.TextBox();
            this.txbHinweisPaket = new System.Windows.Forms.TextBox();
            this.btnNext = new DevExpress.XtraEditors.SimpleButton();
            this.grpHinweisLieferschein = new System.Windows.Forms.GroupBox();
            this.grpHinweisPaket = new System.Windows.Forms.GroupBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.picLogistiker = new System.Windows.Forms.PictureBox();
            this.lblNN = new System.Windows.Forms.Label();
            this.picNN = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            this.grpHinweisLieferschein.SuspendLayout();
            this.grpHinweisPaket.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLogistiker)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picNN)).BeginInit();
            this.SuspendLayout();
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.AllowHotTrack = false;
            this.emptySpaceItem3.CustomizationFormText = "emptySpaceItem2";
            this.emptySpaceItem3.Location = new System.Drawing.Point(206, 0);
            this.emptySpaceItem3.Name = "emptySpaceItem2";
            this.emptySpaceItem3.Size = new System.Drawing.Size(882, 406);
            this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lblVersandart
            // 
            this.lblVersandart.AutoSize = true;
            this.lblVersandart.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblVersandart.Location = new System.Drawing.Point(40, 207);
            this.lblVersandart.Name = "lblVersandart";
            this.lblVersandart.Size = new System.Drawing.Size(51, 19);
            this.lblVersandart.TabIndex = 1;
            this.lblVersandart.Text = "label1";
            // 
            // lblLieferanschrift
            // 
            this.lblLieferanschrift.AutoSize = true;
            this.lblLieferanschrift.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLieferanschrift.Location = new System.Drawing.Point(22, 29);
            this.lblLieferanschrift.Name = "lblLieferanschrift";
            this.lblLieferanschrift.Size = new System.Drawing.Size(44, 18);
            this.lblLieferanschrift.TabIndex = 3;
            this.lblLieferanschrift.Text = "label1";
            // 
            // txbHinweisLieferschein
            // 
            this.txbHinweisLieferschein.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txbHinweisLieferschein.BackColor = System.Drawing.SystemColors.Control;
            this.txbHinweisLieferschein.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txbHinweisLieferschein.Location = new System.Drawing.Point(6, 20);
            this.txbHinweisLieferschein.Multiline = true;
            this.txbHinweisLieferschein.Name = "txbHinweisLieferschein";
            this.txbHinweisLieferschein.ReadOnly = true;
            this.txbHinweisLieferschein.Size = new System.Drawing.Size(273, 66);
            this.txbHinweisLieferschein.TabIndex = 4;
            // 
            // txbHinweisPaket
            // 
            this.txbHinweisPaket.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txbHinweisPaket.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txbHinweisPaket.Location = new System.Drawing.Point(6, 20);
            this.txbHinweisPaket.Multiline = true;
            this.txbHinweisPaket.Name = "txbHinweisPaket";
            this.txbHinweisPaket.ReadOnly = true;
            this.txbHinweisPaket.Size = new System.Drawing.Size(273, 67);
            this.txbHinweisPaket.TabIndex = 5;
            // 
            // btnNext
            // 
            this.btnNext.Appearance.Font = new System.Drawing.Font("Tahoma", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnNext.Appearance.Options.UseFont = true;
            this.btnNext.Location = new System.Drawing.Point(674, 293);
            this.btnNext.LookAndFeel.SkinName = "Office 2010 Silver";
            this.btnNext.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(188, 86);
            this.btnNext.TabIndex = 6;
            this.btnNext.Text = "Weiter";
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // grpHinweisLieferschein
            // 
            this.grpHinweisLieferschein.Controls.Add(this.txbHinweisLieferschein);
            this.grpHinweisLieferschein.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.grpHinweisLieferschein.Location = new System.Drawing.Point(43, 286);
            this.grpHinweisLieferschein.Name = "grpHinweisLieferschein";
            this.grpHinweisLieferschein.Size = new System.Drawing.Size(285, 93);
            this.grpHinweisLieferschein.TabIndex = 9;
            this.grpHinweisLieferschein.TabStop = false;
            this.grpHinweisLieferschein.Text = "Lieferschein Hinweis:";
            this.grpHinweisLieferschein.Visible = false;
            // 
            // grpHinweisPaket
            // 
            this.grpHinweisPaket.Controls.Add(this.txbHinweisPaket);
            this.grpHinweisPaket.Location = new System.Drawing.Point(358, 286);
            this.grpHinweisPaket.Name = "grpHinweisPaket";
            this.grpHinweisPaket.Size = new System.Drawing.Size(285, 93);
            this.grpHinweisPaket.TabIndex = 10;
            this.grpHinweisPaket.TabStop = false;
            this.grpHinweisPaket.Text = "Paket Hinweis:";
            this.grpHinweisPaket.Visible = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lblLieferanschrift);
            this.groupBox1.Location = new System.Drawing.Point(358, 14);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(504, 259);
            this.groupBox1.TabIndex = 11;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Lieferadresse";
            // 
            // picLogistiker
            // 
            this.picLogistiker.Location = new System.Drawing.Point(43, 21);
            this.picLogistiker.Name = "picLogistiker";
            this.picLogistiker.Size = new System.Drawing.Size(285, 171);
            this.picLogistiker.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picLogistiker.TabIndex = 0;
            this.picLogistiker.TabStop = false;
            // 
            // lblNN
            // 
            this.lblNN.AutoSize = true;
            this.lblNN.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNN.Location = new System.Drawing.Point(111, 254);
            this.lblNN.Name = "lblNN";
            this.lblNN.Size = new System.Drawing.Size(42, 16);
            this.lblNN.TabIndex = 13;
            this.lblNN.Text = "label1";
            this.lblNN.Visible = false;
            // 
            // picNN
            // 
            this.picNN.Image = global::Draderel.Logistican.Properties.Resources.nachnahme;
            this.picNN.Location = new System.Drawing.Point(44, 229);
            this.picNN.Name = "picNN";
            this.picNN.Size = new System.Drawing.Size(57, 50);
            this.picNN.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picNN.TabIndex = 14;
            this.picNN.TabStop = false;
            this.picNN.Visible = false;
            // 
            // ViewInfo
            // 
            this.Appearance.BackColor = System.Drawing.SystemColors.Window;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.picNN);
            this.Controls.Add(this.lblNN);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.grpHinweisPaket);
            this.Controls.Add(this.grpHinweisLieferschein);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.lblVersandart);
            this.Controls.Add(this.picLogistiker);
            this.Name = "ViewInfo";
            this.Size = new System.Drawing.Size(1121, 470);
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            this.grpHinweisLieferschein.ResumeLayout(false);
            this.grpHinweisLieferschein.PerformLayout();
            this.grpHinweisPaket.ResumeLayout(false);
            this.grpHinweisPaket.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLogistiker)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picNN)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
        #endregion
    }
}
