using System;
using System.Linq;

namespace ElsaFen.LANDENEX.Import.Helper
{
    /// <summary>
    /// Splits a whole name as a v3 file stores it into first, middle and last name: "Last, First
    /// Middle" when it holds a comma, otherwise "First Middle Last". Missing parts are empty.
    /// </summary>
    public static class NameHelper
    {
        public class Name
        {
            public string FirstName { get; set; }
            public string MiddleName { get; set; }
            public string LastName { get; set; }
        }

        public static Name Parse(string wholeName)
        {
            var name = new Name { FirstName = string.Empty, MiddleName = string.Empty, LastName = string.Empty };
            wholeName = (wholeName ?? string.Empty).Trim();
            string[] givenNames;
            int comma = wholeName.IndexOf(',');
            if (comma >= 0)
            {
                name.LastName = wholeName.Substring(0, comma).Trim();
                givenNames = Split(wholeName.Substring(comma + 1));
            }
            else
            {
                string[] parts = Split(wholeName);
                if (parts.Length == 0)
                {
                    return name;
                }
                name.LastName = parts[parts.Length - 1];
                givenNames = parts.Take(parts.Length - 1).ToArray();
            }

            if (givenNames.Length > 0)
            {
                name.FirstName = givenNames[0];
                name.MiddleName = string.Join(" ", givenNames.Skip(1));
            }
            return name;
        }

        private static string[] Split(string text)
        {
            return text.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        }
    }
}
