/*
 * Patient section of a 6311 file; the birth, treatment and reading dates are nullable, so a date
 * absent from the file stays null rather than DateTime.MinValue.
 */
using System;
using ElsaFen.LANDENEX.GDTProtocol.Models;

namespace ElsaFen.LANDENEX.GDTProtocol.GDT6311
{
    public class Patient
    {
        public string Id { get; set; }
        public string AdditionalName { get; set; }
        public string Name { get; set; }
        public string FirstName { get; set; }
        public DateTime? BirthDate { get; set; }
        public string Title { get; set; }
        public DateTime? TreatmentDate { get; set; }
        public string MethodSpecificField { get; set; }
        public DateTime? ReadingDate { get; set; }
    }
}
