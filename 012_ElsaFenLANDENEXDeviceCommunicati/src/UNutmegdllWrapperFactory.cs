using ElsaFen.LANDENEX.DataComponents;

namespace ElsaFen.LANDENEX.DeviceCommunication
{
    /// <summary>
    /// Factory for the UNutmeg DLL wrapper implementation.
    /// </summary>
    public class UNutmegdllWrapperFactory : IUNutmegdllWrapperFactory
    {
        /// <summary>
        /// Creates an instance of UNutmegDLLWrapper.
        /// </summary>
        public IUNutmegdllWrapper CreateUNutmegdllWrapper()
        {
            return new UNutmegdllWrapper();
        }
    }
}
