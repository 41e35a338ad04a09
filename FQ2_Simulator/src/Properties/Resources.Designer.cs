namespace FQ2_Simulator.Properties {
    /// <summary>
    ///   A strongly-typed resource class for the simulator's images (blank placeholders).
    /// </summary>
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal Resources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("FQ2_Simulator.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static System.Drawing.Bitmap _57_save_file {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("_57_save_file"); }
        }
        
        internal static System.Drawing.Bitmap _68_read_file {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("_68_read_file"); }
        }
        
        internal static System.Drawing.Bitmap _139_through_sw {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("_139_through_sw"); }
        }
        
        internal static System.Drawing.Bitmap _140_freeze_sw_d {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("_140_freeze_sw_d"); }
        }
        
        internal static System.Drawing.Bitmap _141_prev {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("_141_prev"); }
        }
        
        internal static System.Drawing.Bitmap _142_next {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("_142_next"); }
        }
        
        internal static System.Drawing.Bitmap _143_folder {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("_143_folder"); }
        }
        
        internal static System.Drawing.Bitmap fq2_splash_sim_a {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("fq2_splash_sim_a"); }
        }
    }
}
