/*
 * Contract through which code in this assembly reaches a control's inner TextBox.
 */
using System.Windows.Controls;

namespace ElsaFen.LANDENEX.NumericUpDownUserControl
{
    internal interface IFrameTxtBoxCtrl
    {
        TextBox TextBox { get; }
    }
}
