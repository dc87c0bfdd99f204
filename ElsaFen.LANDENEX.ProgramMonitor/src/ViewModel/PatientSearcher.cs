/*
 * Fills the standard tab from the database when the patient ID box or the study reference box
 * changes. The view reports edits through PatientIdChanged and StudyRefChanged, then calls the
 * matching Execute method. Each Execute returns at once unless its flag is set, and it clears the
 * flag before searching. A hit by patient ID also fills an empty study reference from that
 * patient's orders, and a hit by study reference writes the patient ID back. In both cases the
 * other box's flag is cleared, so the value written by code does not start a second search.
 * Database calls run through Task.Run, and both boxes and the programming button stay disabled
 * between BeginSearch and EndSearch.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Domain.Orders.Models;
using ElsaFen.LANDENEX.Domain.Orders.Services;
using ElsaFen.LANDENEX.Domain.Patients.Models;

namespace ElsaFen.LANDENEX.ProgramMonitor.ViewModel
{
    /// <summary>
    /// Looks a patient up by patient ID or by study reference and fills the standard tab with it.
    /// A search runs only when its box was edited since the last search of that box.
    /// </summary>
    public class PatientSearcher
    {
        private readonly IStandardViewModel _viewModel;
        private readonly IPatientModel _patientModel;
        private readonly IOrderModel _orderModel;
        private bool _isPatientIdChanged;
        private bool _isStudyRefChanged;

        public PatientSearcher(IStandardViewModel viewModel, IPatientModel patientModel, IOrderModel orderModel)
        {
            _viewModel = viewModel;
            _patientModel = patientModel;
            _orderModel = orderModel;
        }

        public void PatientIdChanged()
        {
            _isPatientIdChanged = true;
        }

        public void StudyRefChanged()
        {
            _isStudyRefChanged = true;
        }

        public async Task ExecuteSearchByPatientId()
        {
            if (!_isPatientIdChanged)
            {
                return;
            }
            // The flag is cleared before any await, so a repeated call for the same edit returns
            // immediately.
            _isPatientIdChanged = false;

            string patientId = (_viewModel.PatientId ?? string.Empty).Trim();
            // An empty or whitespace ID unlocks the fields without querying.
            if (patientId.Length == 0)
            {
                ClearPatient();
                return;
            }

            BeginSearch();
            try
            {
                // The lookup runs on the thread pool. The continuation resumes on the caller's
                // context, which is where _viewModel is updated.
                LANDENEXPatient patient = await Task.Run(() => _patientModel.GetPatientByExternalId(patientId));
                if (patient == null)
                {
                    // With no match, the key is reset to 0 and the name fields are unlocked for a
                    // new patient; names already typed are kept.
                    ClearPatient();
                    return;
                }

                FillPatient(patient);
                // An existing study reference is never overwritten by the order lookup.
                if (string.IsNullOrEmpty(_viewModel.StudyReference))
                {
                    // ToList runs inside Task.Run, so the query executes on the background thread
                    // rather than lazily later.
                    IEnumerable<LANDENEXOrder> orders = await Task.Run(() => _orderModel.GetOrdersByExternalPatientId(patientId).ToList());
                    LANDENEXOrder order = SelectOrder(orders);
                    if (order != null)
                    {
                        _viewModel.StudyReference = IncrementalDefaultStudyReferenceGenerator.GetDisplayedStudyReference(order.StudyReference);
                        // The reference was written by code, so no search by study reference is
                        // left pending for it.
                        _isStudyRefChanged = false;
                    }
                }
            }
            finally
            {
                // The boxes and the programming button are re-enabled even if a lookup throws.
                EndSearch();
            }
        }

        public async Task ExecuteSearchByStudyRef()
        {
            if (!_isStudyRefChanged)
            {
                return;
            }
            _isStudyRefChanged = false;

            string studyReference = (_viewModel.StudyReference ?? string.Empty).Trim();
            // An empty study reference does nothing, and unlike the patient ID path the patient
            // fields stay as they are.
            if (studyReference.Length == 0)
            {
                return;
            }

            BeginSearch();
            try
            {
                List<LANDENEXOrder> orders = await Task.Run(() => _orderModel.GetOrdersByStudyReference(studyReference).ToList());
                LANDENEXOrder order = SelectOrder(orders);
                // With no matching order, the patient fields stay as they are.
                if (order == null)
                {
                    return;
                }

                // The patient is fetched by the order's LANDENEX key, not by an external ID.
                LANDENEXPatient patient = await Task.Run(() => _patientModel.GetPatientByLandenexPatientID(order.LANDENEXPatientId));
                if (patient != null)
                {
                    FillPatient(patient);
                    _viewModel.PatientId = patient.ExternalPatientId;
                    _isPatientIdChanged = false;
                }
            }
            finally
            {
                EndSearch();
            }
        }

        private LANDENEXOrder SelectOrder(IEnumerable<LANDENEXOrder> orders)
        {
            // A null or empty result gives null, a single order is taken directly, and with
            // several orders the view model chooses one through GetSelectedOrder.
            List<LANDENEXOrder> list = orders == null ? new List<LANDENEXOrder>() : orders.ToList();
            if (list.Count == 0)
            {
                return null;
            }
            return list.Count == 1 ? list[0] : _viewModel.GetSelectedOrder(list);
        }

        private void FillPatient(LANDENEXPatient patient)
        {
            // A non-zero key marks the tab as holding a stored patient; ClearPatient resets it to
            // 0.
            _viewModel.LandenexPatientId = patient.LandenexPatientID;
            _viewModel.PatientFirstName = patient.PatientFirstName;
            _viewModel.PatientMiddleName = patient.PatientMiddleName;
            _viewModel.PatientLastName = patient.PatientLastName;
            _viewModel.DateOfBirth = patient.BirthDate;
            // A patient from the database keeps its stored name and birth date.
            _viewModel.AreFieldsEnabled = false;
            _viewModel.DisableCheckPatientButton();
        }

        private void ClearPatient()
        {
            // Only the key and the enabled states are reset; the name and birth date fields keep
            // their text.
            _viewModel.LandenexPatientId = 0;
            _viewModel.AreFieldsEnabled = true;
            _viewModel.EnableCheckPatientButton();
        }

        private void BeginSearch()
        {
            _viewModel.IsPatientIdFieldEnabled = false;
            _viewModel.IsStudyRefFieldEnabled = false;
            _viewModel.DisableProgrammingButton();
        }

        private void EndSearch()
        {
            _viewModel.IsPatientIdFieldEnabled = true;
            _viewModel.IsStudyRefFieldEnabled = true;
            _viewModel.EnableProgrammingButton();
        }
    }
}
