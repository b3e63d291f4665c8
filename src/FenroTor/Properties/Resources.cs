namespace FenroTor.Properties {
    using System.Drawing;
    using System.Resources;

    /// <summary>
    /// Typed access to the images embedded under FenroTor.Properties.Resources.
    /// </summary>
    internal class Resources {
        
        private static ResourceManager resourceMan;
        
        internal static ResourceManager ResourceManager {
            get {
                // Created on first use. The base name must match the embedded resource name, or
                // every lookup fails.
                if (resourceMan == null) {
                    resourceMan = new ResourceManager("FenroTor.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static Bitmap Setting {
            // GetObject returns null for a name that is not in the resources, so these getters can
            // return null.
            get { return (Bitmap)ResourceManager.GetObject("Setting"); }
        }
        
        internal static Bitmap Loading {
            get { return (Bitmap)ResourceManager.GetObject("Loading"); }
        }
        
        internal static Bitmap Loaded {
            get { return (Bitmap)ResourceManager.GetObject("Loaded"); }
        }
        
        internal static Bitmap TelraLioService {
            get { return (Bitmap)ResourceManager.GetObject("TelraLioService"); }
        }
        
        internal static Bitmap AgentIcon {
            get { return (Bitmap)ResourceManager.GetObject("AgentIcon"); }
        }
        
        internal static Bitmap SellerIcon {
            get { return (Bitmap)ResourceManager.GetObject("SellerIcon"); }
        }
    }
}
