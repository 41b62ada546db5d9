namespace EnigmaHardwareConfig.Properties {
    // Strongly typed access to the editor's images (placeholders: Resources.resx points them at Resources/Blank.png).
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("EnigmaHardwareConfig.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static System.Drawing.Bitmap icons8_einstellungen_16 => (System.Drawing.Bitmap)ResourceManager.GetObject("icons8_einstellungen_16");
        
        internal static System.Drawing.Bitmap search_20 => (System.Drawing.Bitmap)ResourceManager.GetObject("search_20");
    }
}
