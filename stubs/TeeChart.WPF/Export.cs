// Stand-in for the TeeChart.WPF charting engine (commercial, not served by any registry): picture export of a chart.
// As the stand-in draws nothing, the picture saved is a blank white PNG of the size set.
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Steema.TeeChart.WPF.Export
{
    public class Exports
    {
        public ImageExport Image { get; } = new ImageExport();
    }

    public class ImageExport
    {
        public BitmapFormat Bitmap { get; } = new BitmapFormat();
    }

    public class BitmapFormat
    {
        public int Width { get; set; } = 400;
        public int Height { get; set; } = 250;

        public void Save(Stream stream)
        {
            int width = Width > 0 ? Width : 1;
            int height = Height > 0 ? Height : 1;
            int stride = width * 4;
            byte[] pixels = new byte[stride * height];
            for (int i = 0; i < pixels.Length; i++)
            {
                pixels[i] = 0xFF;
            }

            var encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(BitmapSource.Create(width, height, 96, 96, PixelFormats.Bgra32, null, pixels, stride)));
            encoder.Save(stream);
        }
    }
}
