/*
 * An observable collection of CentralWaveformBPData items, adding no members.
 */
using System.Collections.ObjectModel;
using ElsaFen.LANDENEX.DataComponents;

namespace ElsaFen.LANDENEX.Graph
{
    public class CentralWaveformDataReadings : ObservableCollection<CentralWaveformBPData>
    {
    }
}
