/*
 * Backs the Hardware tab: it lists the serial ports found on the machine plus the USB entry, keeps
 * the chosen port in the hardware container and tests that port on demand. The test runs on the
 * calling thread. It shows a progress text and the busy cursor, creates a device wrapper,
 * initialises it against the main window, opens the port and wakes the device. It then closes the
 * port if a wrapper was created and restores the cursor. The outcome is published through
 * CommunicationStatus: success, a USB failure or a serial failure.
 */
using System;
using System.Collections.ObjectModel;
using System.IO.Ports;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Interop;
using ElsaFen.LANDENEX.Configuration.Properties;
using ElsaFen.LANDENEX.DeviceCommunication;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.ViewModelHelper;
using ElsaFen.LANDENEX.ViewModelHelper.Configuration;

namespace ElsaFen.LANDENEX.Configuration.ViewModel
{
    /// <summary>
    /// View model for the Hardware tab: the port the monitor is reached on, and a port test.
    /// </summary>
    public class HardwareViewModel : ViewModelBase
    {
        private HardwareContainer _hardwareContainer;
        private string _communicationStatus;

        public HardwareContainer HardwareContainer
        {
            get { return _hardwareContainer; }
            set { SetProperty(ref _hardwareContainer, value, () => HardwareContainer); }
        }

        /// <summary>
        /// Serial ports of this machine plus the USB (telnet) connection.
        /// </summary>
        public ObservableCollection<string> Ports { get; private set; }

        public string CommunicationStatus
        {
            get { return _communicationStatus; }
            set { SetProperty(ref _communicationStatus, value, () => CommunicationStatus); }
        }

        public RelayCommand TestPortCommand { get; set; }

        public HardwareViewModel(HardwareContainer hardwareContainer, CustomConfigurationViewModel customConfigurationViewModel)
        {
            // A null container is replaced by an empty one, so the bindings and the CanExecute
            // check below have an object to read from the start.
            HardwareContainer = hardwareContainer ?? new HardwareContainer();
            // Sorting by length first keeps numeric order among names with the same prefix, so
            // COM2 comes before COM10, which a plain string sort would reverse.
            Ports = new ObservableCollection<string>(SerialPort.GetPortNames().OrderBy(p => p.Length).ThenBy(p => p));
            Ports.Add(Helper.Ports.TelnetPort.ToString());
            // A saved port that is not present on this machine is still appended, so the stored
            // selection stays visible instead of being blanked.
            if (!string.IsNullOrEmpty(HardwareContainer.SelectedPort) && !Ports.Contains(HardwareContainer.SelectedPort))
            {
                Ports.Add(HardwareContainer.SelectedPort);
            }
            TestPortCommand = new RelayCommand(p => ExecuteTestPortCommand(), p => !string.IsNullOrEmpty(HardwareContainer.SelectedPort));
        }

        /// <summary>
        /// Opens the selected port and wakes the monitor; the outcome is shown in CommunicationStatus.
        /// </summary>
        private void ExecuteTestPortCommand()
        {
            var selectedPort = HardwareContainer.SelectedPort;
            var isUsb = selectedPort == Helper.Ports.TelnetPort.ToString();
            CommunicationStatus = Translate("Attempting_Communication", "Attempting communication...");
            SetBusyCursor(true);
            IUNutmegdllWrapper wrapper = null;
            try
            {
                ushort port;
                var connected = false;
                if (isUsb)
                {
                    port = (ushort)Helper.Ports.TelnetPort;
                }
                else
                {
                    // A serial port name is reduced to its first run of digits, so COM3 gives 3. A
                    // name without digits, or digits above 65535, makes TryParse fail and leaves
                    // port at 0.
                    ushort.TryParse(Regex.Match(selectedPort, @"\d+").Value, out port);
                }

                // Port 0 skips the device entirely, so connected stays false and the failure text
                // is shown.
                if (port != 0)
                {
                    wrapper = new UNutmegdllWrapperFactory().CreateUNutmegdllWrapper();
                    ushort bpCount = 0;
                    // Initalize first, as the device flows do, with the main window and their message number.
                    connected = wrapper.Initalize(new WindowInteropHelper(Application.Current.MainWindow).Handle, 1025) > 0
                        && wrapper.OpenPort(port) == 1 && wrapper.WakeUpDevice(ref bpCount) == 1;
                }

                // A USB failure gets its own message; serial failures and any exception share the
                // generic device text.
                CommunicationStatus = connected
                    ? Translate("Communication_Successful", "Communication successful")
                    : isUsb ? Translate("Cannot_Communicate_With_USB", "Cannot communicate with the USB device")
                            : Translate("Cannot_Communicate_With_Device", "Cannot communicate with the device");
            }
            catch (Exception)
            {
                CommunicationStatus = Translate("Cannot_Communicate_With_Device", "Cannot communicate with the device");
            }
            finally
            {
                // The port is closed whenever a wrapper exists, including when OpenPort or
                // WakeUpDevice failed or threw.
                if (wrapper != null)
                {
                    wrapper.ClosePort();
                }
                SetBusyCursor(false);
            }
        }

        private static string Translate(string key, string defaultValue)
        {
            return new LocalizationData(key, defaultValue, typeof(Resources)).Value.ToString();
        }
    }
}
