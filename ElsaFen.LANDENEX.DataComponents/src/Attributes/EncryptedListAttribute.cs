using System;

namespace ElsaFen.LANDENEX.DataComponents
{
    /// <summary>
    /// Marks a list property whose items are encrypted one by one (read by the object encrypter).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class EncryptedListAttribute : Attribute
    {
    }
}
