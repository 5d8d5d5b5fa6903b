// Stand-in for DevExpress.Utils, DevExpress.Images, DevExpress.Skins and DevExpress.LookAndFeel (DevExpress
// WinForms): the option enums, the image collection, appearances, the gallery image cache and the skin
// switches, built on System.Drawing and WinForms. Skins are not drawn; the plain WinForms look is kept.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { True, False, Default }

    public enum Locations { Default, Top, Left, Right, Bottom }

    /// <summary>Font and colours of a control part; Changed tells the owner to apply them.</summary>
    public class AppearanceObject
    {
        private Font font;
        private Color foreColor = Color.Empty;
        private Color backColor = Color.Empty;

        public AppearanceObject() { Options = new AppearanceOptions(this); }

        public event EventHandler Changed;

        public AppearanceOptions Options { get; private set; }

        public Font Font { get { return font; } set { font = value; Options.UseFont = value != null; OnChanged(); } }

        public Color ForeColor { get { return foreColor; } set { foreColor = value; Options.UseForeColor = !value.IsEmpty; OnChanged(); } }

        public Color BackColor { get { return backColor; } set { backColor = value; Options.UseBackColor = !value.IsEmpty; OnChanged(); } }

        internal void OnChanged() { Changed?.Invoke(this, EventArgs.Empty); }
    }

    public class AppearanceOptions
    {
        private readonly AppearanceObject owner;
        private bool useFont, useForeColor, useBackColor;

        internal AppearanceOptions(AppearanceObject owner) { this.owner = owner; }

        public bool UseFont { get { return useFont; } set { useFont = value; owner.OnChanged(); } }
        public bool UseForeColor { get { return useForeColor; } set { useForeColor = value; owner.OnChanged(); } }
        public bool UseBackColor { get { return useBackColor; } set { useBackColor = value; owner.OnChanged(); } }
    }

    /// <summary>The serialized image list of a designer; the stand-in carries no images in it.</summary>
    [Serializable]
    public class ImageCollectionStreamer
    {
    }

    /// <summary>A list of images addressed by index or key name.</summary>
    public class ImageCollection : Component, ISupportInitialize
    {
        public ImageCollection() { Images = new Images(); }

        public ImageCollection(IContainer container) : this() { container?.Add(this); }

        public Size ImageSize { get; set; } = new Size(16, 16);

        public ImageCollectionStreamer ImageStream { get; set; }

        public Images Images { get; private set; }

        /// <summary>Puts a gallery image at the given position (or at the end when past it).</summary>
        public void InsertGalleryImage(string name, string path, Image image, int index)
        {
            Images.Insert(index, image ?? new Bitmap(ImageSize.Width, ImageSize.Height), name);
        }

        public void AddImage(Image image) { Images.Add(image); }

        public void BeginInit() { }

        public void EndInit() { }
    }

    public class Images
    {
        private readonly List<Image> images = new List<Image>();
        private readonly List<string> keys = new List<string>();

        public int Count => images.Count;

        public Image this[int index] => images[index];

        public Image this[string key] { get { int i = keys.IndexOf(key); return i < 0 ? null : images[i]; } }

        public void Add(Image image) { Insert(images.Count, image, string.Empty); }

        public void Insert(int index, Image image, string key)
        {
            index = Math.Max(0, Math.Min(index, images.Count));
            images.Insert(index, image);
            keys.Insert(index, key ?? string.Empty);
        }

        public void SetKeyName(int index, string key) { keys[index] = key; }
    }
}

namespace DevExpress.Images
{
    /// <summary>
    /// The DevExpress image gallery. Its pictures are not shipped here: every path gives a blank, transparent
    /// 32x32 placeholder (16x16 for names ending in _16x16.png).
    /// </summary>
    public class ImageResourceCache
    {
        public static ImageResourceCache Default { get; } = new ImageResourceCache();

        public Image GetImage(string path)
        {
            int size = path != null && path.EndsWith("_16x16.png", StringComparison.OrdinalIgnoreCase) ? 16 : 32;
            return new Bitmap(size, size);
        }
    }
}

namespace DevExpress.Skins
{
    public static class SkinManager
    {
        public static bool FormSkinsEnabled { get; private set; }

        public static void EnableFormSkins() { FormSkinsEnabled = true; }
    }
}

namespace DevExpress.LookAndFeel
{
    /// <summary>The look-and-feel settings; the skin name is kept, the plain WinForms look is drawn.</summary>
    public class UserLookAndFeel
    {
        public static UserLookAndFeel Default { get; } = new UserLookAndFeel();

        public string SkinName { get; set; } = "DevExpress Style";

        public bool UseDefaultLookAndFeel { get; set; } = true;

        public void SetSkinStyle(string skinName)
        {
            SkinName = skinName;
            UseDefaultLookAndFeel = false;
        }
    }
}
