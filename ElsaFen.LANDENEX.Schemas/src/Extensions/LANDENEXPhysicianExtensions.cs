using System;
using ElsaFen.LANDENEX.DataComponents;

namespace ElsaFen.LANDENEX.Schemas.Extensions
{
    // This class checks whether an LANDENEXPhysician has at least one name part
    public static class LANDENEXPhysicianExtensions
    {
        public static bool ContainsAtLeastOneName(this LANDENEXPhysician value)
        {
            return (!String.IsNullOrEmpty(value.FirstName) || !String.IsNullOrEmpty(value.MiddleName) ||
                    !String.IsNullOrEmpty(value.LastName));
        }
    }
}
