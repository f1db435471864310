namespace Sydabex.Report.Chart.Base
{
    /// <summary>
    /// Image format.
    /// </summary>
    public enum ImageFormat
    {
        /// <summary>
        /// Bitmap.
        /// </summary>
        Bmp = 0,

        /// <summary>
        /// Jpeg.
        /// </summary>
        Jpeg = 1,

        /// <summary>
        /// Portable Network Graphics.
        /// </summary>
        Png = 2,

        /// <summary>
        /// Graphics Interchange Format.
        /// </summary>
        Gif = 3
    }
}
