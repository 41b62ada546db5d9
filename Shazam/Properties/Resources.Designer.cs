namespace Shazam.Properties {
    // Strongly typed access to the part's images (placeholders: Resources.resx points them at Resources/Blank.png).
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Shazam.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static System.Drawing.Bitmap save_24 => (System.Drawing.Bitmap)ResourceManager.GetObject("save_24");
        
        internal static System.Drawing.Bitmap search_24 => (System.Drawing.Bitmap)ResourceManager.GetObject("search_24");
        
        internal static System.Drawing.Bitmap star_24 => (System.Drawing.Bitmap)ResourceManager.GetObject("star_24");
        
        internal static System.Drawing.Bitmap star_24_grau => (System.Drawing.Bitmap)ResourceManager.GetObject("star_24_grau");
    }
}
