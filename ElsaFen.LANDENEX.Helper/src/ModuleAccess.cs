/*
 * Attribute that tags fields or properties, possibly several times, with an access id stored as a
 * Guid.
 */
using System;

namespace ElsaFen.LANDENEX.Helper
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = true)]
    public class ModuleAccess : Attribute
    {
        public string AccessId
        {
            get { return mAccessId.ToString(); }
            set
            {
                // Text that does not parse raises no error and resets the stored id.
                Guid.TryParse(value, out mAccessId);
            }
        }

        private Guid mAccessId;

    }

}
