using System.Collections.Generic;
using System.Windows.Media;

namespace ElsaFen.LANDENEX.Helper
{
    /// <summary>
    /// Colours given in turn to the time slices drawn on the time-slice dial: one for each special period that can be
    /// added (at most 24, WhiteLabel's SpecialPeriodsLimits).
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
                Colors.SlateGray,
                Colors.DarkCyan,
                Colors.Tomato,
                Colors.OliveDrab,
                Colors.RoyalBlue,
                Colors.Chocolate,
                Colors.MediumVioletRed,
                Colors.CadetBlue,
                Colors.DarkKhaki,
                Colors.Indigo,
                Colors.LightSeaGreen,
                Colors.Sienna,
                Colors.Orchid,
                Colors.DarkOliveGreen,
                Colors.IndianRed
            };
        }

        public List<Color> TimeSlicePalette { get; set; }
    }
}
