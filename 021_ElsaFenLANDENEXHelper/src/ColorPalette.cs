using System.Collections.Generic;
using System.Windows.Media;

namespace ElsaFen.LANDENEX.Helper
{
    /// <summary>
    /// Colours given in turn to the time slices drawn on the time-slice dial.
    /// </summary>
    public class ColorPalette
    {
        public ColorPalette()
        {
            this.TimeSlicePalette = new List<Color>
            {
                Colors.SteelBlue,
                Colors.Orange,
                Colors.ForestGreen,
                Colors.Crimson,
                Colors.MediumPurple,
                Colors.Goldenrod,
                Colors.Teal,
                Colors.SaddleBrown,
                Colors.HotPink,
                Colors.SlateGray
            };
        }

        public List<Color> TimeSlicePalette { get; set; }
    }
}
