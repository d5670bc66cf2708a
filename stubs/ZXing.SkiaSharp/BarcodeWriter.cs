// Replacement of ZXing.Net's SkiaSharp binding (package ZXing.Net.Bindings.SkiaSharp, not served here):
// a barcode writer whose output is an SKBitmap, one black or white pixel per cell of ZXing's BitMatrix.
using SkiaSharp;
using ZXing.Common;
using ZXing.Rendering;

namespace ZXing.SkiaSharp
{
    public class BarcodeWriter : BarcodeWriter<SKBitmap>
    {
        public BarcodeWriter()
        {
            Renderer = new SKBitmapRenderer();
        }
    }

    public class SKBitmapRenderer : IBarcodeRenderer<SKBitmap>
    {
        public SKBitmap Render(BitMatrix matrix, BarcodeFormat format, string content)
        {
            return Render(matrix, format, content, null);
        }

        public SKBitmap Render(BitMatrix matrix, BarcodeFormat format, string content, EncodingOptions options)
        {
            var bitmap = new SKBitmap(matrix.Width, matrix.Height);
            for (int y = 0; y < matrix.Height; y++)
                for (int x = 0; x < matrix.Width; x++)
                    bitmap.SetPixel(x, y, matrix[x, y] ? SKColors.Black : SKColors.White);
            return bitmap;
        }
    }
}
