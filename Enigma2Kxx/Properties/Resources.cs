/*
 * Typed access to the main window's images. Each property looks up the resource whose name equals
 * its own through nameof, so renaming a property without renaming the resx entry makes it return
 * null.
 */
using System.Drawing;
using System.Resources;

namespace Enigma2Kxx.Properties
{
    /// <summary>
    /// The main window's images, from Resources.resx.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// The base name must match the name of the embedded resource; a wrong name fails at the
        /// first lookup, not here.
        /// </summary>
        static readonly ResourceManager resourceManager = new ResourceManager("Enigma2Kxx.Properties.Resources", typeof(Resources).Assembly);

        internal static Bitmap icons8_vertikale_einstellungen_mixer_48 => (Bitmap)resourceManager.GetObject(nameof(icons8_vertikale_einstellungen_mixer_48));
        internal static Bitmap shazam_logo_48x48 => (Bitmap)resourceManager.GetObject(nameof(shazam_logo_48x48));
        internal static Bitmap ShazamError_48 => (Bitmap)resourceManager.GetObject(nameof(ShazamError_48));
    }
}
