/*
 * Four bitmaps are looked up by property name in the assembly's embedded resources through one
 * shared ResourceManager, and each access fetches the object again and casts it to Bitmap.
 */
using System.Drawing;
using System.Resources;

namespace eucFaderPanelSettings.Properties
{
    /// <summary>
    /// The fader list's button images, from Resources.resx.
    /// </summary>
    internal static class Resources
    {
        static readonly ResourceManager resourceManager = new ResourceManager("eucFaderPanelSettings.Properties.Resources", typeof(Resources).Assembly);

        /// <summary>
        /// nameof keeps the lookup key equal to the property name, so a renamed property needs a
        /// renamed resource entry; a key that is not found comes back as null.
        /// </summary>
        internal static Bitmap _1394177432_Down => (Bitmap)resourceManager.GetObject(nameof(_1394177432_Down));
        internal static Bitmap _1394177338_Up => (Bitmap)resourceManager.GetObject(nameof(_1394177338_Up));
        internal static Bitmap _24_Sign_Error_icon => (Bitmap)resourceManager.GetObject(nameof(_24_Sign_Error_icon));
        internal static Bitmap _24_Actions_tag_new_icon => (Bitmap)resourceManager.GetObject(nameof(_24_Actions_tag_new_icon));
    }
}
