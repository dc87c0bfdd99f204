/*
 * Holds a labelled pair of colour brushes, central and brachial, and lets XML serialization carry
 * each one as a comma-separated attribute string in A,R,G,B order. Setting an attribute string
 * parses it and assigns the matching brush property through SetProperty. Reading the attribute
 * formats the current brush again, so the brush is what counts and the string fields are
 * overwritten copies. The Color properties take one more round trip through those strings, and
 * Caption exists only at runtime.
 */
using System;
using System.Windows.Media;
using System.Xml.Serialization;

namespace ElsaFen.LANDENEX.ViewModelHelper.Configuration
{
    public class ColorContainer : NotifyPropertyChangedBase
    {
        // The Order of the ARGB values must be as follows
        private const int A = 0;
        private const int R = 1;
        private const int G = 2;
        private const int B = 3;
        private string m_label;

        [XmlIgnore]
        private SolidColorBrush m_brachialBrush;
        [XmlIgnore]
        private SolidColorBrush m_centralBrush;
        [XmlIgnore] private string m_caption = string.Empty;

        /// <summary>
        /// Label is serialized as an attribute but, unlike the other properties, is assigned
        /// directly without SetProperty.
        /// </summary>
        [XmlAttribute("Label")]
        public string Label {
            get { return m_label; }
            set {  m_label = value; }
        }
        [XmlIgnore]
        public string Caption {
            get { return m_caption; }
            set { SetProperty(ref m_caption, value, ()=>Caption);}
        }
        [XmlIgnore]
        public SolidColorBrush CentralBrush
        {
            get { return m_centralBrush; }
            set { SetProperty(ref m_centralBrush, value, () => CentralBrush); }
        }
        [XmlIgnore]
        public SolidColorBrush BrachialBrush
        {
            get { return m_brachialBrush; }
            set { SetProperty(ref m_brachialBrush, value, ()=>BrachialBrush); }
        }

        /// <summary>
        /// LANDENEX3 Color Theme Struct Was: char CentralColor[32]
        /// </summary>
        [XmlAttribute("CentralColor")]
        public string CentralARGB
        {
            get
            {
                // The string is rebuilt from the brush on every read; for example, a brush of
                // A=255,R=0,G=128,B=64 yields "255,0,128,64", and a null brush yields an empty
                // string.
                m_centralARGB = BrushToString(m_centralBrush);
                return m_centralARGB;
            }
            set
            {
                m_centralARGB = value;
                // A null or empty string gives a new default SolidColorBrush rather than null,
                // while a malformed string throws from ColorStringToBrush.
                CentralBrush = ColorStringToBrush(m_centralARGB);
            }
        }

        /// <summary>
        /// LANDENEX3 Color Theme Struct Was: char BrachialColor[32]
        /// </summary>
        [XmlAttribute("BrachialColor")]
        public string BrachialARGB
        {
            get
            {
                m_brachialARGB = BrushToString(m_brachialBrush);
                return m_brachialARGB;
            }
            set
            {
                m_brachialARGB = value;
                BrachialBrush = ColorStringToBrush(m_brachialARGB);
            }
        }

        /// <summary>
        /// Splits on commas and parses the first four parts as bytes, so "255,10,20,30" gives
        /// A=255, R=10, G=20, B=30. Extra parts are ignored, fewer than four raise
        /// IndexOutOfRangeException, and a non-number or a value above 255 makes byte.Parse throw.
        /// </summary>
        private SolidColorBrush ColorStringToBrush(string colorstring)
        {
            if (string.IsNullOrEmpty(colorstring))
                return new SolidColorBrush();

            string[] colorArr = colorstring.Split(',');
            return new SolidColorBrush(Color.FromArgb(byte.Parse(colorArr[A]),
                                                      byte.Parse(colorArr[R]),
                                                      byte.Parse(colorArr[G]),
                                                      byte.Parse(colorArr[B])));
        }

        [XmlIgnore]
        public Color BrachialColor
        {
            get
            {
                // BrachialARGB formats the brush, so with no brush set it is empty; Split then
                // returns one empty part and byte.Parse throws FormatException.
                String[] pArgbVals = BrachialARGB.Split(',');
                return Color.FromArgb(byte.Parse(pArgbVals[A]),
                                          byte.Parse(pArgbVals[R]),
                                          byte.Parse(pArgbVals[G]),
                                          byte.Parse(pArgbVals[B]));
            }
        }
        [XmlIgnore]
        public Color CentralColor
        {
            get
            {
                String[] cArgbVals = CentralARGB.Split(',');
                    return Color.FromArgb(byte.Parse(cArgbVals[A]),
                                          byte.Parse(cArgbVals[R]),
                                          byte.Parse(cArgbVals[G]),
                                          byte.Parse(cArgbVals[B]));
            }
        }

        /// <summary>
        /// The format must list channels in the same order as the A, R, G, B indices used when
        /// parsing, or saved colours would come back with their channels swapped.
        /// </summary>
        [XmlIgnore]
        private const string colorformat = "{0},{1},{2},{3}";
        [XmlIgnore]
        private string m_centralARGB;
        [XmlIgnore]
        private string m_brachialARGB;

        private string BrushToString(SolidColorBrush brush)
        {
            if(brush == null)
                return string.Empty;

            return string.Format(colorformat, brush.Color.A,
                                                          brush.Color.R,
                                                          brush.Color.G,
                                                          brush.Color.B);
        }
    }
}
