/*
 * Turns text with spin markup into one random variant, and defines a small fixed-size dialog.
 * TextSpinner.Spin runs its passes in a fixed order on one string. doRemoval shuffles tagged
 * option lists, and doSortingText resolves numbered sort blocks so blocks with the same number
 * take the same option. doRandomText expands multiword matches into shuffled runs of values, and a
 * final scan replaces each balanced square-bracket group, innermost first, with one '|' option.
 * Caught exceptions and failed checks make Spin return an empty string, often after a message box.
 * Every random choice draws from one shared Random, so pass order fixes the order of draws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using dalmeTia.Common.Text.Properties;

/// <summary>
/// Non-resizable dialog shown centred on its parent; the OK button's Click handler, wired during
/// layout, closes it.
/// </summary>
internal class AboutForm : Form
{
    
    public AboutForm()
    {
        // All child controls, their text and the Click wiring are created here; the control fields
        // stay null until this runs.
        onAfterInitializeComponent();
    }

    private void OkButton_Click(object sender, EventArgs e)
    {
        Close();
    }

    /// <summary>
    ///  Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (component != null))
        {
            component.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    ///  Required method for Designer support - do not modify
    ///  the contents of this method with the code editor.
    /// </summary>
    private void onAfterInitializeComponent()
    {
        var resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutForm));
        this.label1 = new System.Windows.Forms.Label();
        this.okButton = new System.Windows.Forms.Button();
        this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
        this.label2 = new System.Windows.Forms.Label();
        this.label3 = new System.Windows.Forms.Label();
        this.SuspendLayout();
        // 
        // label1
        // 
        this.label1.AutoSize = true;
        this.label1.ForeColor = System.Drawing.Color.DarkRed;
        this.label1.Location = new System.Drawing.Point(12, 9);
        this.label1.Name = "label1";
        this.label1.Size = new System.Drawing.Size(266, 13);
        this.label1.TabIndex = 0;
        this.label1.Text = "Dit dialoogvenster kan niet in combinatie met ${subst} worden gebruikt.";
        // 
        // okButton
        // 
        this.okButton.Location = new System.Drawing.Point(262, 79);
        this.okButton.Name = "okButton";
        this.okButton.Size = new System.Drawing.Size(75, 23);
        this.okButton.TabIndex = 4;
        this.okButton.Text = "Sluiten";
        this.okButton.UseVisualStyleBackColor = true;
        this.okButton.Click += new System.EventHandler(this.OkButton_Click);
        // 
        // openFileDialog1
        // 
        this.openFileDialog1.FileName = "openFileDialog1";
        // 
        // label2
        // 
        this.label2.AutoSize = true;
        this.label2.Location = new System.Drawing.Point(12, 31);
        this.label2.Name = "label2";
        this.label2.Size = new System.Drawing.Size(325, 13);
        this.label2.TabIndex = 5;
        this.label2.Text = "Dit dialoogvenster kan niet gebruikt worden voor mappen en bestanden van schijven";
        // 
        // label3
        // 
        this.label3.AutoSize = true;
        this.label3.Location = new System.Drawing.Point(12, 53);
        this.label3.Name = "label3";
        this.label3.Size = new System.Drawing.Size(172, 13);
        this.label3.TabIndex = 6;
        this.label3.Text = "die alleen gelezen kunnen worden.";
        // 
        // RandomTextFeatureProperties
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(341, 109);
        this.Controls.Add(this.label3);
        this.Controls.Add(this.label2);
        this.Controls.Add(this.okButton);
        this.Controls.Add(this.label1);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "RandomTextFeatureProperties";
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "Bestandspad";
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    #endregion

    /// <summary>
    /// Holds non-visual components when set; Dispose releases it only then, and only when disposing
    /// is true.
    /// </summary>
    private System.ComponentModel.IContainer component;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Button okButton;
    private System.Windows.Forms.OpenFileDialog openFileDialog1;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Label label3;
}

/// <summary>
/// One instance can spin many texts; its random draws continue from call to call.
/// </summary>
internal class TextSpinner
{
    #region Methodes...

    /// <summary>
    /// Shared by every pass; adding or reordering a random call changes which variants later passes
    /// pick for the same seed.
    /// </summary>
    private Random rnd;

    public TextSpinner()
    {
        // Ticks is a long; taking it modulo Int32.MaxValue keeps the seed within
        // 0..Int32.MaxValue-1, so Convert.ToInt32 cannot overflow. Two spinners created within the
        // same tick get the same seed and make the same choices.
        rnd = new Random(Convert.ToInt32(DateTime.Now.Ticks % Int32.MaxValue));
    }

    public string Spin(string text)
    {
        if (text == "")
            return "";

        try
        {
            // Tagged lists are expanded first, so their output is in turn read by the sort,
            // multiword and bracket passes.
            text = doRemoval(text);
        }
        catch
        {
            MessageBox.Show(Resources.ErrorHasOccured, Resources.ErrorMessageTitle1, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return "";
        }

        try
        {
            text = doSortingText(text);
        }
        catch
        {
            MessageBox.Show(Resources.ErrorHasOccured, Resources.ErrorMessageTitle1, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return "";
        }

        // doSortingText returns an empty string after checkSort has already shown its message, so
        // Spin stops here without a second one.
        if (text == "")
            return "";

        text = doRandomText(text);
        // doRandomText returns an empty string when Check rejects a match. These checks also
        // matter because the scan below reads text[0] before it tests the length.
        if (text == "")
            return "";

        // rng_step is the scan position. depth and closed count the '[' and ']' seen since the
        // last balanced group, and tDif carries the length change of the last replacement into the
        // resume position.
        int rng_step = 0;
        int depth = 0;
        int closed = 0;
        int tDif = 0;
        string sort = "";

        // Pairs of the current top-level group, held in the order of their '[' until sorted below.
        List<BracePair> byList = new List<BracePair>();

        do
        {
            //find opening char
            if (text[rng_step].ToString() == "[")
            {
                depth++;
                BracePair b = new BracePair();
                b.StartIndex = rng_step;
                b.EndIndex = -1;
                byList.Add(b);
            }

            //find matching closing char
            if (text[rng_step].ToString() == "]")
            {
                closed++;

                // When the counts meet, this ']' closes the group that opened first, held at index
                // 0. Otherwise it closes the latest pair still marked -1, which is the innermost
                // open one.
                if (depth == closed)
                    byList[0].EndIndex = rng_step;
                else
                {
                    for (int i = (byList.Count - 1); i >= 0; i--)
                    {
                        if (byList[i].EndIndex == -1)
                        {
                            byList[i].EndIndex = rng_step;
                            break;
                        }
                    }
                }
            }

            //change all matching brackets
            if ((depth > 0) && (depth == closed))
            {
                try
                {
                    BracePair tClosure = new BracePair();
                    bool sorted;

                    //sort list
                    do
                    {
                        sorted = true;

                        // Bubble sort by EndIndex ascending puts inner groups before the groups
                        // enclosing them. Each group is therefore rewritten after its contents and
                        // holds no brackets but its own.
                        for (int i1 = 0; i1 < (byList.Count - 1); i1++)
                        {
                            if ((byList[i1].EndIndex > byList[i1 + 1].EndIndex))
                            {
                                tClosure = byList[i1];
                                byList[i1] = byList[i1 + 1];
                                byList[i1 + 1] = tClosure;
                                sorted = false;
                            }
                        }
                    } while (sorted == false);

                    for (int i2 = 0; i2 <= (byList.Count - 1); i2++)
                    {
                        string bracketGroup;

                        // Example: text "a[x|y]b" with the pair 1..5 cuts out "[x|y]" and inserts
                        // one option, say "x", at index 1, giving "axb".
                        bracketGroup = text.Substring(byList[i2].StartIndex, (byList[i2].EndIndex - byList[i2].StartIndex + 1));
                        text = text.Remove(byList[i2].StartIndex, (byList[i2].EndIndex - byList[i2].StartIndex + 1));

                        sort = doRandomSplit(bracketGroup);
                        text = text.Insert(byList[i2].StartIndex, sort);

                        // tDif is the old length minus one minus the new length; for "[x|y]"
                        // replaced by "x" it is 5-1-1 = 3.
                        tDif = byList[i2].EndIndex - (byList[i2].StartIndex) - sort.Length;

                        for (int i3 = (i2 + 1); i3 <= (byList.Count - 1); i3++)
                        {
                            // Positions after the rewritten group move left by tDif+1, the full
                            // length change. An enclosing pair keeps its start and has its end
                            // shifted, so its later Substring fits the shorter text.
                            if (byList[i3].StartIndex > byList[i2].EndIndex)
                                byList[i3].StartIndex = byList[i3].StartIndex - tDif - 1;
                            if (byList[i3].EndIndex > byList[i2].EndIndex)
                                byList[i3].EndIndex = byList[i3].EndIndex - tDif - 1;
                        }
                    }

                    depth = 0;
                    closed = 0;

                    // Resumes just before the first rewritten group, less tDif. In the example,
                    // 1-1-3 gives -3; the clamp below makes it 0, and the increment restarts the
                    // scan at index 1 of "axb".
                    rng_step = byList[0].StartIndex - 1;
                    byList.Clear();
                    rng_step -= tDif;
                }
                catch
                {
                    MessageBox.Show(Resources.ErrorHasOccured2, Resources.ErrorMessageTitle2, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return "";
                }
            }

            if (rng_step <= 0)
                rng_step = 0;

            rng_step++;
        } while (rng_step < text.Length);

        byList.Clear();
        return text;
    }

    private string doRandomSplit(string sStr)
    {
        // Drops the first and last characters, the brackets, and splits on '|' keeping empty
        // parts, so "[a||b]" gives "a", "" or "b", each with one chance in three. The group must
        // be at least two characters long.
        string text = sStr.Substring(1, (sStr.Length - 2));

        sStr = text;

        string[] tStr;

        tStr = sStr.Split(new string[] { "|" }, StringSplitOptions.None);

        int nRnd = rnd.Next(tStr.Count());

        return tStr[nRnd];
    }

    private string doRandomText(string text)
    {
        Regex regex = new Regex("", RegexOptions.None);
        MatchCollection matches = regex.Matches(text);

        // Each match is checked before use. The first rejected match makes the whole pass return
        // an empty string, discarding replacements already made.
        foreach (Match mMatch in matches)
        {
            //create random text
            if (Check(mMatch))
            {
                string tStr = "";

                string kind = mMatch.Groups["name"].Value.ToString();
                string values = mMatch.Groups["value"].Value.Replace(", space character", "");
                // Check has already compared min and max, so max is at least min here and the
                // rng_count range below is not empty.
                int nFrom = Convert.ToInt32(mMatch.Groups["min"].Value);
                int nTo = Convert.ToInt32(mMatch.Groups["max"].Value);
                string cSpaces = mMatch.Groups["numeral"].Value.ToString();
                string cMulti = mMatch.Groups["mulitOption"].Value.ToString();
                string cLast = mMatch.Groups["last"].Value.ToString();

                // With "odds or spaces" in the numeral group, a coin flip decides; on false the
                // whole matched text is removed and nothing is generated.
                if ((cSpaces == "odds or spaces") && (Coinflip() == false))
                    text = text.Replace(mMatch.Groups[0].Value.ToString(), "");
                else
                {
                    // Plain "multiword" becomes one of the three concrete kinds with equal chance,
                    // and the branches below use that kind.
                    switch (kind)
                    {
                        case "multiword":
                            switch (rnd.Next(3))
                            {
                                case 0: kind = "multiword: words"; break;
                                case 1: kind = "multiword: sentences"; break;
                                default: kind = "multiword paragraphs"; break;
                            }
                            break;
                    }

                    // The split drops empty entries and the order is then shuffled; the loops
                    // below take a prefix of the shuffled list.
                    string[] shuffledValues = doRandom(values.Split(new string[] { "--" }, StringSplitOptions.RemoveEmptyEntries));

                    // Gives a last index from min-1 to max-1, so the loops below take min to max
                    // items. Example: min 2, max 4 gives rng_count 1..3, i.e. 2 to 4 items. A
                    // shorter split list caps the count at its number of entries.
                    int rng_count = nFrom + rnd.Next(nTo - nFrom + 1) - 1;

                    if ((kind == "multiword: sentences") || (kind == "multiword: words"))
                    {
                        // The multi and last options are added around the output unless they hold
                        // the "Latin Lorem Ipsum" value.
                        if (cMulti != "Latin Lorem Ipsum")
                            tStr = tStr + ": " + cMulti + "";

                        if (kind == "multiword: sentences")
                            tStr = tStr + "multiword: sentences";
                        else
                            if (kind == "multiword: words")
                                tStr = tStr + "multiword: words";

                        for (int i = 0; i <= (rng_count) && i < shuffledValues.Length; i++)
                        {
                            tStr = tStr + " " + shuffledValues[i].ToString();
                        }

                        if (kind == "multiword: sentences")
                            tStr += ".";
                        else if (kind == "multiword: words")
                            tStr += ".";

                        if (cLast != "Latin Lorem Ipsum")
                            tStr = tStr + ": " + cLast + "";
                    }
                    else

                    //show output in paragraphs
                    if (kind == "multiword paragraphs")
                    {
                        tStr = "";

                        if (cMulti != "Latin Lorem Ipsum")
                            tStr = tStr + cMulti + ": ";

                        for (int i1 = 0; i1 <= rng_count && i1 < shuffledValues.Length; i1++)
                        {
                            tStr = tStr + shuffledValues[i1].ToString() + Environment.NewLine + Environment.NewLine;
                        }

                        // With values present, this trims the end of the last double line break;
                        // on Windows "a\r\n\r\n" becomes "a\r\n". With no values but a multi
                        // option, it removes the trailing ": ".
                        if (tStr.Length >= 2)
                            tStr = tStr.Substring(0, tStr.Length - 2);

                        if (cLast != "Latin Lorem Ipsum")
                            tStr = tStr + ": " + cLast + "";
                    }

                    // Replace swaps every occurrence of the same matched text, so identical tags
                    // elsewhere get this same output rather than their own.
                    text = text.Replace(mMatch.Groups[0].Value.ToString(), tStr);
                }
            }
            else
                return "";
        }
        return text;
    }

    /// <summary>
    /// Gives each entry a random key, orders by it, and returns a new array of the same length.
    /// OrderBy is stable, so entries with equal keys keep their input order.
    /// </summary>
    private string[] doRandom(string[] ioStr)
    {
        List<KeyValuePair<int, string>> ordered = new List<KeyValuePair<int, string>>();

        foreach (string word in ioStr)
        {
            ordered.Add(new KeyValuePair<int, string>(rnd.Next(), word));
        }

        string[] arr = new string[ioStr.Length];

        int i1 = 0;
        foreach (KeyValuePair<int, string> random in ordered.OrderBy(x => x.Key))
        {
            arr[i1] = random.Value;
            i1++;
        }

        return arr;
    }

    /// <summary>
    /// Accepts a match only if its name group is one of the four known kinds and min is not above
    /// max; equal min and max is allowed. Each rejection shows a message box first, and a
    /// non-numeric min or max makes Convert.ToInt32 throw.
    /// </summary>
    private bool Check(Match mMatch)
    {
        if (mMatch.Groups["name"].Value.ToString() != "multiword: words")
            if (mMatch.Groups["name"].Value.ToString() != "multiword: sentences")
                if (mMatch.Groups["name"].Value.ToString() != "multiword paragraphs")
                    if (mMatch.Groups["name"].Value.ToString() != "multiword")
                    {
                        MessageBox.Show(Resources.OptionNotRecognized, Resources.ValidationMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return false;
                    }

        if (Convert.ToInt32(mMatch.Groups["min"].Value) > Convert.ToInt32(mMatch.Groups["max"].Value))
        {
            MessageBox.Show(Resources.MinimalValueBigger, Resources.ValidationMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            return false;
        }
        return true;
    }

    /// <summary>
    /// True when Next(2) gives 1, so each outcome has a one-in-two chance.
    /// </summary>
    private bool Coinflip()
    {
        if (rnd.Next(2) >= 1)
            return true;
        return false;
    }

    /// <summary>
    /// Collects a block for each '{' that readSortCase accepts and orders the blocks by Id. It
    /// fills fixed choices from Result markers, draws shared random choices for the rest, and then
    /// substitutes each block's token. With no blocks the text is returned unchanged.
    /// </summary>
    private string doSortingText(string text)
    {
        int tstart = 0;
        List<SpinBlock> tSortList = new List<SpinBlock>();

        tstart = text.IndexOf("{", tstart);

        while (tstart >= 0)
        {
            //get individual sort object
            SpinBlock thisCase = readSortCase(text, tstart);

            if ((thisCase != null))
            {
                tSortList.Add(thisCase);
            }

            // Searching from tstart+1 tries every '{', including those inside a block already
            // read.
            tstart = text.IndexOf("{", (tstart + 1));
        }

        //create sort
        if (tSortList.Count > 0)
        {
            sortList(tSortList);

            text = this.getSortString(tSortList, text);
            // A failed check empties the result, which Spin treats as a stop.
            if (this.checkSort(tSortList))
                text = this.doSorting(text, tSortList);
            else
                text = "";
        }

        tSortList.Clear();

        return text;
    }

    /// <summary>
    /// For each "{sort(n)...Result:k}" marker, every block with Id n gets option k of its body. The
    /// marker followed by "} ----" is removed from the text, and blocks filled here are skipped by
    /// checkSort.
    /// </summary>
    private string getSortString(List<SpinBlock> tSort, string text)
    {
        // Create Regex
        MatchCollection sortMatch = Regex.Matches(text, @"{sort\((?<number>\d+)\).*?Result:(?<text>.*?)}");

        foreach (Match sortMatches in sortMatch)
        {
            //load and replace sorted text
            for (int i = 0; i <= (tSort.Count - 1); i++)
            {
                //replace number
                if (tSort[i].Id == Convert.ToInt32(sortMatches.Groups["number"].Value))
                {
                    // The text group must parse as an integer that indexes an existing option;
                    // otherwise the exception reaches Spin's catch around doSortingText.
                    tSort[i].Replacement = this.setSortString(tSort[i].Body, Convert.ToInt32(sortMatches.Groups["text"].Value));
                }
            }

            //remove ---- marks
            text = text.Replace(sortMatches.Groups[0].ToString() + "} ----", "");
        }

        return text;
    }

    /// <summary>
    /// Tokens are replaced in Id order. Replace changes every occurrence, so repeated identical
    /// tokens all get the replacement of the first one in the list.
    /// </summary>
    private string doSorting(string text, List<SpinBlock> tSort)
    {
        int t1 = 0;

        //substitute with sorted
        for (t1 = 0; t1 <= tSort.Count - 1; t1++)
        {
            //replace original with sorted text
            string newString = text.Replace(tSort[t1].Token, tSort[t1].Replacement);
            text = newString;
        }

        return text;
    }

    /// <summary>
    /// Strips the body's first and last characters and returns part chunk of the '|' split; body
    /// "{a|b]" with chunk 1 gives "b".
    /// </summary>
    private string setSortString(string text, int chunk)
    {
        string inner = text.Substring(1, (text.Length - 2));

        text = inner;

        string[] tStr;

        tStr = text.Split(new string[] { "|" }, StringSplitOptions.None);

        return tStr[chunk];
    }

    /// <summary>
    /// Each block still without a replacement gets a random index drawn from its own option count,
    /// and every later block with the same Id gets that same index. If such a block has a different
    /// option count, the sort message names the Id and the check fails.
    /// </summary>
    private bool checkSort(List<SpinBlock> tSort)
    {
        int nRnd = 0;

        //validate sort count
        for (int t3 = 0; t3 <= (tSort.Count - 1); t3++)
        {
            string text = tSort[t3].Replacement;

            if (text != null)
                continue;

            int tChunk = tSort[t3].ChosenIndex;
            int tCount = -1;

            // readSortCase sets ChosenIndex to -1 on each block it builds, so every unfilled block
            // reaches this branch.
            if (tChunk == tCount)
            {
                //set defined random out of allowed space
                nRnd = rnd.Next(tSort[t3].OptionCount);

                // Starting at t3 includes the block itself, and blocks filled here are then
                // skipped by the continue above. Example: two Id 1 blocks "x|y" and "p|q" drawing
                // 1 become "y" and "q".
                for (int i = t3; i <= (tSort.Count - 1); i++)
                {
                    if (tSort[i].Id == tSort[t3].Id)
                    {
                        if (tSort[i].OptionCount == tSort[t3].OptionCount)
                        {
                            tSort[i].Replacement = this.setSortString(tSort[i].Body, nRnd);
                        }
                        else
                        {
                            MessageBox.Show(String.Format(Resources.SortMessage, tSort[t3].Id), Resources.SortMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            return false;
                        }
                    }
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Bubble sort by Id ascending, repeating passes until one makes no swap. Equal Ids keep their
    /// order, and this order is the replacement order in doSorting.
    /// </summary>
    private void sortList(List<SpinBlock> tSort)
    {
        bool tSorted;
        do
        {
            tSorted = true;

            for (int i = 0; i <= (tSort.Count - 2); i++)
            {
                int tNumber = tSort[i].Id;
                int tNumber2 = tSort[i + 1].Id;

                //swap around if not in order
                if (tNumber > tNumber2)
                {
                    SpinBlock tSortA = tSort[i];

                    tSort[i] = tSort[i + 1];
                    tSort[i + 1] = tSortA;

                    tSorted = false;
                }
            }
        } while (tSorted == false);
    }

    /// <summary>
    /// Reads one block from the '{' at start through the first ']' after it. A '[' met first, a
    /// missing ']' or a missing number yields no block. Example: "{sort(2)a|b]" gives Id 2, Token
    /// the full text, Body "{a|b]" and OptionCount 2.
    /// </summary>
    private SpinBlock readSortCase(string text, int start)
    {
        string tMatch = "";
        string tFound = "";
        int tNumber = -1;

        for (int i = start + 1; i <= (text.Length - 1); i++)
        {
            if (text[i].ToString() == "]")
            {
                tMatch = text.Substring(start, (i - start + 1));
                tNumber = findSortNumber(tMatch);
                tFound = readSortText(tMatch);

                if (tMatch != "" && tNumber != -1)
                {
                    SpinBlock tSort = new SpinBlock();

                    tSort.Id = tNumber;
                    tSort.Token = tMatch;
                    tSort.Body = tFound;

                    // The count uses the body without its first and last characters, the same text
                    // setSortString splits, so indices drawn from OptionCount stay in range.
                    tFound = tFound.Substring(1, (tFound.Length - 2));

                    string[] tStr;

                    tStr = tFound.Split(new string[] { "|" }, StringSplitOptions.None);

                    tSort.OptionCount = tStr.Count();
                    tSort.ChosenIndex = -1;

                    return tSort;
                }

                return null;
            }

            if (text[i].ToString() == "[")
                return null;
        }

        return null;
    }

    private int findSortNumber(string text)
    {
        string tText = "";

        // The number starts at index 6, past the prefix "{sort("; text up to the first ")"
        // must be an integer, or Convert.ToInt32 throws and Spin shows the error dialog.
        for (int i = 5; i <= (text.Length - 1); i++)
        {
            char tchar = text[i];

            string tString = tchar.ToString();

            if (tString == ")")
            {
                tText = text.Substring(6, (i - 6));

                return Convert.ToInt32(tText);
            }
        }

        // -1 tells readSortCase there is no block here.
        return -1;
    }

    /// <summary>
    /// Removes characters 1 through the first ')' found from index 5, keeping the opening '{', so
    /// "{sort(2)a|b]" becomes "{a|b]". Without a ')' the text is returned unchanged.
    /// </summary>
    private string readSortText(string text)
    {
        for (int i = 5; i <= (text.Length - 1); i++)
        {
            char tchar = text[i];

            if (tchar.ToString() == ")")
            {
                text = text.Remove(1, i);
                break;
            }
        }

        return text;
    }

    /// <summary>
    /// Expands each tagged list into its items in random order, joined in one of two modes. It
    /// works left to right and continues after each inserted output, and a mode character matching
    /// neither mode makes it return an empty string.
    /// </summary>
    private string doRemoval(string text)
    {
        List<string> byList = new List<string>();
        string tString = "";
        string tString2 = "";
        int depth = 0;
        int bracket = 0;

        //locate locktag
        int start = text.IndexOf("");

        if (start <= -1)
            return text;

        tString2 = text[start + 7].ToString();

        if (tString2 == "")
            depth = 1;
        else if (tString2 == "")
            depth = 2;
        else
            return "";

        // i2 scans from just after the tag start, and i3 marks where the current item begins, nine
        // characters into the tag.
        int i2 = start + 1;
        int i3 = start + 9;

        while ((i2 < text.Length) && (start > -1))
        {
            // bracket tracks nesting since the scan began, so a '|' inside a nested group does not
            // split items.
            if (text[i2].ToString() == "]")
                bracket--;
            else if (text[i2].ToString() == "[")
                bracket++;

            if (bracket == 0)
            {
                // At top level, a following '|' ends the item at i2, and the next item starts just
                // after that '|'.
                if (text[i2 + 1].ToString() == "|")
                {
                    byList.Add(text.Substring(i3, (i2 - i3 + 1)));
                    i3 = (i2 + 2);
                }
            }

            // A ']' without a matching '[' since the scan began closes the tag, and the text
            // before it is the last item.
            if (bracket == -1)
            {
                byList.Add(text.Substring(i3, (i2 - i3)));

                switch (depth)
                {
                    case 1: //space
                        {
                            // Items are drawn at random without replacement until one remains,
                            // which is appended last without a separator. Empty items other than
                            // the last are skipped. Example: items "a" and "b", drawing "b" first,
                            // give "b: a".
                            while (byList.Count > 1)
                            {
                                int i5 = rnd.Next(byList.Count);

                                if (byList[i5] != "")
                                    tString = tString + byList[i5] + ": ";

                                byList.RemoveAt(i5);
                            }

                            if ((byList[0] != ""))
                                tString += byList[0].TrimStart();

                            break;
                        }
                    case 2: // sentence
                        {
                            // Mode 2 works the same way, but each drawn item is trimmed at the
                            // start and followed by two line breaks.
                            while (byList.Count > 1)
                            {
                                int i5 = rnd.Next(byList.Count);

                                if (byList[i5] != "")
                                    tString = tString + byList[i5].TrimStart() + Environment.NewLine + Environment.NewLine;

                                byList.RemoveAt(i5);
                            }

                            if (byList[0] != "")
                                tString += byList[0].TrimStart();

                            break;
                        }
                }

                //clear old bracket
                byList.Clear();

                // The tag, from start through its closing ']', is replaced by the joined output.
                text = text.Remove(start, (i2 + 1 - start));
                text = text.Insert(start, tString.TrimStart());

                // The next search starts after the inserted output, so that output is not read as
                // a tag again.
                i2 = start + tString.TrimStart().Length;

                //find new command
                start = text.IndexOf("", i2);

                if (start <= -1)
                    return text;

                tString2 = text[start + 7].ToString();

                if (tString2 == "")
                    depth = 1;
                else if (tString2 == "")
                    depth = 2;
                else
                    return "";

                i3 = start + 9;
                i2 = start + 1;
                bracket = 0;
                tString = "";

                continue;
            }

            i2++;
        }

        return text;
    }

    #endregion
}

/// <summary>
/// Data for one sort block. Id is its number, Token the exact text to replace, and Body the token
/// with the number prefix removed. OptionCount counts the '|' parts of Body less its first and last
/// characters, ChosenIndex is -1 when no fixed index is set, and Replacement stays null until
/// filled.
/// </summary>
class SpinBlock
{
    int csNumber;
    string csText;
    string csNew;
    int csChunk;
    int csCount;
    string csOldString;

    public SpinBlock(){}

        public int Id
    {
        get
        {
            return csNumber;
        }
        set
        {
            csNumber = value;
        }
    }
    public string Body
    {
        get
        {
            return csText;
        }
        set
        {
            csText = value;
        }
    }
    public string Replacement
    {
        get
        {
            return csNew;
        }
        set
        {
            csNew = value;
        }
    }
    public int ChosenIndex
    {
        get
        {
            return csChunk;
        }
        set
        {
            csChunk = value;
        }
    }
    public int OptionCount
    {
        get
        {
            return csCount;
        }
        set
        {
            csCount = value;
        }
    }
    public string Token
    {
        get
        {
            return csOldString;
        }

        set
        {
            csOldString = value;
        }
    }
}

/// <summary>
/// Positions of a '[' and its matching ']' in the spin scan. EndIndex is -1 while the group is
/// open, and both positions shift as earlier rewrites shorten the text.
/// </summary>
class BracePair
{
    int cOpen;
    int cClose;

        public BracePair(){}

    public int StartIndex
    {
        get
        {
            return cOpen;
        }
        set
        {
            cOpen = value;
        }
    }
    public int EndIndex
    {
        get
        {
            return cClose;
        }
        set
        {
            cClose = value;
        }
    }
}
