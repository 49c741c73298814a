// Stand-in for ZXing's Unity build (zxing.unity.dll): the non-generic BarcodeReader, handing Color32 pixels on to the ZXing.Net package.
using UnityEngine;

namespace ZXing
{
    public class BarcodeReader
    {
        readonly BarcodeReaderGeneric reader = new BarcodeReaderGeneric();

        public BarcodeReader() { }

        // Pixels as Unity gives them: rows bottom to top.
        public Result Decode(Color32[] pixels, int width, int height)
        {
            if (pixels == null || width <= 0 || height <= 0 || pixels.Length < width * height) return null;
            var lum = new byte[width * height];
            for (int y = 0; y < height; y++)
            {
                int src = (height - 1 - y) * width;
                int dst = y * width;
                for (int x = 0; x < width; x++)
                {
                    Color32 c = pixels[src + x];
                    lum[dst + x] = (byte)((c.r * 77 + c.g * 150 + c.b * 29) >> 8);
                }
            }
            return reader.Decode(new RGBLuminanceSource(lum, width, height, RGBLuminanceSource.BitmapFormat.Gray8));
        }
    }
}
