using System;

namespace ElsaFen.LANDENEX.DataComponents
{
    /// <summary>
    /// Marks an object property whose own marked properties are encrypted (read by the object encrypter).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class EncryptedObjectAttribute : Attribute
    {
    }
}
