/*
 * Gives typed access to three bitmaps, loaded by property name through one shared ResourceManager.
 * Each access loads the image again.
 */
using System.Drawing;
using System.Resources;

namespace lorleTix.Properties
{
    /// <summary>
    /// The clock plates, from Resources.resx.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// The base name must match the embedded resource, or GetObject throws
        /// MissingManifestResourceException.
        /// </summary>
        static readonly ResourceManager resourceManager = new ResourceManager("lorleTix.Properties.Resources", typeof(Resources).Assembly);

        internal static Bitmap Uhr_Schwarz => (Bitmap)resourceManager.GetObject(nameof(Uhr_Schwarz));
        internal static Bitmap Uhr_Weiss => (Bitmap)resourceManager.GetObject(nameof(Uhr_Weiss));
        internal static Bitmap Uhr_DodgerBlue => (Bitmap)resourceManager.GetObject(nameof(Uhr_DodgerBlue));
    }
}
