/*
 * Tests how PatientSearcher fills the programming form from a patient ID or a study reference.
 * Form records field values, button states and how often the user was asked to pick an order.
 * Store acts as both the patient model and the order model and counts patient look-ups. A search
 * only queries the store after PatientIdChanged or StudyRefChanged has marked the box as edited.
 * When several orders share a reference, the searcher asks the form to pick one, and values the
 * searcher writes itself are not searched again.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Domain.Orders.Models;
using ElsaFen.LANDENEX.Domain.Patients.Models;
using ElsaFen.LANDENEX.ProgramMonitor.ViewModel;
using Xunit;

namespace ElsaFen.LANDENEX.Tests.ProgramMonitor
{
    public class PatientSearcherTests
    {
        private class Form : IStandardViewModel
        {
            public long LandenexPatientId { get; set; }
            public string PatientId { get; set; }
            public string StudyReference { get; set; }
            public string DateOfBirth { get; set; }
            public string PatientLastName { get; set; }
            public string PatientMiddleName { get; set; }
            public string PatientFirstName { get; set; }
            public string CheckPatientButtonText { get; set; }
            public bool AreFieldsEnabled { get; set; } = true;
            public bool IsPatientIdFieldEnabled { get; set; } = true;
            public bool IsStudyRefFieldEnabled { get; set; } = true;
            /// <summary>
            /// These fields record what the searcher enabled or disabled last, so the tests can
            /// check each button's state.
            /// </summary>
            public bool CheckEnabled = true, ProgramEnabled = true;
            public int SelectCalls;
            public void DisableCheckPatientButton() { CheckEnabled = false; }
            public void DisableProgrammingButton() { ProgramEnabled = false; }
            public void EnableCheckPatientButton() { CheckEnabled = true; }
            public void EnableProgrammingButton() { ProgramEnabled = true; }
            /// <summary>
            /// Plays the user's choice by always taking the last order, and counts how many times
            /// the searcher had to ask.
            /// </summary>
            public LANDENEXOrder GetSelectedOrder(IEnumerable<LANDENEXOrder> orders) { SelectCalls++; return orders.Last(); }
        }

        private class Store : IPatientModel, IOrderModel
        {
            public List<LANDENEXPatient> Patients = new List<LANDENEXPatient>();
            public List<LANDENEXOrder> Orders = new List<LANDENEXOrder>();
            /// <summary>
            /// Counts both ways of reading a patient, which lets the tests tell whether a search
            /// touched the store at all.
            /// </summary>
            public int Lookups;
            public LANDENEXPatient GetPatientByExternalId(string id) { Lookups++; return Patients.FirstOrDefault(p => p.ExternalPatientId == id); }
            public LANDENEXPatient GetPatientByLandenexPatientID(long id) { Lookups++; return Patients.FirstOrDefault(p => p.LandenexPatientID == id); }
            public IEnumerable<LANDENEXOrder> GetOrdersByExternalPatientId(string id) { return Orders.Where(o => o.ExternalPatientId == id); }
            public IEnumerable<LANDENEXOrder> GetOrdersByStudyReference(string r) { return Orders.Where(o => o.StudyReference == r); }
            public long CreateOrSavePatient(LANDENEXPatient p) { throw new System.NotSupportedException(); }
            public bool SavePatient(LANDENEXPatientProgram p) { throw new System.NotSupportedException(); }
            public bool IsPatientInUse(long id) { throw new System.NotSupportedException(); }
            public bool IsExternalPatientIdUnique(long id, string p) { throw new System.NotSupportedException(); }
            public Collection<string> GetReasonsForTest() { throw new System.NotSupportedException(); }
            public IEnumerable<string> GetGroupNames() { throw new System.NotSupportedException(); }
            public void SaveOrder(LANDENEXOrder o) { throw new System.NotSupportedException(); }
            public void UpdateOrder(LANDENEXOrder o) { throw new System.NotSupportedException(); }
            public LANDENEXOrder GetOrder(long id, string r) { throw new System.NotSupportedException(); }
            public IEnumerable<LANDENEXOrder> GetOrdersByPatientId(long id) { throw new System.NotSupportedException(); }
            public bool DeleteOrders(IEnumerable<int> ids) { throw new System.NotSupportedException(); }
        }

        private static Store NewStore()
        {
            var store = new Store();
            // The birth date is stored as plain digits, and the search copies it to DateOfBirth
            // without change.
            store.Patients.Add(new LANDENEXPatient { LandenexPatientID = 7, ExternalPatientId = "P-1", PatientFirstName = "Ann", PatientLastName = "Lee", BirthDate = "01021960" });
            return store;
        }

        [Fact]
        public void SearchByPatientIdFillsPatientAndItsOnlyStudyReference()
        {
            var store = NewStore();
            store.Orders.Add(new LANDENEXOrder { Id = 1, LANDENEXPatientId = 7, ExternalPatientId = "P-1", StudyReference = "S-9" });
            // The spaces around the ID show that the search trims it before the look-up, because
            // the patient is stored as "P-1".
            var form = new Form { PatientId = " P-1 " };
            var searcher = new PatientSearcher(form, store, store);

            // Without this call the search does nothing, as the unedited case below shows.
            searcher.PatientIdChanged();
            searcher.ExecuteSearchByPatientId().Wait();

            Assert.Equal(7, form.LandenexPatientId);
            Assert.Equal("Lee", form.PatientLastName);
            Assert.Equal("01021960", form.DateOfBirth);
            Assert.Equal("S-9", form.StudyReference);
            Assert.False(form.AreFieldsEnabled);
            Assert.False(form.CheckEnabled);
            Assert.True(form.ProgramEnabled && form.IsPatientIdFieldEnabled && form.IsStudyRefFieldEnabled);
            // The patient has exactly one order, so its reference is filled in without asking the
            // form to choose.
            Assert.Equal(0, form.SelectCalls);
        }

        [Theory]
        [InlineData(false, "P-1", 0)]  // box not edited: no look-up at all
        [InlineData(true, "   ", 0)]   // blank ID: cleared without a look-up
        [InlineData(true, "P-404", 1)] // unknown ID: patient cleared, fields open for a new one
        public void SearchByPatientIdWithoutAKnownPatient(bool edited, string patientId, int lookups)
        {
            var store = NewStore();
            // The preset ID 3 and the disabled fields show what an edited search changes. It
            // resets the ID to 0 and opens the fields, even for a blank ID, which is cleared
            // without any look-up.
            var form = new Form { PatientId = patientId, LandenexPatientId = 3, AreFieldsEnabled = false };
            var searcher = new PatientSearcher(form, store, store);
            if (edited) searcher.PatientIdChanged();

            searcher.ExecuteSearchByPatientId().Wait();

            Assert.Equal(lookups, store.Lookups);
            Assert.Equal(edited ? 0 : 3, form.LandenexPatientId);
            Assert.Equal(edited, form.AreFieldsEnabled);
        }

        [Fact]
        public void SearchByStudyRefAsksWhichOrderAndLoadsItsPatient()
        {
            var store = NewStore();
            store.Orders.Add(new LANDENEXOrder { Id = 1, LANDENEXPatientId = 99, StudyReference = "S-1" });
            // Both orders have reference S-1. Form picks the last one, Id 2, whose patient 7
            // exists in the store, unlike patient 99 on the first order.
            store.Orders.Add(new LANDENEXOrder { Id = 2, LANDENEXPatientId = 7, StudyReference = "S-1" });
            var form = new Form { StudyReference = "S-1" };
            var searcher = new PatientSearcher(form, store, store);

            searcher.StudyRefChanged();
            searcher.ExecuteSearchByStudyRef().Wait();
            searcher.ExecuteSearchByPatientId().Wait(); // the ID set by the search is not searched again

            Assert.Equal(1, form.SelectCalls);
            Assert.Equal("P-1", form.PatientId);
            Assert.Equal("Ann", form.PatientFirstName);
            // Only one look-up is counted, because the patient ID written by the study-reference
            // search does not count as an edit.
            Assert.Equal(1, store.Lookups);
        }

        [Fact]
        public void GeneratedStudyReferenceIsNotShown()
        {
            var store = NewStore();
            // The order has no patient number, only the external ID. The patient is still loaded
            // through "P-1", while this reference is kept out of the form.
            store.Orders.Add(new LANDENEXOrder { Id = 1, ExternalPatientId = "P-1", StudyReference = "FgDxPvccwCpAyPAd1" });
            var form = new Form { PatientId = "P-1" };
            var searcher = new PatientSearcher(form, store, store);

            searcher.PatientIdChanged();
            searcher.ExecuteSearchByPatientId().Wait();

            Assert.Null(form.StudyReference);
            Assert.Equal(7, form.LandenexPatientId);
        }
    }
}
