using System;

namespace ElsaFen.LANDENEX.DataComponents
{
    /// <summary>
    /// Marks a string property whose value is stored encrypted (read by the object encrypter).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class EncryptedStringAttribute : Attribute
    {
    }
}
