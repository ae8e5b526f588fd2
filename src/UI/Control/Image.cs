using System;
using Avalonia.Media.Imaging;
using JalsaVel.Resources;

namespace JalsaVel.UI.Control
{
    /// <summary>
    /// An image shipped with the program, chosen by its type.
    /// </summary>
    public class Image : Avalonia.Controls.Image
    {
        private ResourceManager.ImageType imageType;

        /// <summary>
        /// Uses the stock Image styles; without this, theme styles would not apply to the subclass.
        /// </summary>
        protected override Type StyleKeyOverride => typeof(Avalonia.Controls.Image);

        public ResourceManager.ImageType ImageType
        {
            get => imageType;
            set
            {
                imageType = value;
                // Bitmap decodes the whole stream in its constructor, so the stream can be closed
                // right after.
                using (var stream = ResourceManager.GetImageStream(value))
                {
                    Source = new Bitmap(stream);
                }
            }
        }
    }
}
