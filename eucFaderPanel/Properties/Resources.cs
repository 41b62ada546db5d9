using System.Drawing;
using System.Resources;

namespace eucFaderPanel.Properties
{
    /// <summary>
    /// The fader panel's settings button image, from Resources.resx.
    /// </summary>
    internal static class Resources
    {
        static readonly ResourceManager resourceManager = new ResourceManager("eucFaderPanel.Properties.Resources", typeof(Resources).Assembly);

        internal static Bitmap icons8_einstellungen_24 => (Bitmap)resourceManager.GetObject(nameof(icons8_einstellungen_24));
    }
}
