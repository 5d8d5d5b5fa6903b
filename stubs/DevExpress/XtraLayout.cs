// Stand-in for DevExpress.XtraLayout (DevExpress WinForms layout control): LayoutControl and its items
// (LayoutControlGroup, LayoutControlItem, SimpleLabelItem, EmptySpaceItem) and DevExpress.XtraLayout.Utils.Padding.
// The items keep their settings as values; a LayoutControl places an item's control at the item's bounds.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraLayout.Utils
{
    public struct Padding
    {
        public Padding(int all) : this(all, all, all, all) { }

        public Padding(int left, int right, int top, int bottom)
        {
            Left = left;
            Right = right;
            Top = top;
            Bottom = bottom;
        }

        public int Left { get; set; }
        public int Right { get; set; }
        public int Top { get; set; }
        public int Bottom { get; set; }
    }
}

namespace DevExpress.XtraLayout
{
    using Padding = DevExpress.XtraLayout.Utils.Padding;

    public enum TextAlignModeItem { UseParentOptions, AutoSize, CustomSize }

    public abstract class BaseLayoutItem : Component, ISupportInitialize
    {
        public string Name { get; set; }
        public string Text { get; set; }
        public string CustomizationFormText { get; set; }
        public Point Location { get; set; }
        public Size Size { get; set; }
        public Size TextSize { get; set; }
        public bool TextVisible { get; set; } = true;
        public bool AllowHotTrack { get; set; }
        public Padding Padding { get; set; }
        public Padding Spacing { get; set; }
        public AppearanceObject AppearanceItemCaption { get; } = new AppearanceObject();
        public Locations TextLocation { get; set; }
        public int TextToControlDistance { get; set; }
        public TextAlignModeItem TextAlignMode { get; set; }
        public LayoutControlGroup Parent { get; internal set; }

        public void BeginInit() { }

        public void EndInit() { }
    }

    public class LayoutControlItem : BaseLayoutItem
    {
        public LayoutControlItem() { }

        public LayoutControlItem(LayoutControl layoutControl, Control control)
        {
            Control = control;
            layoutControl?.Root.Items.Add(this);
        }

        public Control Control { get; set; }
        public ContentAlignment ControlAlignment { get; set; }
        public bool TrimClientAreaToControl { get; set; } = true;
        public Size MaxSize { get; set; }
        public Size MinSize { get; set; }
        public SizeConstraintsType SizeConstraintsType { get; set; }
    }

    public enum SizeConstraintsType { Default, SupportHorzAlignment, Custom }

    public class SimpleLabelItem : BaseLayoutItem
    {
    }

    public class EmptySpaceItem : BaseLayoutItem
    {
    }

    public class LayoutControlGroup : BaseLayoutItem
    {
        public LayoutControlGroup() { Items = new LayoutItemCollection(this); }

        public LayoutItemCollection Items { get; private set; }
        public bool GroupBordersVisible { get; set; } = true;
        public DefaultBoolean EnableIndentsWithoutBorders { get; set; }
    }

    public class LayoutItemCollection : List<BaseLayoutItem>
    {
        private readonly LayoutControlGroup owner;

        internal LayoutItemCollection(LayoutControlGroup owner) { this.owner = owner; }

        public new void Add(BaseLayoutItem item) { item.Parent = owner; base.Add(item); }

        public void AddRange(BaseLayoutItem[] items) { foreach (var item in items) Add(item); }
    }

    /// <summary>A panel whose Root items place their controls at the items' bounds on layout.</summary>
    public class LayoutControl : Panel, ISupportInitialize
    {
        public LayoutControl() { Root = new LayoutControlGroup { Name = "Root" }; }

        public LayoutControlGroup Root { get; set; }

        public void BeginInit() { }

        /// <summary>
        /// Items are placed only once, here, so resizing the control moves nothing, unlike
        /// DevExpress, which lays items out again on resize.
        /// </summary>
        public void EndInit() { PlaceItems(Root); }

        private void PlaceItems(LayoutControlGroup group)
        {
            foreach (var item in group.Items)
            {
                var controlItem = item as LayoutControlItem;
                // Item captions are never drawn in this stub, unlike DevExpress, which shows an
                // item's Text beside its control.
                if (controlItem?.Control != null && controlItem.Size != Size.Empty)
                {
                    if (controlItem.Control.Parent != this) Controls.Add(controlItem.Control);
                    controlItem.Control.Bounds = new Rectangle(controlItem.Location, controlItem.Size);
                }
                var inner = item as LayoutControlGroup;
                if (inner != null) PlaceItems(inner);
            }
        }
    }
}
