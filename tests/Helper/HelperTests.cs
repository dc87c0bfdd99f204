/*
 * Checks helpers shared across the program: XML round trips under a chosen root element, password
 * hashing and the recognition of stored hashes, and group-name mapping. It also checks enum rules
 * other code relies on: aliases share descriptions, stored names parse case-insensitively to the
 * values tested elsewhere, and defaults are as expected.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.Helper.Password;
using Xunit;

namespace ElsaFen.LANDENEX.Tests.Helper
{
    public class HelperTests
    {
        /// <summary>
        /// Public as well as nested, since XmlSerializer only handles public types; the enum
        /// property checks that a delimiter value survives the round trip too.
        /// </summary>
        public class Section
        {
            public string Name { get; set; }

            public int Count { get; set; }

            public ExportDelimeters Delimiter { get; set; }
        }

        [Fact]
        public void XMLSerializer_writes_under_the_given_root_and_reads_it_back()
        {
            var xml = XMLSerializer.Serialize(new Section { Name = "a<b", Count = 3, Delimiter = ExportDelimeters.Tab }, "Export")
                .CreateNavigator().InnerXml;

            // The root element carries the given name, and no namespace declarations are written.
            Assert.StartsWith("<Export>", xml);
            Assert.DoesNotContain("xmlns", xml);
            var back = xml.Deserialize<Section>("Export");
            Assert.Equal("a<b", back.Name);
            Assert.Equal(3, back.Count);
            Assert.Equal(ExportDelimeters.Tab, back.Delimiter);
            // Empty input gives null rather than an exception, while a document under another root
            // name throws.
            Assert.Null(XMLSerializer.Deserialize<Section>(string.Empty, "Export"));
            Assert.ThrowsAny<InvalidOperationException>(() => xml.Deserialize<Section>("Report"));
        }

        [Fact]
        public void PasswordStorage_verifies_only_the_password_it_hashed()
        {
            var hash = PasswordStorage.CreateHash("enable");

            Assert.True(PasswordStorage.IsPasswordAlreadyHashed(hash));
            Assert.True(PasswordStorage.VerifyPassword("enable", hash));
            Assert.False(PasswordStorage.VerifyPassword("Enable", hash));
            // Two hashes of one password differ, so stored hashes can't be compared with each
            // other; only VerifyPassword tells whether a password matches.
            Assert.NotEqual(hash, PasswordStorage.CreateHash("enable"));
        }

        [Theory]
        [InlineData("enable")]
        [InlineData("")]
        [InlineData("sha1:64000:18:notbase64!:AAAA")]
        [InlineData("sha1:x:18:AAAA:AAAA")]
        [InlineData("md5:64000:3:AAAA:AAAA")]
        public void PasswordStorage_treats_other_values_as_not_hashed(string stored)
        {
            // The last three values each spoil a colon-separated field of an otherwise hash-shaped
            // string; they must be reported as not hashed and fail verification without throwing.
            Assert.False(PasswordStorage.IsPasswordAlreadyHashed(stored));
            Assert.False(PasswordStorage.VerifyPassword("enable", stored));
        }

        [Theory]
        [InlineData(null, "Unassigned")]
        [InlineData(" unassigned ", "Unassigned")]
        [InlineData("Cardiology", "Cardiology")]
        public void GroupsDto_maps_a_group_name_to_its_pair(string name, string key)
        {
            // Null and a padded, lower-case "unassigned" both fall back to the Unassigned key;
            // other names keep their own.
            Assert.Equal(key, GroupsDto.GetGroupKeyValuePair(name).Key);
        }

        [Theory]
        [InlineData(typeof(LANDENEXEvent))]
        [InlineData(typeof(AuditableEvent))]
        [InlineData(typeof(InterpretiveSummaryOptions))]
        [InlineData(typeof(GenderEnum))]
        public void Every_name_of_a_value_carries_the_description_of_the_name_it_prints_as(Type enumType)
        {
            foreach (var field in enumType.GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                // When several names share a value, ToString prints only one of them, so each
                // alias must carry that name's description or the text shown would depend on which
                // name got written.
                var printed = enumType.GetField(field.GetValue(null).ToString());
                Assert.Equal(Description(printed), Description(field));
            }
        }

        [Theory]
        [InlineData(typeof(UserStatus), "PasswordReset", "ResetPassword")]
        [InlineData(typeof(BrachialBPStandard), "JNC7_AHA", "JNC7AHA")]
        [InlineData(typeof(UnitEnum), "Cmkg", "cm")]
        [InlineData(typeof(AuditableEvent), "UserNameAdded", "UserAddedByAdministrator")]
        public void Names_stored_by_callers_parse_to_the_value_other_callers_test(Type enumType, string stored, string tested)
        {
            // The stored name is parsed ignoring case, which the UnitEnum pair needs.
            Assert.Equal(Enum.Parse(enumType, tested), Enum.Parse(enumType, stored, true));
        }

        [Fact]
        public void A_reading_without_a_known_type_counts_as_an_interval_reading()
        {
            ReadingType type;
            Assert.False(Enum.TryParse(string.Empty, out type));
            // A failed TryParse leaves the default value, so IntervalReading must be the zero
            // member.
            Assert.Equal(ReadingType.IntervalReading, type);
            Assert.Equal(2, Enum.GetValues(typeof(Role)).Length);
        }

        private static string Description(FieldInfo field)
        {
            // Gives null when there is no DescriptionAttribute, so two undescribed names compare
            // equal.
            return field.GetCustomAttributes(typeof(DescriptionAttribute), false)
                .Cast<DescriptionAttribute>().Select(d => d.Description).FirstOrDefault();
        }
    }
}
