/*
 * Declares image helpers that return bytes: loading a file, making thumbnails bounded by max, and
 * rendering ZXing barcodes and QR codes.
 */
using ZXing;

namespace EvneZo.Interfaces
{
    public interface IImageService
    {
        byte[] GetImage(string fileName);
        byte[] GetThumbnail(string fileName, int max);
        byte[] GetThumbnail(byte[] original, int max);
        byte[] GetBarcodeImage(string code, int height, int width, int margin, BarcodeFormat barcodeFormat);
        byte[] GetBarcodeQrImage(string code, int size, int margin);
        /// <summary>
        /// Returns a jagged int array instead of encoded bytes, for thermal output.
        /// </summary>
        int[][] GetBarcodeQrImageThermal(string code, int size, int margin);
    }
}
