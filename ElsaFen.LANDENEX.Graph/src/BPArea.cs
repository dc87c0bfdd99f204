/*
 * Adds a settable IsAwake flag to the TeeChart WPF Area series; both constructors only pass
 * through to the base Area constructors.
 */
using Steema.TeeChart.WPF.Styles;

namespace ElsaFen.LANDENEX.Graph
{
    public class BPArea : Area
    {
        private bool isAwake;

        public bool IsAwake
        {
            get { return isAwake; }
            set { isAwake = value; }
        }

        public BPArea()
        {

        }

        public BPArea(Steema.TeeChart.WPF.Chart c) : base(c)
        {
        }
    }
}
