/*
 * Stores an OrderDetailExtendInfo on an OrderDetailsViewModel through an attached dependency
 * property, with static get and set accessors that read and write it through the view model's own
 * GetValue and SetValue.
 */
using System.Windows;
using ElsaFen.LANDENEX.PatientInformation.ViewModel;
using AttachedPropertyBrowsableForTypeAttribute = System.Windows.AttachedPropertyBrowsableForTypeAttribute;

namespace ElsaFen.LANDENEX.PatientInformation
{
    public static class OrderDetailsExtend
    {
        /// <summary>
        /// No metadata is passed, so an unset property returns the default value of
        /// OrderDetailExtendInfo.
        /// </summary>
        public static readonly DependencyProperty ControlsVisibilityProperty = DependencyProperty.RegisterAttached(
            "ControlsVisibility", typeof(OrderDetailExtendInfo), typeof(OrderDetailsViewModel));

        [AttachedPropertyBrowsableForType(typeof(OrderDetailsViewModel))]
        public static OrderDetailExtendInfo GetControlsVisibility(OrderDetailsViewModel obj)
        {
            return (OrderDetailExtendInfo)obj.GetValue(ControlsVisibilityProperty);
        }

        public static void SetControlsVisibility(OrderDetailsViewModel obj, OrderDetailExtendInfo value)
        {
            obj.SetValue(ControlsVisibilityProperty, value);
        }
    }
}
