/*
 * Three bitmaps are read by property name from the assembly's embedded resources through one
 * shared ResourceManager, fetched and cast again on each access, giving null for a key that is not
 * found.
 */
using System.Drawing;
using System.Resources;

namespace eucMidiMappingSettings.Properties
{
    /// <summary>
    /// The button images of the mapping settings, from Resources.resx.
    /// </summary>
    internal static class Resources
    {
        static readonly ResourceManager resourceManager = new ResourceManager("eucMidiMappingSettings.Properties.Resources", typeof(Resources).Assembly);

        internal static Bitmap rubber24 => (Bitmap)resourceManager.GetObject(nameof(rubber24));
        internal static Bitmap save_24 => (Bitmap)resourceManager.GetObject(nameof(save_24));
        internal static Bitmap if_Open_1493293_24 => (Bitmap)resourceManager.GetObject(nameof(if_Open_1493293_24));
    }
}
