/*
 * Declares the members a view must expose: patient identity and study-reference text, flags that
 * enable editing of those fields, calls that switch the check-patient and programming buttons on
 * or off, and a way to choose one order from several.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Ink;
using ElsaFen.LANDENEX.DataComponents;

namespace ElsaFen.LANDENEX.ProgramMonitor.ViewModel
{
    public interface IStandardViewModel
    {
        long LandenexPatientId { set; get; }
        String PatientId { set; get; }
        String StudyReference { get; set; }
        String DateOfBirth { set; get; }
        String PatientLastName { set; get; }
        String PatientMiddleName { set; get; }
        String PatientFirstName { set; get; }
        String CheckPatientButtonText { set; get; }
        /// <summary>
        /// Separate from the patient-ID and study-reference flags below, so those two fields can be
        /// enabled independently of the rest.
        /// </summary>
        bool AreFieldsEnabled { set; get; }
        bool IsPatientIdFieldEnabled { set; get; }
        bool IsStudyRefFieldEnabled { set; get; }
        
        void DisableCheckPatientButton();
        void DisableProgrammingButton();
        void EnableCheckPatientButton();
        void EnableProgrammingButton();

        /// <summary>
        /// Returns the order chosen from the given sequence; implementations decide how the choice
        /// is made.
        /// </summary>
        LANDENEXOrder GetSelectedOrder(IEnumerable<LANDENEXOrder> orders);
    }
}
