/*
 * A modal dialog that edits a BitmapSaveData in one of three ways: a named built-in bitmap
 * resource, a 64×64 copy of an image file, or a colour list with an angle. Every edit goes through
 * SetData, which changes the object held in BitmapSaveData and then redraws the 64-pixel preview
 * from it. ShowDialog(owner, data) must be used rather than the plain ShowDialog, because it loads
 * the object and the colour list before the form opens. The colour list box only shows copies of
 * the colors list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;
using System.Resources;
using System.Windows.Forms;

namespace BitmapBuilder
{
    /// <summary>
    /// Lets the user make the picture of a function or fixed value: a built-in image, a colour pie
    /// or a bitmap file. The result is in BitmapSaveData.
    /// </summary>
    public class BitmapCreator : Form
    {
        /// <summary>
        /// Holds the edits even when the dialog is cancelled, so callers must check the returned
        /// DialogResult before using it.
        /// </summary>
        public BitmapSaveData BitmapSaveData { get; private set; } = new BitmapSaveData();

        /// <summary>
        /// MultiSelect is off, so SelectedItems[0] is the only selected item.
        /// </summary>
        readonly ListView lvImages = new ListView { Dock = DockStyle.Fill, MultiSelect = false, HideSelection = false };
        readonly ListBox lbColors = new ListBox { Dock = DockStyle.Fill };
        /// <summary>
        /// The angle is limited to 0–359 and is passed with the colours on every colour change.
        /// </summary>
        readonly NumericUpDown nudAngle = new NumericUpDown { Minimum = 0, Maximum = 359, Dock = DockStyle.Bottom };
        readonly PictureBox pbPreview = new PictureBox { Size = new Size(64, 64), SizeMode = PictureBoxSizeMode.Zoom };
        /// <summary>
        /// The working list of pie colours. Indexes in lbColors match it, because lbColors is
        /// always bound to a copy in the same order.
        /// </summary>
        readonly List<Color> colors = new List<Color>();

        public BitmapCreator()
        {
            Text = "Create Image";
            ClientSize = new Size(460, 340);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            StartPosition = FormStartPosition.CenterParent;

            var images = new ImageList { ImageSize = new Size(32, 32), ColorDepth = ColorDepth.Depth32Bit };
            lvImages.LargeImageList = images;
            // Lists every resource entry whose value is a Bitmap, sorted by name. Entries of other
            // types are skipped.
            var set = Properties.Resources.ResourceManager.GetResourceSet(CultureInfo.InvariantCulture, true, true);
            foreach (var name in set.Cast<System.Collections.DictionaryEntry>().Where(e => e.Value is Bitmap).Select(e => (string)e.Key).OrderBy(n => n))
            {
                // The image key and the item's image key are both the resource name; that shared
                // name links each item to its picture.
                images.Images.Add(name, BitmapSaveData.GetResourceBitmap(name, 32));
                lvImages.Items.Add(name, name);
            }
            // SelectedIndexChanged also fires when the selection is cleared, so the count check
            // avoids reading an empty collection.
            lvImages.SelectedIndexChanged += (s, e) => { if (lvImages.SelectedItems.Count > 0) SetData(d => d.SetData(lvImages.SelectedItems[0].Text)); };

            var btnAdd = new Button { Text = "Add colour...", Dock = DockStyle.Bottom };
            btnAdd.Click += (s, e) =>
            {
                // Each chosen colour is appended to the end of the list.
                using (var cd = new ColorDialog())
                    if (cd.ShowDialog(this) == DialogResult.OK) { colors.Add(cd.Color); ColorsChanged(); }
            };
            var btnRemove = new Button { Text = "Remove colour", Dock = DockStyle.Bottom };
            // SelectedIndex is -1 when nothing is selected, and then nothing is removed.
            btnRemove.Click += (s, e) => { if (lbColors.SelectedIndex >= 0) { colors.RemoveAt(lbColors.SelectedIndex); ColorsChanged(); } };
            // Setting nudAngle.Value in ShowDialog raises this too (if the value differs), which
            // writes the just-loaded colours and angle back into the data.
            nudAngle.ValueChanged += (s, e) => ColorsChanged();
            var btnFile = new Button { Text = "Image file...", Dock = DockStyle.Bottom };
            btnFile.Click += (s, e) =>
            {
                // The file image is resized to a new 64×64 bitmap before the using block disposes
                // it, so the file is released afterwards.
                using (var ofd = new OpenFileDialog { Filter = "Images|*.png;*.bmp;*.jpg;*.jpeg;*.gif|All files|*.*" })
                    if (ofd.ShowDialog(this) == DialogResult.OK)
                        using (var img = Image.FromFile(ofd.FileName))
                            SetData(d => d.SetData(ResizeImage(img, 64, 64)));
            };

            var tabs = new TabControl { Location = new Point(8, 8), Size = new Size(360, 290) };
            var tpImage = new TabPage("Image");
            tpImage.Controls.Add(lvImages);
            tpImage.Controls.Add(btnFile);
            var tpColors = new TabPage("Colours");
            tpColors.Controls.Add(lbColors);
            tpColors.Controls.Add(btnRemove);
            tpColors.Controls.Add(btnAdd);
            tpColors.Controls.Add(nudAngle);
            tabs.TabPages.Add(tpImage);
            tabs.TabPages.Add(tpColors);
            pbPreview.Location = new Point(380, 30);

            // Both buttons close the dialog through their DialogResult. No handler runs on OK, so
            // BitmapSaveData already holds the final edits.
            var btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(290, 306) };
            var btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(375, 306) };
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            Controls.AddRange(new Control[] { tabs, pbPreview, btnOK, btnCancel });
        }

        /// <summary>
        /// Shows the dialog with a copy of data (null starts empty); BitmapSaveData holds the result.
        /// </summary>
        public DialogResult ShowDialog(IWin32Window owner, BitmapSaveData data)
        {
            // Edits go to the object returned by Clone, or to a new empty one when data is null.
            BitmapSaveData = data != null ? data.Clone() : new BitmapSaveData();
            colors.Clear();
            // The colour list is filled only for pie data. For any other kind it starts empty.
            if (BitmapSaveData.IsColorPie)
            {
                colors.AddRange(BitmapSaveData.ColorListArgb.Select(Color.FromArgb));
                nudAngle.Value = BitmapSaveData.Angle;
            }
            lbColors.DataSource = null;
            // A copy is bound, so later changes to colors show only after the next rebinding in
            // ColorsChanged.
            lbColors.DataSource = colors.ToList();
            UpdatePreview();
            return ShowDialog(owner);
        }

        void ColorsChanged()
        {
            lbColors.DataSource = colors.ToList();
            // Any colour or angle change turns the data into a colour pie, even when the last
            // colour was just removed and the list is empty.
            SetData(d => d.SetData(colors, (int)nudAngle.Value));
        }

        void SetData(Action<BitmapSaveData> set)
        {
            set(BitmapSaveData);
            // Every edit path comes through here, so the preview always matches the data.
            UpdatePreview();
        }

        void UpdatePreview()
        {
            pbPreview.Image = BitmapSaveData.GetBitmap(64);
        }

        /// <summary>
        /// Returns the image drawn at width x height with high quality.
        /// </summary>
        public static Bitmap ResizeImage(Image image, int width, int height)
        {
            // The image is stretched to exactly width × height without keeping its aspect ratio,
            // so a 128×64 image becomes 64×64 squashed. The source resolution is copied onto the
            // result.
            var result = new Bitmap(width, height);
            result.SetResolution(image.HorizontalResolution, image.VerticalResolution);
            using (var g = Graphics.FromImage(result))
            {
                g.CompositingQuality = CompositingQuality.HighQuality;
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.SmoothingMode = SmoothingMode.HighQuality;
                g.PixelOffsetMode = PixelOffsetMode.HighQuality;
                g.DrawImage(image, 0, 0, width, height);
            }
            return result;
        }
    }
}
