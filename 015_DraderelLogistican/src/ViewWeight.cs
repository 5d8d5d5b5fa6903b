/*
 * The last wizard page, where the operator enters the parcel weight in grams and completes the
 * wizard. The static CalculateShouldWeightAndWarenwert sums the expected weight and goods value
 * into the shared LabelInfo and then hands the result on through FormLogistican.SetShouldWeight.
 * The instance SetShouldWeight copies LabelInfo.Weight into the text box, and ClearWeightSetCursor
 * empties it and shows the weighing prompt. CreateLabel, run by the button or by Enter, writes the
 * entered weight back into LabelInfo, marks the wizard completed and closes it.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraBars;
using Draderel.Common;
using Draderel.Logistican.Helper;
using Draderel.Logistican.Views;
using Draderel.Utils;

namespace Draderel.Logistican
{
	public class ViewWeight : BaseWizardPage
	{
		// required designer variable
        private System.ComponentModel.IContainer components;

        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private Label lblWeight;
        private DevExpress.XtraEditors.SimpleButton btnCreateLabel;
        private GroupBox grpLength;
        private TextBox txbWeight;
        private DevExpress.XtraEditors.SimpleButton btnTastatur1;
        private Label lblGramm;
        private Label lblBitteWiegen;

        public ViewWeight()
		{
			this.InitializeComponent();

            // Sets Image in addition to the BackgroundImage from the designer.
            this.btnTastatur1.Image = global::Draderel.Logistican.Properties.Resources.virtuelleTastatur;
        }

        /// <summary>
        /// Overwrites whatever the operator has typed with the integer weight in grams.
        /// </summary>
        public void SetShouldWeight()
        {
            this.txbWeight.Text = FormLogistican.LabelInfo.Weight.ToString();
        }

        /// <summary>
        /// Focus with the caret at position 0 puts the next input into the empty box. The red
        /// prompt shown here is hidden again by txbWeight_TextChanged as soon as the text has
        /// content.
        /// </summary>
        public void ClearWeightSetCursor()
        {
            this.txbWeight.Text = string.Empty;

            this.txbWeight.Select(0, 0);
            this.txbWeight.Focus();
            this.lblBitteWiegen.Visible = true;
        }
        
        public static void CalculateShouldWeightAndWarenwert()
        {
            var labelInfo = FormLogistican.LabelInfo;

            // Zusatzgewicht is multiplied by 1000 to give grams, and Convert.ToInt32 rounds to the
            // nearest integer; 0.25 gives 250.
            labelInfo.Weight = Convert.ToInt32(labelInfo.Zusatzgewicht * 1000d);

            labelInfo.Warenwert = 0m;
            foreach (var labelArticle in labelInfo.Articles)
            {
                // Lines with an amount of zero or less add neither weight nor value.
                if (labelArticle.AmountInParcel <= 0)
                {
                    continue;
                }
                
                // VersandGewicht is used when it is positive, otherwise ArtikelGewicht. The line
                // total is rounded up, so 0.1234 kg times 3 gives 370.2 and then 371 g.
                var gewicht = ((labelArticle.Artikel.VersandGewicht > 0) ? labelArticle.Artikel.VersandGewicht : labelArticle.Artikel.ArtikelGewicht);
                gewicht *= 1000f;
                labelInfo.Weight += Convert.ToInt32(Math.Ceiling(gewicht * labelArticle.AmountInParcel));
                labelInfo.Warenwert += ((ArtikelBase)labelArticle.Artikel).Preis * Convert.ToDecimal(labelArticle.AmountInParcel);
            }
            
            // Only chosen parcels add their Weight, which is added without unit conversion.
            foreach (Parcel labelParcel in labelInfo.Parcels)
            {
                if (labelParcel.Chosen)
                {
                    labelInfo.Weight += labelParcel.Weight;
                }
            }

            FormLogistican.SetShouldWeight();
        }

        private void btnTastatur1_Click(object sender, EventArgs e)
        {
            // After the dialog closes, the text box is replaced with frm.Value however the dialog
            // was closed.
            var frm = new FormTastatur("gr");
            frm.ShowDialog();
            txbWeight.Text = frm.Value;
        }

        private void btnCreateLabel_Click(object sender, EventArgs e)
        {
            this.CreateLabel();
        }

        private void CreateLabel()
        {
            var labelInfo = FormLogistican.LabelInfo;

            try
            {
                // Convert.ToInt32 throws for text that is empty, not an integer, for example
                // "1,5", or too large. The catch then shows a message, leaves Weight unchanged and
                // keeps the wizard open.
                labelInfo.Weight = Convert.ToInt32(txbWeight.Text);

                // WizardCompleted is set before Close, so code that runs on close already sees the
                // flag.
                labelInfo.WizardCompleted = true;
                WizardViewModel.Close(false);
            }
            catch
            {
                MessageBox.Show("Das Gewicht ist ungültig.");
            }
        }

        private void txbWeight_TextChanged(object sender, EventArgs e)
        {
            if (TextUtils.HasContent(this.txbWeight.Text))
            {
                this.lblBitteWiegen.Visible = false;
            }
        }

        private void txbWeight_KeyDown(object sender, KeyEventArgs e)
        {
            // Matches plain Enter only, because with a modifier held KeyData includes that
            // modifier.
            if (e.KeyData == Keys.Enter)
            {
                this.CreateLabel();
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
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
            this.lblWeight = new System.Windows.Forms.Label();
            this.btnCreateLabel = new DevExpress.XtraEditors.SimpleButton();
            this.grpLength = new System.Windows.Forms.GroupBox();
            this.txbWeight = new System.Windows.Forms.TextBox();
            this.btnTastatur1 = new DevExpress.XtraEditors.SimpleButton();
            this.lblGramm = new System.Windows.Forms.Label();
            this.lblBitteWiegen = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            this.grpLength.SuspendLayout();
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
            // lblWeight
            // 
            this.lblWeight.AutoSize = true;
            this.lblWeight.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblWeight.Location = new System.Drawing.Point(43, 21);
            this.lblWeight.Name = "lblWeight";
            this.lblWeight.Size = new System.Drawing.Size(166, 19);
            this.lblWeight.TabIndex = 0;
            this.lblWeight.Text = "Gewicht der Sendung:";
            // 
            // btnCreateLabel
            // 
            this.btnCreateLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 36F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCreateLabel.Appearance.Options.UseFont = true;
            this.btnCreateLabel.Location = new System.Drawing.Point(47, 229);
            this.btnCreateLabel.LookAndFeel.SkinName = "Office 2010 Silver";
            this.btnCreateLabel.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnCreateLabel.Name = "btnCreateLabel";
            this.btnCreateLabel.Size = new System.Drawing.Size(816, 130);
            this.btnCreateLabel.TabIndex = 1;
            this.btnCreateLabel.Text = "Versandlabel jetzt erzeugen";
            this.btnCreateLabel.Click += new System.EventHandler(this.btnCreateLabel_Click);
            // 
            // grpLength
            // 
            this.grpLength.Controls.Add(this.txbWeight);
            this.grpLength.Location = new System.Drawing.Point(47, 66);
            this.grpLength.Name = "grpLength";
            this.grpLength.Size = new System.Drawing.Size(217, 56);
            this.grpLength.TabIndex = 16;
            this.grpLength.TabStop = false;
            // 
            // txbWeight
            // 
            this.txbWeight.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.txbWeight.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txbWeight.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txbWeight.Location = new System.Drawing.Point(6, 18);
            this.txbWeight.Multiline = true;
            this.txbWeight.Name = "txbWeight";
            this.txbWeight.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txbWeight.Size = new System.Drawing.Size(205, 32);
            this.txbWeight.TabIndex = 1;
            this.txbWeight.Text = "1";
            this.txbWeight.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txbWeight.TextChanged += new System.EventHandler(this.txbWeight_TextChanged);
            this.txbWeight.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txbWeight_KeyDown);
            // 
            // btnTastatur1
            // 
            this.btnTastatur1.BackgroundImage = global::Draderel.Logistican.Properties.Resources.virtuelleTastatur;
            this.btnTastatur1.Location = new System.Drawing.Point(270, 72);
            this.btnTastatur1.LookAndFeel.SkinName = "Office 2010 Silver";
            this.btnTastatur1.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnTastatur1.Name = "btnTastatur1";
            this.btnTastatur1.Size = new System.Drawing.Size(50, 50);
            this.btnTastatur1.TabIndex = 15;
            this.btnTastatur1.Click += new System.EventHandler(this.btnTastatur1_Click);
            // 
            // lblGramm
            // 
            this.lblGramm.AutoSize = true;
            this.lblGramm.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblGramm.Location = new System.Drawing.Point(336, 88);
            this.lblGramm.Name = "lblGramm";
            this.lblGramm.Size = new System.Drawing.Size(62, 20);
            this.lblGramm.TabIndex = 14;
            this.lblGramm.Text = "Gramm";
            // 
            // lblBitteWiegen
            // 
            this.lblBitteWiegen.AutoSize = true;
            this.lblBitteWiegen.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBitteWiegen.ForeColor = System.Drawing.Color.Red;
            this.lblBitteWiegen.Location = new System.Drawing.Point(450, 88);
            this.lblBitteWiegen.Name = "lblBitteWiegen";
            this.lblBitteWiegen.Size = new System.Drawing.Size(413, 23);
            this.lblBitteWiegen.TabIndex = 17;
            this.lblBitteWiegen.Text = "Bitte wiegen Sie jetzt das gepackte Paket!";
            this.lblBitteWiegen.Visible = false;
            // 
            // ViewWeight
            // 
            this.Appearance.BackColor = System.Drawing.SystemColors.Window;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblBitteWiegen);
            this.Controls.Add(this.grpLength);
            this.Controls.Add(this.btnTastatur1);
            this.Controls.Add(this.lblGramm);
            this.Controls.Add(this.btnCreateLabel);
            this.Controls.Add(this.lblWeight);
            this.Name = "ViewWeight";
            this.Size = new System.Drawing.Size(1121, 470);
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            this.grpLength.ResumeLayout(false);
            this.grpLength.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
