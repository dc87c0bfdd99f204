using System;
using System.Configuration;
using ElsaFen.LANDENEX.DataComponents;

namespace ElsaFen.LANDENEX.DeviceCommunication
{
    /// <summary>
    /// Factory for the UNutmeg DLL wrapper implementation.
    /// </summary>
    public class UNutmegdllWrapperFactory : IUNutmegdllWrapperFactory
    {
        /// <summary>
        /// The appSettings key (or environment variable) that, set to true, makes the factory hand
        /// out the simulated monitor instead of the wrapper of M250Dll.dll.
        /// </summary>
        public const string UseMonitorSimulatorKey = "UseMonitorSimulator";

        /// <summary>
        /// Creates an instance of UNutmegDLLWrapper.
        /// </summary>
        public IUNutmegdllWrapper CreateUNutmegdllWrapper()
        {
            bool useSimulator;
            string setting = ConfigurationManager.AppSettings[UseMonitorSimulatorKey] ?? Environment.GetEnvironmentVariable(UseMonitorSimulatorKey);
            if (bool.TryParse(setting, out useSimulator) && useSimulator)
            {
                return new UNutmegdllSimulator();
            }

            return new UNutmegdllWrapper();
        }
    }
}
