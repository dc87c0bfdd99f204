/*
 * Exception listing the message of every invalid configuration entry; the constructor copies the
 * messages into an array at construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ElsaFen.LANDENEX.WhiteLabel
{
    public class InvalidWhiteLabelConfigFileException : Exception
    {
        public string[] InvalidConfigurations {get;}

        public InvalidWhiteLabelConfigFileException(IEnumerable<string> invalidConfigs)
        {
            InvalidConfigurations = invalidConfigs.ToArray();
        }
    }
}
