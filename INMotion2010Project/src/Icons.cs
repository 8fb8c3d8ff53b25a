using System.Drawing;

namespace INMotionIconsLibrary
{
    /// <summary>
    /// Bitmaps for the deck and motion dialogs, embedded in this assembly under their full
    /// resource names, for example "INMotionIconsLibrary.playF.bmp".
    /// </summary>
    public static class Icons
    {
        /// <summary>
        /// Loads the embedded bitmap with the given resource name. The bitmap is copied, so it does
        /// not depend on the resource stream staying open.
        /// </summary>
        public static Bitmap GetBMPByResourceName(string _resourceName)
        {
            using (System.IO.Stream stream = typeof(Icons).Assembly.GetManifestResourceStream(_resourceName))
            {
                using (Bitmap bitmap = new Bitmap(stream))
                {
                    return new Bitmap(bitmap);
                }
            }
        }
    }
}
