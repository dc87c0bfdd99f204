using System;

namespace ElsaFen.LANDENEX.DataComponents
{
    /// <summary>
    /// Marks a date (held as a string) property whose value is stored encrypted (read by the object encrypter).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class EncryptedDateAttribute : Attribute
    {
    }
}
