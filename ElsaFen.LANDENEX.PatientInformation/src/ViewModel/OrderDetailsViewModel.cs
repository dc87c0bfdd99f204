using System.Windows;

namespace ElsaFen.LANDENEX.PatientInformation.ViewModel
{
    /// <summary>
    ///     Element that carries the OrderDetailsExtend.ControlsVisibility attached property
    /// </summary>
    public class OrderDetailsViewModel : DependencyObject
    {
    }

    /// <summary>
    ///     Value of the OrderDetailsExtend.ControlsVisibility attached property
    /// </summary>
    public class OrderDetailExtendInfo
    {
    }
}
