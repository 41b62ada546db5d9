using System.Drawing;
using System.Resources;

namespace obleZo.Properties
{
    /// <summary>
    /// The lock mark drawn on locked desk buttons, from Resources.resx.
    /// </summary>
    internal static class Resources
    {
        static readonly ResourceManager resourceManager = new ResourceManager("obleZo.Properties.Resources", typeof(Resources).Assembly);

        internal static Bitmap DeskButtonLocked => (Bitmap)resourceManager.GetObject(nameof(DeskButtonLocked));
    }
}
