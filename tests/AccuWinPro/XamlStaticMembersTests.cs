/*
 * Scans every XAML file under the product folders for {x:Static prefix:Type.Member} uses. Each
 * prefix is resolved through the file's clr-namespace declarations, and the named type is found
 * among the product assemblies in the test output folder.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Xunit;

namespace ElsaFen.LANDENEX.Tests.AccuWinPro
{
    public class XamlStaticMembersTests
    {
        /// <summary>
        /// WPF's x:Static resolves public static members only, though the markup compiler accepts internal ones:
        /// every x:Static of the shipped views names a public static member of a public type.
        /// </summary>
        [Fact]
        public void Every_xStatic_in_the_views_names_a_public_static_member()
        {
            string output = Path.GetDirectoryName(typeof(XamlStaticMembersTests).Assembly.Location);
            // Four levels up from the test output folder is the directory holding the
            // ElsaFen.LANDENEX.* project folders.
            string root = Path.GetFullPath(Path.Combine(output, "..", "..", "..", ".."));
            var assemblies = Directory.GetFiles(output, "ElsaFen.LANDENEX.*").Where(f => f.EndsWith(".dll") || f.EndsWith(".exe"))
                .Select(Assembly.LoadFrom).ToList();
            var xamls = Directory.GetDirectories(root, "ElsaFen.LANDENEX.*").SelectMany(d => Directory.GetFiles(d, "*.xaml", SearchOption.AllDirectories)).ToList();
            Assert.NotEmpty(xamls);

            int found = 0;
            foreach (var xaml in xamls)
            {
                string text = File.ReadAllText(xaml);
                // Maps each xmlns prefix to its CLR namespace; ToDictionary throws if a file
                // declares the same prefix twice.
                var namespaces = Regex.Matches(text, @"xmlns:(\w+)=""clr-namespace:([\w.]+)").Cast<Match>()
                    .ToDictionary(m => m.Groups[1].Value, m => m.Groups[2].Value);
                foreach (Match use in Regex.Matches(text, @"\{x:Static (\w+):(\w+)\.(\w+)\}"))
                {
                    string typeName = namespaces[use.Groups[1].Value] + "." + use.Groups[2].Value;
                    // Single fails unless exactly one loaded assembly defines the type.
                    var type = assemblies.Select(a => a.GetType(typeName)).Single(t => t != null);
                    const BindingFlags flags = BindingFlags.Public | BindingFlags.Static;
                    string member = use.Groups[3].Value;
                    Assert.True(type.IsPublic && (type.GetProperty(member, flags) != null || type.GetField(member, flags) != null),
                        Path.GetFileName(xaml) + ": " + use.Value);
                    found++;
                }
            }
            // The count guard stops the test from passing when the patterns match nothing.
            Assert.True(found > 300, found.ToString());
        }
    }
}
