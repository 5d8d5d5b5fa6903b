// Stand-in for DevExpress.XtraEditors (DevExpress WinForms editors): XtraForm, XtraUserControl, SimpleButton,
// TextEdit, PictureEdit, LabelControl, GroupControl, RadioGroup, ProgressBarControl and
// MarqueeProgressBarControl, each a plain WinForms control with the members the forms call. The editors'
// Properties objects (DevExpress.XtraEditors.Repository) hand their settings to the control they belong to.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class XtraForm : Form
    {
        public XtraForm() { Appearance = AppearanceBinding.Bind(this); }

        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();

        public AppearanceObject Appearance { get; private set; }
    }

    public class XtraUserControl : UserControl
    {
        public XtraUserControl() { Appearance = AppearanceBinding.Bind(this); }

        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();

        public AppearanceObject Appearance { get; private set; }
    }

    /// <summary>Hands an appearance's font and colours on to its control when their Use options are set.</summary>
    internal static class AppearanceBinding
    {
        internal static AppearanceObject Bind(Control control)
        {
            var appearance = new AppearanceObject();
            appearance.Changed += (s, e) =>
            {
                if (appearance.Options.UseFont && appearance.Font != null) control.Font = appearance.Font;
                if (appearance.Options.UseForeColor && !appearance.ForeColor.IsEmpty) control.ForeColor = appearance.ForeColor;
                if (appearance.Options.UseBackColor && !appearance.BackColor.IsEmpty) control.BackColor = appearance.BackColor;
            };
            return appearance;
        }
    }

    /// <summary>Global editor settings; kept as values only.</summary>
    public static class WindowsFormsSettings
    {
        public static DefaultBoolean AllowAutoScale { get; set; } = DefaultBoolean.Default;

        public static void EnableFormSkins() { DevExpress.Skins.SkinManager.EnableFormSkins(); }
    }

    public class SimpleButton : Button
    {
        public SimpleButton()
        {
            Appearance = AppearanceBinding.Bind(this);
            UseVisualStyleBackColor = true;
        }

        public new AppearanceObject Appearance { get; private set; }

        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
    }

    public class LabelControl : Label
    {
        public LabelControl() { AutoSize = true; }

        /// <summary>
        /// This Appearance never reaches the label in this stub, unlike DevExpress, where its font
        /// and colours style the label.
        /// </summary>
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }

    public class GroupControl : GroupBox, ISupportInitialize
    {
        /// <summary>
        /// The caption appearance is kept here but never applied, unlike DevExpress, which styles
        /// the group caption with it.
        /// </summary>
        public AppearanceObject AppearanceCaption { get; } = new AppearanceObject();

        public void BeginInit() { }

        public void EndInit() { }
    }

    /// <summary>A one-line text editor; EditValue is its text.</summary>
    public class TextEdit : TextBox
    {
        public TextEdit() { Properties = new RepositoryItemTextEdit(this); }

        public RepositoryItemTextEdit Properties { get; private set; }

        public object EditValue { get { return Text; } set { Text = value?.ToString() ?? string.Empty; } }
    }

    /// <summary>A picture box; EditValue is the shown image (an Image or the bytes of one).</summary>
    public class PictureEdit : PictureBox
    {
        private object editValue;

        public PictureEdit() { Properties = new RepositoryItemPictureEdit(this); }

        public RepositoryItemPictureEdit Properties { get; private set; }

        public object EditValue
        {
            get { return editValue; }
            set
            {
                editValue = value;
                var bytes = value as byte[];
                if (bytes != null)
                {
                    using (var stream = new System.IO.MemoryStream(bytes)) Image = new Bitmap(Image.FromStream(stream));
                }
                else
                {
                    Image = value as Image;
                }
            }
        }
    }

    /// <summary>A progress bar; EditValue is its position, kept within Minimum and Maximum.</summary>
    public class ProgressBarControl : ProgressBar
    {
        public ProgressBarControl() { Properties = new RepositoryItemProgressBar(this); }

        public RepositoryItemProgressBar Properties { get; private set; }

        public int Position { get { return Value; } set { Value = Math.Max(Minimum, Math.Min(Maximum, value)); } }

        public object EditValue { get { return Position; } set { Position = Convert.ToInt32(value ?? 0); } }

        public void Increment(int step) { Position = Position + step; }

        public void PerformStep() { Position = Position + Step; }
    }

    /// <summary>A progress bar that runs to and fro while Properties.Stopped is false.</summary>
    public class MarqueeProgressBarControl : ProgressBar
    {
        public MarqueeProgressBarControl()
        {
            Properties = new RepositoryItemMarqueeProgressBar(this);
            Style = ProgressBarStyle.Marquee;
            MarqueeAnimationSpeed = 100;
        }

        public RepositoryItemMarqueeProgressBar Properties { get; private set; }

        public object EditValue { get { return Value; } set { Value = Math.Max(Minimum, Math.Min(Maximum, Convert.ToInt32(value ?? 0))); } }
    }

    /// <summary>
    /// A group of radio buttons, one a Properties.Items entry. EditValue is the value of the checked item,
    /// SelectedIndex its position (-1 for none).
    /// </summary>
    public class RadioGroup : Panel
    {
        private int selectedIndex = -1;
        private object editValue;
        private bool updating;

        public RadioGroup()
        {
            Properties = new RepositoryItemRadioGroup(this);
        }

        public RepositoryItemRadioGroup Properties { get; private set; }

        public event EventHandler SelectedIndexChanged;

        public event EventHandler EditValueChanged;

        public int SelectedIndex
        {
            get { return selectedIndex; }
            set
            {
                int index = value >= 0 && value < Properties.Items.Count ? value : -1;
                editValue = index < 0 ? null : Properties.Items[index].Value;
                Select(index);
            }
        }

        public object EditValue
        {
            get { return editValue; }
            set
            {
                editValue = value;
                Select(Properties.Items.IndexOf(value));
            }
        }

        private void Select(int index)
        {
            bool changed = index != selectedIndex;
            selectedIndex = index;
            updating = true;
            for (int i = 0; i < Controls.Count; i++)
            {
                ((RadioButton)Controls[i]).Checked = i == index;
            }
            updating = false;
            if (changed)
            {
                SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
                EditValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>Rebuilds the buttons from Properties.Items, one row each.</summary>
        internal void RebuildItems()
        {
            SuspendLayout();
            Controls.Clear();
            int rowHeight = Properties.Items.Count == 0 ? 0 : Math.Max(20, (Height - 4) / Properties.Items.Count);
            for (int i = 0; i < Properties.Items.Count; i++)
            {
                int index = i;
                var button = new RadioButton
                {
                    Text = Properties.Items[i].Description,
                    AutoSize = true,
                    Location = new Point(4, 2 + i * rowHeight),
                    Checked = i == selectedIndex
                };
                button.CheckedChanged += (s, e) =>
                {
                    if (!updating && button.Checked)
                    {
                        SelectedIndex = index;
                    }
                };
                Controls.Add(button);
            }
            ResumeLayout();
            if (editValue != null)
            {
                EditValue = editValue;
            }
        }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles { Default, NoBorder, Simple, Flat, HotFlat, UltraFlat, Style3D, Office2003 }

    public enum PictureSizeMode { Clip, Stretch, Zoom, StretchHorizontal, StretchVertical, Squeeze }

    public class RadioGroupItem
    {
        public RadioGroupItem() { }

        public RadioGroupItem(object value, string description)
        {
            Value = value;
            Description = description;
        }

        public object Value { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Enabled is stored but ignored here: a disabled item's button can still be checked,
        /// unlike DevExpress.
        /// </summary>
        public bool Enabled { get; set; } = true;

        public override string ToString() { return Description; }
    }

    public class RadioGroupItemCollection : IEnumerable<RadioGroupItem>
    {
        private readonly List<RadioGroupItem> items = new List<RadioGroupItem>();
        private readonly Action changed;

        internal RadioGroupItemCollection(Action changed) { this.changed = changed; }

        public int Count => items.Count;

        public RadioGroupItem this[int index] => items[index];

        public void Add(RadioGroupItem item) { items.Add(item); changed(); }

        public void AddRange(RadioGroupItem[] range) { items.AddRange(range); changed(); }

        public void Clear() { items.Clear(); changed(); }

        public int IndexOf(object value)
        {
            for (int i = 0; i < items.Count; i++)
            {
                if (Equals(items[i].Value, value)) return i;
            }
            return -1;
        }

        public IEnumerator<RadioGroupItem> GetEnumerator() { return items.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return items.GetEnumerator(); }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>The settings of an editor; each one is handed on to the control it belongs to.</summary>
    public class RepositoryItem : ISupportInitialize
    {
        private BorderStyles borderStyle;

        public BorderStyles BorderStyle
        {
            get { return borderStyle; }
            set { borderStyle = value; OnBorderStyle(value); }
        }

        protected virtual void OnBorderStyle(BorderStyles value) { }

        /// <summary>
        /// Settings on Properties.Appearance are never handed to the editor in this stub, unlike
        /// DevExpress, where they set the editor's font and colours.
        /// </summary>
        public AppearanceObject Appearance { get; } = new AppearanceObject();

        public void BeginInit() { }

        public void EndInit() { }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        private readonly TextBox owner;

        public RepositoryItemTextEdit(TextBox owner) { this.owner = owner; }

        public char PasswordChar { get { return owner.PasswordChar; } set { owner.PasswordChar = value; } }

        public bool UseSystemPasswordChar { get { return owner.UseSystemPasswordChar; } set { owner.UseSystemPasswordChar = value; } }

        public bool ReadOnly { get { return owner.ReadOnly; } set { owner.ReadOnly = value; } }

        public int MaxLength { get { return owner.MaxLength; } set { owner.MaxLength = value; } }

        protected override void OnBorderStyle(BorderStyles value)
        {
            owner.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.Fixed3D;
        }
    }

    public class RepositoryItemPictureEdit : RepositoryItem
    {
        private readonly PictureBox owner;
        private PictureSizeMode sizeMode;

        public RepositoryItemPictureEdit(PictureBox owner) { this.owner = owner; }

        public PictureSizeMode SizeMode
        {
            get { return sizeMode; }
            set
            {
                sizeMode = value;
                // StretchHorizontal and StretchVertical both stretch on both axes here, unlike
                // DevExpress, which stretches along one axis only.
                owner.SizeMode = value == PictureSizeMode.Zoom || value == PictureSizeMode.Squeeze ? PictureBoxSizeMode.Zoom
                    : value == PictureSizeMode.Clip ? PictureBoxSizeMode.Normal : PictureBoxSizeMode.StretchImage;
            }
        }

        /// <summary>
        /// ShowMenu is stored but ignored in this stub, unlike DevExpress, where it turns the
        /// editor's context menu on or off.
        /// </summary>
        public bool ShowMenu { get; set; } = true;

        protected override void OnBorderStyle(BorderStyles value)
        {
            owner.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
        }
    }

    public class RepositoryItemProgressBar : RepositoryItem
    {
        private readonly ProgressBar owner;

        public RepositoryItemProgressBar(ProgressBar owner) { this.owner = owner; }

        public int Minimum { get { return owner.Minimum; } set { owner.Minimum = value; } }

        public int Maximum { get { return owner.Maximum; } set { owner.Maximum = value; } }

        public int Step { get { return owner.Step; } set { owner.Step = value; } }

        /// <summary>
        /// ShowTitle is stored but no text is ever drawn here, unlike DevExpress, which shows the
        /// bar's progress text.
        /// </summary>
        public bool ShowTitle { get; set; }
    }

    public class RepositoryItemMarqueeProgressBar : RepositoryItem
    {
        private readonly ProgressBar owner;
        private bool stopped;

        public RepositoryItemMarqueeProgressBar(ProgressBar owner) { this.owner = owner; }

        /// <summary>A stopped bar stands still and empty; a running one animates.</summary>
        public bool Stopped
        {
            get { return stopped; }
            set
            {
                stopped = value;
                owner.Style = value ? ProgressBarStyle.Continuous : ProgressBarStyle.Marquee;
                owner.MarqueeAnimationSpeed = value ? 0 : 100;
                if (value) owner.Value = owner.Minimum;
            }
        }

        public int MarqueeAnimationSpeed { get { return owner.MarqueeAnimationSpeed; } set { owner.MarqueeAnimationSpeed = value; } }
    }

    public class RepositoryItemRadioGroup : RepositoryItem
    {
        public RepositoryItemRadioGroup(RadioGroup owner)
        {
            Items = new RadioGroupItemCollection(owner.RebuildItems);
            this.owner = owner;
        }

        private readonly RadioGroup owner;

        public RadioGroupItemCollection Items { get; private set; }

        protected override void OnBorderStyle(BorderStyles value)
        {
            owner.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
        }
    }
}
