/*
 * Serves the application's images from the assembly's embedded resources through one shared
 * ResourceManager. Each property looks up its name and casts the result on every read, so a name
 * that is absent from the set gives null.
 */
using System.Drawing;
using System.Resources;

namespace AisIssoClientBase.Properties
{
    /// <summary>
    /// Изображения приложения (Resources.resx)
    /// </summary>
    internal static class Resources
    {
        private static readonly ResourceManager resourceManager = new ResourceManager("AisIssoClientBase.Properties.Resources", typeof(Resources).Assembly);

        internal static Bitmap icon256_3 => (Bitmap)resourceManager.GetObject("icon256_3");
        internal static Bitmap cancel_32x32 => (Bitmap)resourceManager.GetObject("cancel_32x32");
        internal static Bitmap Error_big => (Bitmap)resourceManager.GetObject("Error_big");
    }
}
