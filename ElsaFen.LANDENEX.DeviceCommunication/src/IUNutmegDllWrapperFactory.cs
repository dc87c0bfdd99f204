namespace ElsaFen.LANDENEX.DeviceCommunication
{
    /// <summary>
    /// Interface for the UNutmeg DLL wrapper factory implementation.
    /// </summary>
    public  interface IUNutmegdllWrapperFactory
    {
        /// <summary>
        /// Creates an instance of UNutmegDLLWrapper.
        /// </summary>
         IUNutmegdllWrapper CreateUNutmegdllWrapper();
    }
}
