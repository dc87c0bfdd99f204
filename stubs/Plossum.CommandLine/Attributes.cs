// Stand-in for the Plossum.CommandLine library (not served by any registry): only the attributes and
// enums that WhiteLabel's Program.cs uses to describe its options.
using System;

namespace Plossum.CommandLine
{
    /// <summary>Which option forms the parser accepts.</summary>
    [Flags]
    public enum OptionStyles
    {
        /// <summary>Long names after two dashes: --name value, --name=value.</summary>
        LongUnix = 1,
        /// <summary>Single-letter names after one dash, several of them in one word: -h, -hp value.</summary>
        Group = 2,
        /// <summary>@file reads more arguments from a file.</summary>
        File = 4
    }

    /// <summary>How many options of a group must be given.</summary>
    public enum OptionGroupRequirement
    {
        None
    }

    /// <summary>Marks the class holding the options.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CommandLineManagerAttribute : Attribute
    {
        public string ApplicationName { get; set; }

        public OptionStyles EnabledOptionStyles { get; set; } = OptionStyles.LongUnix | OptionStyles.Group;
    }

    /// <summary>Declares a group that options name by GroupId; the usage lists options by group.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class CommandLineOptionGroupAttribute : Attribute
    {
        public CommandLineOptionGroupAttribute(string id)
        {
            Id = id;
        }

        public string Id { get; }

        public string Name { get; set; }

        public OptionGroupRequirement Require { get; set; }
    }

    /// <summary>Marks a property as an option. A bool property is a switch, any other takes a value.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class CommandLineOptionAttribute : Attribute
    {
        public string Name { get; set; }

        /// <summary>Further names, separated by commas or spaces.</summary>
        public string Aliases { get; set; }

        public string Description { get; set; }

        public string GroupId { get; set; }

        public int MinOccurs { get; set; }

        /// <summary>0 means no limit.</summary>
        public int MaxOccurs { get; set; }
    }
}
