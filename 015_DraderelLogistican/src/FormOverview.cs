/*
 * Lists the shipping labels of the shops returned by UShop.GetActiveLogistican in a borderless
 * grid, with each row colored by the label's state and given an action button. The constructor
 * builds the controls, checks for administrator rights and then calls LoadList. LoadList flattens
 * shops and labels into ShopLabel pairs and adds a row for each pair that has a usable delivery
 * note number, storing the pair in the row's Tag. A click on the button column reads that Tag and
 * either reprints the stored PDF or requeues an aborted or failed label before reloading the list.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;
using Draderel.Common.Utils;
using Draderel.Utils;
using Draderel.Wawi.JTL.Table;
using Draderel.Wawi.JTL.Views;

namespace Draderel.Logistican
{
    public partial class FormOverview : Form
    {
        /// <summary>
        /// Win32 class style bit added in CreateParams so the borderless window draws a drop
        /// shadow.
        /// </summary>
        private const Int32 CS_DROPSHADOW = 0x20000;

        /// <summary>
        /// Connection used for the shop and label queries and for deleting label records; the Wawi
        /// insert uses a separate connection built from shop settings.
        /// </summary>
        readonly DatabaseConnector unicorn = new DatabaseConnector(new UnicornLogin());
        /// <summary>
        /// Rebuilt on every LoadList call; grid rows point to these same objects through their Tag.
        /// </summary>
        readonly List<ShopLabel> shopLabelList = new List<ShopLabel>();

        /// <summary>
        /// Cleared when the user lacks administrator rights, just before the form is closed.
        /// </summary>
        public Boolean allowed = true;

        public FormOverview()
        {
            try
            {
                // If this throws, the warning and the message box are each wrapped separately, so
                // a failure in one does not stop the other.
                InitializeComponent();
            }
            catch (Exception e)
            {
                ExceptionUtils.DoCatched(() =>
                {
                    Log.Warning(e);
                },
                false);

                ExceptionUtils.DoCatched(() =>
                {
                    MessageBoxUnicorn.Show("Es gab ein Problem beim Öffnen des Fenster. \r\nBitte starten Sie die Versandlabererzeugung neu und probieren Sie es erneut.");
                },
                false);

                // Close does not end the constructor: the administrator check and LoadList still
                // run after this.
                Close();
            }

            if (!AdminUtils.IsAdministrator())
            {
                MessageBoxUnicorn.Show("Um die Übersicht zu sehen starten Sie\r\ndie Anwendung bitte als Administrator,\r\nbzw. mit Administrationsrechten.");

                this.allowed = false;

                this.Close();
            }
            
            LoadList();
        }

        private void LoadList()
        {
            // Both the list and the rows are cleared first, so repeated calls from the update
            // button or after a requeue do not duplicate entries.
            this.shopLabelList.Clear();
            this.dgvLabels.Rows.Clear();

            foreach (UShop shop in UShop.GetActiveLogistican(this.unicorn))
            {
                foreach (ULabel label in ULabel.GetAll(this.unicorn, shop))
                {
                    this.shopLabelList.Add(new ShopLabel
                    {
                        Shop = shop,
                        Label = label
                    });
                }
            }

            foreach (ShopLabel shopLabel in this.shopLabelList)
            {
                // Pairs failing this filter stay in shopLabelList but get no row; for example "
                // Unknown " is lowercased and trimmed to "unknown" and skipped.
                if (shopLabel.Label != null &&
                    shopLabel.Label.LieferscheinNr.HasContent() &&
                    !shopLabel.Label.LieferscheinNr.ToLower().Trim().Equals("unknown") &&
                    !shopLabel.Label.LieferscheinNr.ToLower().Trim().Equals("unbekannt"))
                {
                    DataGridViewRow row = new DataGridViewRow();
                    // Lets the click handler recover the shop and label from the clicked row
                    // index.
                    row.Tag = shopLabel;

                    DataGridViewTextBoxCell LieferscheinNr = new DataGridViewTextBoxCell
                    {
                        Value = shopLabel.Label.LieferscheinNr
                    };
                    row.Cells.Add(LieferscheinNr);

                    DataGridViewTextBoxCell Datum = new DataGridViewTextBoxCell
                    {
                        Value = shopLabel.Label.Datetime.ToString()
                    };
                    row.Cells.Add(Datum);

                    DataGridViewTextBoxCell PC = new DataGridViewTextBoxCell
                    {
                        Value = shopLabel.Label.ComputerName ?? "unbekannt"
                    };
                    row.Cells.Add(PC);

                    // Priority is message, then Print, InProcess, Abort; a label with only Error
                    // set and no message shows an empty hint.
                    DataGridViewTextBoxCell Hinweis = new DataGridViewTextBoxCell
                    {
                        Value = shopLabel.Label.Message.HasContent() ? shopLabel.Label.Message :
                                shopLabel.Label.Print ? "Versandlabel erfolgreich erzeugt" :
                                shopLabel.Label.InProcess ? "In Arbeit" :
                                shopLabel.Label.Abort ? "Abgebrochen durch den Benutzer" :
                                String.Empty
                    };

                    row.Cells.Add(Hinweis);

                    // The checks below overwrite each other in order, so Abort or Error wins over
                    // InProcess, which wins over Print; with none set the button has no text.
                    DataGridViewButtonCell dynamicButton = new DataGridViewButtonCell();

                    if (shopLabel.Label.Print)
                    {
                        dynamicButton.Value = "Label erneut drucken";
                    }

                    if (shopLabel.Label.InProcess)
                    {
                        dynamicButton.Value = "Keine Aktion möglich";
                    }

                    if (shopLabel.Label.Abort || shopLabel.Label.Error)
                    {
                        dynamicButton.Value = "Label neu erzeugen";
                    }

                    row.Cells.Add(dynamicButton);

                    // Same override order as the button text: Error's color beats Abort, which
                    // beats InProcess and Print.
                    if (shopLabel.Label.Print)
                    {
                        row.DefaultCellStyle.BackColor = Color.LightGreen;
                    }

                    if (shopLabel.Label.InProcess)
                    {
                        row.DefaultCellStyle.BackColor = Color.LightYellow;
                    }

                    if (shopLabel.Label.Abort)
                    {
                        row.DefaultCellStyle.BackColor = Color.LightSalmon;
                    }

                    if (shopLabel.Label.Error)
                    {
                        row.DefaultCellStyle.BackColor = Color.LightCoral;
                    }

                    this.dgvLabels.Rows.Add(row);
                }
            }
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams param = base.CreateParams;
                param.ClassStyle |= CS_DROPSHADOW;

                return param;
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Column 4 is dynamicButton, the fifth column added; a negative RowIndex is the header
        /// row, which is skipped.
        /// </summary>
        private void dgvLabels_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // dynamicButton Column
            if (e.ColumnIndex == 4 && e.RowIndex >= 0)
            {
                ShopLabel shopLabel = this.dgvLabels.Rows[e.RowIndex].Tag as ShopLabel;
                // Tag is null after a requeue click until the reload, so further clicks on that
                // row do nothing.
                if (shopLabel != null)
                {
                    // The Print and Abort/Error branches are independent; a label with both flags
                    // runs both.
                    if (shopLabel.Label.Print)
                    {
                        String pdfPath = String.Empty;
                        try
                        {
                            Byte[] label = ULabel.GetPrint(this.unicorn, shopLabel.Shop, shopLabel.Label.WawiId);
                            if (label != null)
                            {
                                // Only runs when stored PDF bytes exist; the temp file's directory
                                // is created if missing.
                                pdfPath = UnicornEnvironment.GenerateUnicornTempFile("pdf");
                                String temp = Path.GetDirectoryName(pdfPath);

                                if (temp != null)
                                {
                                    if (!Directory.Exists(temp))
                                    {
                                        Directory.CreateDirectory(temp);
                                    }

                                    File.WriteAllBytes(pdfPath, label);

                                    if (File.Exists(pdfPath))
                                    {
                                        String printer = String.Empty;
                                        // The page size picks a registry printer key; if the
                                        // lookup throws, or the size is none of A4, A5 or A6,
                                        // printer stays empty and the no-printer overload is used.
                                        PageSize pageSize = PdfSize.Get(pdfPath);

                                        try
                                        {
                                            if (pageSize == PageSize.A4)
                                            {
                                                printer = RegistryAccess.Get(false)["LabelPrinterA4"];
                                            }

                                            if (pageSize == PageSize.A5)
                                            {
                                                printer = RegistryAccess.Get(false)["LabelPrinterA5"];
                                            }

                                            if (pageSize == PageSize.A6)
                                            {
                                                printer = RegistryAccess.Get(false)["LabelPrinterA6"];
                                            }
                                        }
                                        catch
                                        { }

                                        if (printer.HasContent())
                                        {
                                            PdfUtils.Print(pdfPath, printer);
                                        }
                                        else
                                        {
                                            PdfUtils.Print(pdfPath);
                                        }

                                        // Schließe das aktuell geöffnete PDF-Dokumentstück.
                                        System.Threading.Thread.Sleep(500);

                                        // Every process with this name on the machine is killed,
                                        // not only one started by this print.
                                        Process[] proc = Process.GetProcessesByName("prnthlpr");
                                        foreach (Process p in proc)
                                        {
                                            p.Kill();
                                        }

                                        // Lösche die temporäre Datei.
                                        try { File.Delete(pdfPath); } catch { }
                                    }
                                }
                            }
                        }
                        catch (Exception exc)
                        {
                            Log.Warning(exc);
                        }
                    }

                    if (shopLabel.Label.Abort || shopLabel.Label.Error)
                    {
                        // Cleared first so the row cannot trigger a second requeue before the
                        // reload, even if a later step fails.
                        this.dgvLabels.Rows[e.RowIndex].Tag = null;

                        try
                        {
                            // The export file's folder is created if needed and given full access
                            // for everyone before the line is appended.
                            String folder = Path.GetDirectoryName(TAdressExportVorlage.WawiExportPfad);
                            if (folder != null)
                            {
                                if (!Directory.Exists(folder))
                                {
                                    Directory.CreateDirectory(folder);
                                }

                                DirectoryUtils.GrandFullAccessToEveryone(folder);

                                // Appends one line per requeue, e.g. delivery note "LS-1001" gives
                                // "DRADEREL_MANUELL-LS-1001;".
                                using (StreamWriter sw = new StreamWriter(TAdressExportVorlage.WawiExportPfad, true))
                                {
                                    sw.WriteLine("DRADEREL_MANUELL-" + shopLabel.Label.LieferscheinNr + ";");
                                }

                                // Runs only after the line was appended; if anything above throws,
                                // the delete and the Wawi insert are skipped and the exception is
                                // logged.
                                ULabel.DeleteAbortOrError(this.unicorn, shopLabel.Label.Id);

                                var settings = Common.Settings.ShopSettings.Load(this.unicorn, shopLabel.Shop);

                                // A local JTL instance is rewritten to the host part of the
                                // Unicorn login instance, e.g. login "SRV01\SQL" gives "SRV01", so
                                // "localhost\JTL" becomes "SRV01\JTL".
                                if (settings.JtlAccess.Instance.ToLower().Contains("localhost") ||
                                    settings.JtlAccess.Instance.ToLower().Contains("127.0.0.1"))
                                {
                                    String server = new UnicornLogin().Instance;
                                    if (server.Contains("\\"))
                                    {
                                        server = server.Substring(0, server.IndexOf("\\"));
                                    }

                                    settings.JtlAccess.Instance = settings.JtlAccess.Instance.Replace("localhost", server);
                                    settings.JtlAccess.Instance = settings.JtlAccess.Instance.Replace("127.0.0.1", server);
                                }

                                // The notice appears before the insert, which runs on the
                                // connection built from the adjusted JtlAccess.
                                if (settings.LogisticanConsiderWorkstation)
                                {
                                    MessageBoxUnicorn.Show("Hinweis: Das Dialogfeld erscheint nur an dem PC,\r\nan dem der Packvorgang ursprünglich ausgeführt / exportiert wurde!");
                                }

                                DatabaseConnector.DoWith((wawi) =>
                                {
                                    VVersand.Insert(wawi, shopLabel.Label.WawiId);
                                },
                                settings.JtlAccess);
                            }
                        }
                        catch (Exception exc)
                        {
                            Log.Warning(exc);
                        }

                        // BeginInvoke defers the rebuild until this click handler has returned,
                        // rather than clearing the grid inside its own event.
                        this.BeginInvoke(new Action(LoadList));
                    }
                }
            }
        }

        private void btnUpdate_Click(object sender, EventArgs e)
        {
            LoadList();
        }
    }

    /// <summary>
    /// Keeps the shop with its label, because reprinting, settings loading and requeueing all need
    /// the shop as well as the label.
    /// </summary>
    public class ShopLabel
    {
        public UShop Shop { get; set; }
        public ULabel Label { get; set; }
    }
}
