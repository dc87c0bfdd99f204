// Stand-in for the Plossum.CommandLine library (not served by any registry): the parser WhiteLabel's
// Program.cs uses. It reads the process arguments into the properties marked with CommandLineOption,
// in the styles the CommandLineManager enables, and records errors instead of throwing.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace Plossum.CommandLine
{
    public class CommandLineParser
    {
        private readonly object target;
        private readonly OptionStyles styles;
        private readonly List<Option> options;
        private readonly List<string> errors = new List<string>();

        public CommandLineParser(object optionsObject)
        {
            target = optionsObject ?? throw new ArgumentNullException(nameof(optionsObject));
            var type = optionsObject.GetType();
            var manager = type.GetCustomAttribute<CommandLineManagerAttribute>() ?? new CommandLineManagerAttribute();
            styles = manager.EnabledOptionStyles;
            options = type.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                          .Select(p => new { Property = p, Attribute = p.GetCustomAttribute<CommandLineOptionAttribute>() })
                          .Where(p => p.Attribute != null)
                          .Select(p => new Option(p.Property, p.Attribute))
                          .ToList();
            UsageInfo = new UsageInfo(manager.ApplicationName ?? type.Assembly.GetName().Name,
                type.GetCustomAttributes<CommandLineOptionGroupAttribute>().ToList(), options, errors);
        }

        public bool HasErrors => errors.Count > 0;

        public UsageInfo UsageInfo { get; }

        /// <summary>Parses the arguments the process was started with.</summary>
        public void Parse()
        {
            var args = new List<string>(Environment.GetCommandLineArgs().Skip(1));
            errors.Clear();
            var counts = options.ToDictionary(o => o, o => 0);

            for (var i = 0; i < args.Count;)
            {
                var arg = args[i++];
                if ((styles & OptionStyles.File) != 0 && arg.Length > 1 && arg[0] == '@')
                {
                    var file = arg.Substring(1);
                    if (File.Exists(file))
                    {
                        args.InsertRange(i, SplitArguments(File.ReadAllText(file)));
                    }
                    else
                    {
                        errors.Add("File not found: " + file);
                    }
                }
                else if ((styles & OptionStyles.LongUnix) != 0 && arg.StartsWith("--") && arg.Length > 2)
                {
                    SplitValue(arg.Substring(2), out var name, out var value);
                    ReadOption("--" + name, Find(name), value, args, ref i, counts);
                }
                else if (arg.Length > 1 && arg[0] == '-' && arg[1] != '-')
                {
                    SplitValue(arg.Substring(1), out var names, out var value);
                    if ((styles & OptionStyles.Group) == 0)
                    {
                        ReadOption("-" + names, Find(names), value, args, ref i, counts);
                        continue;
                    }
                    for (var c = 0; c < names.Length; c++)
                    {
                        var name = names[c].ToString();
                        var option = Find(name);
                        var last = c == names.Length - 1;
                        if (option != null && !option.IsSwitch && !last)
                        {
                            errors.Add("Option -" + name + " takes a value and must end the group -" + names);
                            break;
                        }
                        ReadOption("-" + name, option, last ? value : null, args, ref i, counts);
                    }
                }
                else
                {
                    errors.Add("Unexpected argument: " + arg);
                }
            }

            foreach (var option in options)
            {
                if (counts[option] < option.Attribute.MinOccurs)
                {
                    errors.Add("Missing required option " + option.DisplayName);
                }
                else if (option.Attribute.MaxOccurs > 0 && counts[option] > option.Attribute.MaxOccurs)
                {
                    errors.Add("Option " + option.DisplayName + " may be given at most " + option.Attribute.MaxOccurs + " time(s)");
                }
            }
        }

        private void ReadOption(string given, Option option, string value, List<string> args, ref int i, Dictionary<Option, int> counts)
        {
            if (option == null)
            {
                errors.Add("Unknown option " + given);
                return;
            }
            counts[option]++;
            if (option.IsSwitch)
            {
                if (value != null)
                {
                    errors.Add("Option " + given + " takes no value");
                    return;
                }
                option.Property.SetValue(target, true);
                return;
            }
            if (value == null)
            {
                if (i >= args.Count || (args[i].Length > 1 && args[i][0] == '-'))
                {
                    errors.Add("Option " + given + " needs a value");
                    return;
                }
                value = args[i++];
            }
            try
            {
                var type = Nullable.GetUnderlyingType(option.Property.PropertyType) ?? option.Property.PropertyType;
                option.Property.SetValue(target, type.IsEnum
                    ? Enum.Parse(type, value, true)
                    : Convert.ChangeType(value, type, CultureInfo.InvariantCulture));
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException || e is ArgumentException)
            {
                errors.Add("Invalid value '" + value + "' for option " + given);
            }
        }

        private Option Find(string name)
        {
            return options.FirstOrDefault(o => o.Names.Contains(name));
        }

        private static void SplitValue(string text, out string name, out string value)
        {
            var equals = text.IndexOf('=');
            name = equals < 0 ? text : text.Substring(0, equals);
            value = equals < 0 ? null : text.Substring(equals + 1);
        }

        private static IEnumerable<string> SplitArguments(string text)
        {
            return Regex.Matches(text, "\"([^\"]*)\"|(\\S+)").Cast<Match>()
                        .Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value);
        }
    }

    internal sealed class Option
    {
        public Option(PropertyInfo property, CommandLineOptionAttribute attribute)
        {
            Property = property;
            Attribute = attribute;
            Names = new[] { attribute.Name ?? property.Name }
                .Concat((attribute.Aliases ?? "").Split(new[] { ',', ' ', ';' }, StringSplitOptions.RemoveEmptyEntries))
                .ToList();
        }

        public PropertyInfo Property { get; }

        public CommandLineOptionAttribute Attribute { get; }

        public IList<string> Names { get; }

        public bool IsSwitch => Property.PropertyType == typeof(bool);

        /// <summary>The longest name, as written on the command line.</summary>
        public string DisplayName => Format(Names.OrderByDescending(n => n.Length).First());

        public string Label => string.Join(", ", Names.Select(Format)) + (IsSwitch ? "" : " <value>");

        private static string Format(string name) => (name.Length == 1 ? "-" : "--") + name;
    }
}
