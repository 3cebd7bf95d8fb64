namespace GarreNix.Properties
{
    /// <summary>
    /// Acesso tipado aos recursos do GarreNix (Properties/Resources.resx).
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("GarreNix.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap connect1
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("connect1"); }
        }

        internal static global::System.Drawing.Bitmap connect3
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("connect3"); }
        }
    }
}
