/*
 * Picks a DataTemplate for legend items: a LegendDetail whose IsChild is true gets ChildTemplate,
 * and anything else, including null or other types, gets LegendTemplate.
 */
using System.Windows;
using System.Windows.Controls;
using ElsaFen.LANDENEX.ABPMStudy.ViewModel;

namespace ElsaFen.LANDENEX.ABPMStudy.View
{
    public class LegendTemplateSelector : DataTemplateSelector
    {
        public DataTemplate LegendTemplate { get; set; }
        public DataTemplate ChildTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            DataTemplate dataTemplate = LegendTemplate;

            if (item != null && item is LegendDetail && (item as LegendDetail).IsChild)
            {
                dataTemplate = ChildTemplate;
            }

            return dataTemplate;
        }
    }
}
