/*
 * Checks that CompareObjects, run on a physician detail and its clone with one nested name edited,
 * reports exactly that change under the dotted member path. Nothing is reported for members the
 * clone leaves as they were, such as the medication list.
 */
using System.Linq;
using System.Xml.Linq;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.DifferenceEngine;
using Xunit;

namespace ElsaFen.LANDENEX.Tests.DifferenceEngine
{
    public class PhysicianAuditTests
    {
        [Fact]
        public void Physician_audit_lists_a_changed_physician_name_and_not_a_null_versus_empty_medication_list()
        {
            var saved = new LandenexPhysicianDetail();
            saved.ReferringPhysician.LastName = "Kim";
            var edited = saved.Clone();
            edited.ReferringPhysician.LastName = "Lee";

            XElement fields = new CompareObjects().GetDifferenceinXML(saved, edited);

            var field = fields.Elements("Field").Single();
            Assert.Equal(new[] { "ReferringPhysician.LastName", "Kim", "Lee" }, field.Attributes().Select(a => a.Value));
        }
    }
}
