// Stand-in for the Plossum.CommandLine library (not served by any registry): the usage text that
// WhiteLabel's Program.cs prints, listing the options by group and, on request, the parse errors.
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Plossum.CommandLine
{
    public sealed class UsageInfo
    {
        private readonly string applicationName;
        private readonly IList<CommandLineOptionGroupAttribute> groups;
        private readonly IList<Option> options;
        private readonly IList<string> errors;

        internal UsageInfo(string applicationName, IList<CommandLineOptionGroupAttribute> groups, IList<Option> options, IList<string> errors)
        {
            this.applicationName = applicationName;
            this.groups = groups;
            this.options = options;
            this.errors = errors;
        }

        /// <summary>The usage text wrapped to width columns, with the parse errors first when asked.</summary>
        public string ToString(int width, bool includeErrors)
        {
            var text = new StringBuilder();
            text.AppendLine(applicationName);
            if (includeErrors && errors.Count > 0)
            {
                text.AppendLine().AppendLine("Errors:");
                foreach (var error in errors)
                {
                    AppendWrapped(text, "  * ", error, 4, width);
                }
            }

            var column = options.Select(o => o.Label.Length).DefaultIfEmpty(0).Max() + 4;
            var sections = groups.Select(g => new { Title = g.Name ?? g.Id, Options = options.Where(o => o.Attribute.GroupId == g.Id).ToList() })
                                 .Concat(new[] { new { Title = "Options", Options = options.Where(o => groups.All(g => g.Id != o.Attribute.GroupId)).ToList() } })
                                 .Where(s => s.Options.Count > 0);
            foreach (var section in sections)
            {
                text.AppendLine().AppendLine(section.Title + ":");
                foreach (var option in section.Options)
                {
                    AppendWrapped(text, ("  " + option.Label).PadRight(column), option.Attribute.Description ?? "", column, width);
                }
            }
            return text.ToString().TrimEnd();
        }

        private static void AppendWrapped(StringBuilder text, string head, string body, int indent, int width)
        {
            var line = new StringBuilder(head);
            var lineHasWord = false;
            foreach (var word in body.Split(' ').Where(w => w.Length > 0))
            {
                if (lineHasWord && line.Length + 1 + word.Length > width)
                {
                    text.AppendLine(line.ToString());
                    line = new StringBuilder(new string(' ', indent));
                    lineHasWord = false;
                }
                line.Append(lineHasWord ? " " : "").Append(word);
                lineHasWord = true;
            }
            text.AppendLine(line.ToString());
        }
    }
}
