/*
 * Turns image files or bytes into encoded images, scaled thumbnails, and barcode or QR code
 * pictures using SkiaSharp and ZXing. Images are decoded into a bitmap, resized by Resize when a
 * thumbnail is wanted, and re-encoded with SkiaSharp's default encoder. Barcodes are drawn by a
 * ZXing writer into a bitmap, which is either encoded to bytes or read out pixel by pixel into a
 * grid of colour values. Blank input gives null for the image methods and the grid method, but an
 * empty array for the two encoded barcode methods.
 */
using EvneZo.Interfaces;
using EvneZo.Extensions;
using System;
using System.Linq;
using SkiaSharp;
using ZXing;
using ZXing.Common;
using ZXing.QrCode;
using ZXing.QrCode.Internal;
using ZXing.SkiaSharp;

namespace EvneZo.Services
{
    public sealed class ImageService : IImageService
    {
        /// <summary>
        /// Decodes the file and encodes it again at its own size, so the result is in SkiaSharp's
        /// default encoding rather than the file's own bytes.
        /// </summary>
        public byte[] GetImage(string fileName)
        {
            if (string.IsNullOrWhiteSpace(fileName))
            {
                return null;
            }

            byte[] result;
            using (var original = SKBitmap.Decode(fileName))
            using (var img = SKImage.FromBitmap(original))
            using (var data = img.Encode())
            {
                result = data.ToArray();
            }

            return result;
        }

        /// <summary>
        /// Scales the image so its longer side becomes max while keeping its proportions; images
        /// smaller than max are enlarged as well.
        /// </summary>
        public byte[] GetThumbnail(string fileName, int max)
        {
            if (string.IsNullOrWhiteSpace(fileName))
            {
                return null;
            }

            byte[] result;
            using (var original = SKBitmap.Decode(fileName))
            {
                var scale = Resize(max, original.Width, original.Height);
                using var resized = original.Resize(scale, SKFilterQuality.Medium);
                using var img = SKImage.FromBitmap(resized);
                using var data = img.Encode();
                result = data.ToArray();
            }

            return result;
        }

        /// <summary>
        /// Works like the file overload but decodes from bytes; null or empty input returns null.
        /// </summary>
        public byte[] GetThumbnail(byte[] original, int max)
        {
            if (original == null || !original.Any())
            {
                return null;
            }

            byte[] result;
            using (var resource = SKBitmap.Decode(original))
            {
                var scale = Resize(max, resource.Width, resource.Height);
                using var resized = resource.Resize(scale, SKFilterQuality.Medium);
                using var img = SKImage.FromBitmap(resized);
                using var data = img.Encode();
                result = data.ToArray();
            }

            return result;
        }

        /// <summary>
        /// Fixes the longer side at max and scales the other with truncating integer division:
        /// 1200×800 with max 300 gives 300×200, 600×900 gives 200×300, and 1000×333 gives 300×99.
        /// Equal sides take the first branch and give max×max.
        /// </summary>
        private SKSizeI Resize(int max, int width, int height)
        {
            if (width >= height)
            {
                var scaleHeight = height * max / width;
                return new SKSizeI(max, scaleHeight);
            }

            return new SKSizeI(width * max / height, max);
        }

        /// <summary>
        /// Gets the barcode image.
        /// </summary>
        /// <param name="code">The code.</param>
        /// <param name="height">The height.</param>
        /// <param name="width">The width.</param>
        /// <param name="margin">The margin.</param>
        /// <param name="barcodeFormat">The barcode type.</param>
        /// <returns></returns>
        public byte[] GetBarcodeImage(string code, int height, int width, int margin, BarcodeFormat barcodeFormat)
        {
            // Blank code returns an empty array rather than null.
            if (!string.IsNullOrWhiteSpace(code))
            {
                var options = new EncodingOptions()
                {
                    Height = height,
                    Width = width,
                    Margin = margin
                };

                byte[] result;
                var writer = new ZXing.SkiaSharp.BarcodeWriter
                {
                    Format = barcodeFormat,
                    Options = options
                };

                // The bitmap from writer.Write is wrapped in an SKImage and encoded, and the bytes
                // are copied out before data is disposed.
                using (var imageInfo = SKImage.FromBitmap(writer.Write(code)))
                using (var data = imageInfo.Encode())
                {
                    result = data.ToArray();
                }

                return result;
            }

            return Array.Empty<byte>();
        }

        /// <summary>
        /// Gets the barcode qr image.
        /// </summary>
        /// <param name="code">The code.</param>
        /// <param name="size">The size.</param>
        /// <param name="margin">The margin.</param>
        /// <returns></returns>
        public byte[] GetBarcodeQrImage(string code, int size, int margin)
        {
            if (!string.IsNullOrWhiteSpace(code))
            {
                // Error correction is fixed at level M, so only size and margin come from the
                // caller.
                var options = new QrCodeEncodingOptions()
                {
                    Width = size,
                    Height = size,
                    Margin = margin,
                    ErrorCorrection = ErrorCorrectionLevel.M
                };

                byte[] result;
                var writer = new ZXing.SkiaSharp.BarcodeWriter
                {
                    Format = BarcodeFormat.QR_CODE,
                    Options = options
                };

                using (var imageInfo = SKImage.FromBitmap(writer.Write(code)))
                using (var data = imageInfo.Encode())
                {
                    result = data.ToArray();
                }

                return result;
            }

            return Array.Empty<byte>();
        }

        /// <summary>
        /// Gets the barcode qr image thermal.
        /// </summary>
        /// <param name="code">The code.</param>
        /// <param name="size">The size.</param>
        /// <param name="margin">The margin.</param>
        /// <returns></returns>
        public int[][] GetBarcodeQrImageThermal(string code, int size, int margin)
        {
            if (!string.IsNullOrWhiteSpace(code))
            {
                var options = new QrCodeEncodingOptions()
                {
                    Width = size,
                    Height = size,
                    Margin = margin,
                    ErrorCorrection = ErrorCorrectionLevel.M
                };

                var writer = new ZXing.SkiaSharp.BarcodeWriter
                {
                    Format = BarcodeFormat.QR_CODE,
                    Options = options
                };

                var barcode = writer.Write(code);
                // The grid is exactly size by size and is read from the bitmap's top-left corner.
                var img = new int[size][];
                for (var x = 0; x < size; x++)
                {
                    img[x] = new int[size];
                    for (var y = 0; y < size; y++)
                    {
                        // GetPixel takes the column first, so calling it with (y, x) makes the
                        // outer index the row and the inner index the column.
                        img[x][y] = (int)barcode.GetPixel(y, x).ToArgb();
                    }
                }

                return img;
            }

            return null;
        }
    }
}
