/*
 * Turns an enum value into display text, using the DescriptionAttribute on its field when one is
 * present.
 */
using System;
using System.Reflection;
using System.ComponentModel;
using System.Resources;

using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.CommonFunctions.Utility;

namespace ElsaFen.LANDENEX.Model
{
    public static class EnumExtensions
    {
        public static string Description(this Enum enumValue)
        {
            // Finds the field named by the value's ToString text. Inherit is false, so only
            // attributes on that field count.
            var descriptionAttributes = enumValue.GetType().GetField(enumValue.ToString())
                .GetCustomAttributes(typeof(DescriptionAttribute), false);

            return descriptionAttributes.Length > 0 ? ((DescriptionAttribute)descriptionAttributes[0]).Description :
                                                                                                enumValue.ToString();
        }
    }
}
