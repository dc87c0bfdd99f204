/*
 * Patient section of a 6310 file, written by PatientWriter. The constructor creates the list
 * properties, which have no setters, so they are never null on a new instance and entries are
 * added in place. TreatmentDate holds both the date and the time of treatment, and PatientWriter
 * emits them as two separate fields.
 */
using System;
using System.Collections.Generic;
using ElsaFen.LANDENEX.GDTProtocol.Models;

namespace ElsaFen.LANDENEX.GDTProtocol.GDT6310
{
    public class Patient
    {
        public Patient()
        {
            CurrentDiagnoses = new List<string>();
            Results = new List<string>();
            ThirdPartyResults = new List<string>();
            Comments = new List<string>();
            ResultTexts = new List<string>();
        }

        public string Id { get; set; }
        public string AdditionalName { get; set; }
        public string Name { get; set; }
        public string FirstName { get; set; }
        public DateTime? BirthDate { get; set; }
        public string Title { get; set; }
        public string InsuranceNumber { get; set; }
        public string Residence { get; set; }
        public string Street { get; set; }
        public InsuranceStatus? InsuranceStatus { get; set; }
        public Gender? Gender { get; set; }
        public float? HeightInCm { get; set; }
        public float? WeightInKg { get; set; }
        public string FirstLanguage { get; set; }
        public string MethodSpecificField { get; set; }
        public DateTime? TreatmentDate { get; set; }
        public List<string> CurrentDiagnoses { get; }
        public List<string> Results { get; }
        public List<string> ThirdPartyResults { get; }
        public List<string> Comments { get; }
        /// <summary>
        /// Result texts are written through ResultTextWriter, which splits each entry into
        /// 60-character parts rather than writing it as one field.
        /// </summary>
        public List<string> ResultTexts { get; }
    }
}
