/*
 * An image control that shows a picture fetched through FileCache by URL. Setting ImageUrl records
 * the URL and starts a background load, which decodes the cached bytes into a Bitmap. On success,
 * Source is set on the main thread unless the control is greyscale. When nothing usable comes
 * back, the cache entry for that URL is removed. IsLoading is set during the fetch and decode.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Avalonia.Controls;
using Avalonia.Media.Imaging;
using JalsaVel.Multithreading;

namespace JalsaVel.UI.Control.CachedImage
{
    public class Image : Avalonia.Controls.Image
    {
        private bool isGreyScale;
        private bool isLoading;
        private string url;

        public bool IsGreyScale
        {
            get => isGreyScale;
            set
            {
            }
        }

        public bool IsLoading
        {
            get => isLoading;
            private set => isLoading = value;
        }

        public string? ImageUrl
        {
            get => url;
            set
            {
                url = value;
                // Every set starts a new load, even when the URL is unchanged.
                new Task(() => load(value)).Start();
            }
        }

        public async void load(string? url)
        {
            // A null or empty URL returns at once and leaves the current Source shown.
            if (string.IsNullOrEmpty(url))
            {
                return;
            }

            Bitmap? bmp = await LoadImageAsync(url);
            if (bmp == null)
            {
                // A null bitmap covers both a cache miss and a failed decode; either way the URL's
                // cache entry is removed.
                FileCache.RemoveDamagedFile(url);
            }
            else
            {
                if (!isGreyScale)
                {
                    // Source belongs to the UI, so it is assigned on the main thread, and only while
                    // this URL is still the current one, so a slower older load can't overwrite it.
                    MainThreadTask.Run(() =>
                    {
                        if (url == this.url)
                        {
                            base.Source = bmp;
                        }
                    });
                }
            }
        }

        private async Task<Bitmap?> LoadImageAsync(string url)
        {
            // IsLoading is reset on each exit path, including when the Bitmap constructor throws.
            IsLoading = true;
            try
            {
                MemoryStream? data = await FileCache.HitAsync(url);
                if (data == null)
                {
                    IsLoading = false;
                    return null;
                }
                Bitmap bitmap = new Bitmap(data);
                IsLoading = false;

                return bitmap;
            }
            catch (Exception)
            {
                IsLoading = false;
                return null;
            }
        }
    }
}
