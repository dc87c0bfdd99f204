namespace ElsaFen.LANDENEX.Import.Helper
{
    public static class UShortExtensions
    {
        /// <summary>
        /// The landenex v3 .dll's that are added to this assembly uses a ushort value as a return value
        /// to indicate whether or not a value could be successfully retrieved from its underlying
        /// file.  This was just wrapping that logic in an extension method to make it more readable
        /// within the calling code.
        /// </summary>
        public static bool SuccessfullyRead(this ushort value)
        {
            return value != ushort.MaxValue;
        }
    }
}
