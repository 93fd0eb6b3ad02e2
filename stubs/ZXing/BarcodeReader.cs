// Stand-in for ZXing's Unity binding: the plain BarcodeReader and its Decode over Unity's Color32
// pixels, handing on to the real ZXing.Net package, which does the decoding.
using UnityEngine;

namespace ZXing
{
    public class BarcodeReader : BarcodeReaderGeneric, IBarcodeReader { }

    public static class BarcodeReaderExtensions
    {
        public static Result Decode(this IBarcodeReader reader, Color32[] rawColor32, int width, int height)
        {
            byte[] rgba = new byte[rawColor32.Length * 4];
            for (int i = 0; i < rawColor32.Length; i++)
            {
                rgba[4 * i] = rawColor32[i].r;
                rgba[4 * i + 1] = rawColor32[i].g;
                rgba[4 * i + 2] = rawColor32[i].b;
                rgba[4 * i + 3] = rawColor32[i].a;
            }
            return reader.Decode(rgba, width, height, RGBLuminanceSource.BitmapFormat.RGBA32);
        }
    }
}
