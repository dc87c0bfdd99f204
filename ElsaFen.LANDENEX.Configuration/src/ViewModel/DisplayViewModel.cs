/*
 * Backs the Display tab: it exposes the display settings container and gives every colour entry of
 * the table, ABP graph and average graph lists a translated caption when it is built. It also
 * offers two commands that open a colour picker for one entry. The view passes that entry's
 * ColorContainer as the command parameter, and the chosen brush is written straight back into it,
 * so the edit lands in the objects the DisplayContainer already holds.
 */
using System.Linq;
using System.Windows.Forms;
using ElsaFen.LANDENEX.Configuration.ConfigurationDataContainer;
using ElsaFen.LANDENEX.Configuration.Properties;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.ViewModelHelper;
using ElsaFen.LANDENEX.ViewModelHelper.Configuration;

namespace ElsaFen.LANDENEX.Configuration.ViewModel
{
    /// <summary>
    /// View model for the Display tab: the colours of the table, the ABP graph and the average graph.
    /// </summary>
    public class DisplayViewModel : ViewModelBase
    {
        private DisplayContainer _displayContainer;

        public DisplayContainer DisplayContainer
        {
            get { return _displayContainer; }
            set { SetProperty(ref _displayContainer, value, () => DisplayContainer); }
        }

        /// <summary>
        /// Picks the brachial colour of the ColorContainer given as parameter.
        /// </summary>
        public RelayCommand BrachialColorCommand { get; set; }

        /// <summary>
        /// Picks the central colour of the ColorContainer given as parameter.
        /// </summary>
        public RelayCommand CentralColorCommand { get; set; }

        public DisplayViewModel(DisplayContainer displayContainer)
        {
            DisplayContainer = displayContainer;
            // A list that is null is dropped by the Where below, so a section without colours
            // yields no captions rather than an error.
            var colorLists = new[] { displayContainer.DisplayTableContainer.ColorList, displayContainer.DisplayABPGraphContainer.ColorList, displayContainer.DisplayAVGGraphContainer.ColorList };
            foreach (var color in colorLists.Where(list => list != null).SelectMany(list => list))
            {
                // The resource key is the label behind a fixed prefix, and the label itself is the
                // fallback text; a label Systolic is looked up as
                // LANDENEXConfiguration_ColorTab_Systolic.
                color.Caption = new LocalizationData("LANDENEXConfiguration_ColorTab_" + color.Label, color.Label, typeof(Resources)).Value.ToString();
            }

            // CanExecute is false for any parameter that is not a ColorContainer, so a bound
            // button stays disabled unless it passes a colour entry.
            BrachialColorCommand = new RelayCommand(p => PickColor(p as ColorContainer, false), p => p is ColorContainer);
            CentralColorCommand = new RelayCommand(p => PickColor(p as ColorContainer, true), p => p is ColorContainer);
        }

        private static void PickColor(ColorContainer colorContainer, bool central)
        {
            var picker = new ColorPicker { SelectedColor = central ? colorContainer.CentralBrush : colorContainer.BrachialBrush };
            // Cancelling the dialog leaves both brushes as they were.
            if (picker.Show() != DialogResult.OK)
            {
                return;
            }

            if (central)
            {
                colorContainer.CentralBrush = picker.SelectedColor;
            }
            else
            {
                colorContainer.BrachialBrush = picker.SelectedColor;
            }
        }
    }
}
