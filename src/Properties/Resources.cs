/*
 * Loads tile-sheet images from the assembly's embedded resources. Each property passes its own
 * name to Sheet, which builds the manifest name and decodes a new Bitmap from that stream. Nothing
 * is cached, so every read decodes the image again and hands the caller a new bitmap to dispose.
 */
using System.Drawing;

namespace Shisen.Properties
{
    /// <summary>
    /// The tile sheets, embedded from Resources\Tiles and handed out as bitmaps for CreateBrush.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// For example, "JADE256" resolves to the manifest name Shisen.Resources.Tiles.JADE256.png,
        /// so the name must match the embedded file's base name.
        /// </summary>
        private static Bitmap Sheet(string name)
        {
            // GetManifestResourceStream returns null for a name that is not embedded, and the
            // Bitmap constructor then throws instead of giving an empty image. The stream is
            // deliberately left open, because GDI+ keeps reading a stream-backed bitmap for as
            // long as the bitmap exists.
            return new Bitmap(typeof(Resources).Assembly.GetManifestResourceStream("Shisen.Resources.Tiles." + name + ".png"));
        }

        internal static Bitmap B18_256W { get { return Sheet("B18_256W"); } }
        internal static Bitmap B20_256W { get { return Sheet("B20_256W"); } }
        internal static Bitmap CLAS3256 { get { return Sheet("CLAS3256"); } }
        internal static Bitmap JADE256 { get { return Sheet("JADE256"); } }
        internal static Bitmap MEDIE256 { get { return Sheet("MEDIE256"); } }
        internal static Bitmap ORG1256 { get { return Sheet("ORG1256"); } }
        internal static Bitmap EASYS256 { get { return Sheet("EASYS256"); } }
        internal static Bitmap STAIN256 { get { return Sheet("STAIN256"); } }
        internal static Bitmap CLAS1256 { get { return Sheet("CLAS1256"); } }
        internal static Bitmap PLAS256 { get { return Sheet("PLAS256"); } }
        internal static Bitmap IVORY256 { get { return Sheet("IVORY256"); } }
        internal static Bitmap BONE256 { get { return Sheet("BONE256"); } }
        internal static Bitmap BAMBO256 { get { return Sheet("BAMBO256"); } }
        internal static Bitmap WALTE256 { get { return Sheet("WALTE256"); } }
        internal static Bitmap CELUL256 { get { return Sheet("CELUL256"); } }
        /// <summary>
        /// The lower-case spelling goes straight into the resource name, unlike the other sheets.
        /// </summary>
        internal static Bitmap clear256 { get { return Sheet("clear256"); } }
        internal static Bitmap ROADS256 { get { return Sheet("ROADS256"); } }
        internal static Bitmap SPARTATS { get { return Sheet("SPARTATS"); } }
        internal static Bitmap WINGDING { get { return Sheet("WINGDING"); } }
        internal static Bitmap SUBGENIU { get { return Sheet("SUBGENIU"); } }
    }
}
