/*
 * Loads the program's icon and logo by name from the assembly's embedded resources, through one
 * ResourceManager that is built on first use and then kept.
 */
namespace CubeTapeManager3.Properties
{
    /// <summary>
    /// The program's icon and logo, from Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    // The base name must match the name the resources are embedded under in this
                    // assembly, or the lookups fail.
                    resourceMan = new global::System.Resources.ResourceManager("CubeTapeManager3.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Icon AppIcon
        {
            // GetObject returns null for a name it doesn't hold, and the cast then yields null.
            get { return ((global::System.Drawing.Icon)(ResourceManager.GetObject("AppIcon"))); }
        }

        internal static global::System.Drawing.Bitmap AppLogo
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("AppLogo"))); }
        }
    }
}
