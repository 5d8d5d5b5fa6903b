/*
 * Shows a wizard page where the amount of each article going into the parcel is set. On
 * construction every article in FormLogistican.LabelInfo.Articles with a positive
 * MaxPossibleAmount becomes a grid row holding a name, a minus button, an "amount / max" text and
 * a plus button. Each row's Tag is the article object itself, so the button clicks change
 * AmountInParcel directly on the shared label info. The next button recalculates through
 * ViewWeight and then calls FormLogistican.SkipPage.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraLayout;
using System.Windows.Forms;

namespace Draderel.Logistican
{
    public class ViewArticle : Views.BaseWizardPage
    {
        private IContainer components;
        private EmptySpaceItem emptySpaceItem3;
        private SimpleButton btnNext;
        private Label lblChoseArticles;
        private DataGridView dgvArticles;
        private GroupBox grpArticles;
        private DataGridViewTextBoxColumn artikelname;
        private DataGridViewButtonColumn minusBtn;
        private DataGridViewTextBoxColumn AmountAnzeige;
        private DataGridViewButtonColumn btnPlus;

        public ViewArticle()
        {
            InitializeComponent();
            // The grid must exist before rows are added, and passing true presets each listed
            // article's amount to its maximum.
            FillDgv(true);
        }

        private void FillDgv(bool initial=false)
        {
            foreach (var item in FormLogistican.LabelInfo.Articles)
            {
                // Articles with a maximum of zero or less get no row, and their AmountInParcel is
                // left untouched.
                if (item.MaxPossibleAmount > 0)
                {
                    if (initial)
                    {
                        item.AmountInParcel = item.MaxPossibleAmount;
                    }
                    
                    var row = new DataGridViewRow();
                    row.Height = 40;
                    // The click handler casts this Tag back to LabelArticle to find the article
                    // for a clicked row.
                    row.Tag = item;
                    var cellName = new DataGridViewTextBoxCell();
                    // With a manufacturer name X and article name Y the cell reads "(X) Y".
                    if (item.Artikel.Hersteller != null && Draderel.Utils.TextUtils.HasContent(item.Artikel.Hersteller.Name, false))
                    {
                        cellName.Value = string.Format("({0}) {1}", item.Artikel.Hersteller.Name, item.Artikel.Name);
                    }
                    else
                    {
                        cellName.Value = item.Artikel.Name;
                    }
                    
                    row.Cells.Add(cellName);
                    // Cells are added in column order: name 0, minus 1, amount 2, plus 3. The
                    // click handler depends on these indexes.
                    row.Cells[0].ReadOnly = true;

                    var cellMinus = new DataGridViewButtonCell();
                    cellMinus.Value = "-";
                    row.Cells.Add(cellMinus);

                    var cellAmount = new DataGridViewTextBoxCell();
                    cellAmount.Value = string.Format("{0} / {1}",item.AmountInParcel, item.MaxPossibleAmount);
                    cellAmount.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    row.Cells.Add(cellAmount);
                    row.Cells[2].ReadOnly = true;

                    var cellPlus = new DataGridViewButtonCell();
                    cellPlus.Value = "+";
                    row.Cells.Add(cellPlus);

                    dgvArticles.Rows.Add(row);
                }
                
            }
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            // This runs before the page is left, so the calculation sees the amounts chosen here.
            ViewWeight.CalculateShouldWeightAndWarenwert();
            FormLogistican.SkipPage();
        }

        private void dgvArticles_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header clicks report a RowIndex of -1 and are ignored.
            if (((DataGridView)sender).Columns[e.ColumnIndex] is DataGridViewButtonColumn && e.RowIndex >= 0)
            {
                var article = (LabelArticle)dgvArticles.Rows[e.RowIndex].Tag;

                // Amounts stay within 0 to the maximum. At "0 / 5" minus does nothing, and at "5 /
                // 5" plus does nothing.
                if (e.ColumnIndex == 1 && article.AmountInParcel >= 1)
                {
                    article.AmountInParcel -= 1;
                    dgvArticles.Rows[e.RowIndex].Cells[2].Value = string.Format("{0} / {1}",article.AmountInParcel, article.MaxPossibleAmount);
                }

                if (e.ColumnIndex == 3 && article.AmountInParcel < article.MaxPossibleAmount)
                {
                    article.AmountInParcel += 1;
                    dgvArticles.Rows[e.RowIndex].Cells[2].Value = string.Format("{0} / {1}",article.AmountInParcel, article.MaxPossibleAmount);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.emptySpaceItem3 = new EmptySpaceItem();
            this.btnNext = new SimpleButton();
            this.lblChoseArticles = new Label();
            this.dgvArticles = new DataGridView();
            this.artikelname = new DataGridViewTextBoxColumn();
            this.minusBtn = new DataGridViewButtonColumn();
            this.AmountAnzeige = new DataGridViewTextBoxColumn();
            this.btnPlus = new DataGridViewButtonColumn();
            this.grpArticles = new GroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvArticles)).BeginInit();
            this.grpArticles.SuspendLayout();
            base.SuspendLayout();
            this.emptySpaceItem3.AllowHotTrack = false;
            this.emptySpaceItem3.CustomizationFormText = "emptySpaceItem2";
            this.emptySpaceItem3.Location = new Point(206, 0);
            this.emptySpaceItem3.Name = "emptySpaceItem2";
            this.emptySpaceItem3.Size = new Size(882, 406);
            this.emptySpaceItem3.Text = "emptySpaceItem2";
            this.emptySpaceItem3.TextSize = new Size(0, 0);
            this.btnNext.Appearance.Font = new Font("Tahoma", 24f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.btnNext.Appearance.Options.UseFont = true;
            this.btnNext.Location = new Point(674, 293);
            this.btnNext.LookAndFeel.SkinName = "Office 2010 Silver";
            this.btnNext.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new Size(188, 86);
            this.btnNext.TabIndex = 7;
            this.btnNext.Text = "Weiter";
            this.btnNext.Click += new EventHandler(this.btnNext_Click);
            this.lblChoseArticles.AutoSize = true;
            this.lblChoseArticles.Font = new Font("Tahoma", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblChoseArticles.Location = new Point(43, 21);
            this.lblChoseArticles.Name = "lblChoseArticles";
            this.lblChoseArticles.Size = new Size(116, 19);
            this.lblChoseArticles.TabIndex = 8;
            this.lblChoseArticles.Text = "Artikel wählen:";
            this.dgvArticles.AllowUserToAddRows = false;
            this.dgvArticles.AllowUserToDeleteRows = false;
            this.dgvArticles.AllowUserToResizeColumns = false;
            this.dgvArticles.AllowUserToResizeRows = false;
            this.dgvArticles.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            this.dgvArticles.BackgroundColor = SystemColors.Window;
            this.dgvArticles.BorderStyle = BorderStyle.None;
            this.dgvArticles.CellBorderStyle = DataGridViewCellBorderStyle.SingleHorizontal;
            this.dgvArticles.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvArticles.ColumnHeadersVisible = false;
            this.dgvArticles.Columns.AddRange(new DataGridViewColumn[]
            {
                this.artikelname,
                this.minusBtn,
                this.AmountAnzeige,
                this.btnPlus
            });
            this.dgvArticles.Location = new Point(6, 12);
            this.dgvArticles.Name = "dgvArticles";
            this.dgvArticles.ReadOnly = true;
            this.dgvArticles.RowHeadersVisible = false;
            this.dgvArticles.ScrollBars = ScrollBars.Vertical;
            this.dgvArticles.ShowCellErrors = false;
            this.dgvArticles.ShowCellToolTips = false;
            this.dgvArticles.ShowEditingIcon = false;
            this.dgvArticles.ShowRowErrors = false;
            this.dgvArticles.Size = new Size(803, 216);
            this.dgvArticles.TabIndex = 9;
            this.dgvArticles.CellContentClick += new DataGridViewCellEventHandler(this.dgvArticles_CellContentClick);
            this.artikelname.Frozen = true;
            this.artikelname.HeaderText = "Column0";
            this.artikelname.Name = "artikelname";
            this.artikelname.ReadOnly = true;
            this.artikelname.Width = 620;
            this.minusBtn.Frozen = true;
            this.minusBtn.HeaderText = "Column1";
            this.minusBtn.Name = "minusBtn";
            this.minusBtn.ReadOnly = true;
            this.minusBtn.Width = 40;
            this.AmountAnzeige.Frozen = true;
            this.AmountAnzeige.HeaderText = "Column2";
            this.AmountAnzeige.Name = "AmountAnzeige";
            this.AmountAnzeige.ReadOnly = true;
            this.btnPlus.Frozen = true;
            this.btnPlus.HeaderText = "Column3";
            this.btnPlus.Name = "btnPlus";
            this.btnPlus.ReadOnly = true;
            this.btnPlus.Width = 40;
            this.grpArticles.Controls.Add(this.dgvArticles);
            this.grpArticles.Location = new Point(47, 43);
            this.grpArticles.Name = "grpArticles";
            this.grpArticles.Size = new Size(815, 234);
            this.grpArticles.TabIndex = 10;
            this.grpArticles.TabStop = false;
            base.Appearance.BackColor = SystemColors.Window;
            base.Appearance.Options.UseBackColor = true;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.grpArticles);
            base.Controls.Add(this.lblChoseArticles);
            base.Controls.Add(this.btnNext);
            base.Name = "ViewArticle";
            base.Size = new Size(1121, 470);
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvArticles)).EndInit();
            this.grpArticles.ResumeLayout(false);
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
