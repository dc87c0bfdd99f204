/*
 * Shows a patient's orders as checkable rows and deletes the checked ones. The constructor copies
 * each order of the selected patient into an OrderItem, and the view binds to Orders and to each
 * row's IsSelected. DeleteOrders collects the checked ids and asks the order model to delete them.
 * Only when that call reports success does it remove the same ids from the patient through the
 * groups service and drop the rows from Orders.
 */
using System.Collections.ObjectModel;
using System.Linq;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Domain.Groups.Services;
using ElsaFen.LANDENEX.Domain.Orders.Services;
using ElsaFen.LANDENEX.Model;
using ElsaFen.LANDENEX.ViewModelHelper;

namespace ElsaFen.LANDENEX.PatientInformation.ViewModel
{
    /// <summary>
    ///     The orders of a patient with check boxes, for deleting them
    /// </summary>
    public class OrderDetailViewModel : ViewModelBase
    {
        private readonly PatientGroupsService _patientGroupsService;
        private readonly Patients _selectedPatient;

        public OrderDetailViewModel(PatientGroupsService patientGroupsService, Patients selectedPatient)
        {
            _patientGroupsService = patientGroupsService;
            _selectedPatient = selectedPatient;
            // A patient whose order list is null gets an empty grid, so Select never runs on a
            // null sequence.
            var orders = selectedPatient.Orders ?? Enumerable.Empty<LANDENEXOrder>();
            Orders = new ObservableCollection<OrderItem>(orders.Select(o => new OrderItem(o)));
        }

        public ObservableCollection<OrderItem> Orders { get; }

        /// <summary>
        ///     Deletes the checked orders from the database and from the patient
        /// </summary>
        public void DeleteOrders()
        {
            // ToList fixes the id set once, so the database delete and the patient update receive
            // the same ids.
            var orderIds = Orders.Where(o => o.IsSelected).Select(o => o.OrderId).ToList();
            // With nothing checked, neither the database nor the patient is touched.
            if (!orderIds.Any())
            {
                return;
            }

            // On a false result the patient and the grid are left as they were, and the rows stay
            // checked.
            if (OrderModel.Create().DeleteOrders(orderIds))
            {
                _patientGroupsService.RemoveOrdersFromPatientByExternalId(_selectedPatient.ActualPatientId, orderIds);
                // The checked rows are snapshotted with ToList before removal, because changing
                // Orders while enumerating a live Where over it would throw.
                foreach (var order in Orders.Where(o => o.IsSelected).ToList())
                {
                    Orders.Remove(order);
                }
            }
        }

        /// <summary>
        ///     One order row
        /// </summary>
        public class OrderItem : NotifyPropertyChangedBase
        {
            private bool _isSelected;

            public OrderItem(LANDENEXOrder order)
            {
                OrderId = order.Id;
                ExternalPatientId = order.ExternalPatientId;
                // The row keeps the study reference as the generator formats it for display, not
                // the stored value.
                StudyReference = IncrementalDefaultStudyReferenceGenerator.GetDisplayedStudyReference(order.StudyReference);
                OrderDate = order.OrderDate;
                OrderExpiry = order.OrderExpiry;
            }

            public int OrderId { get; }
            public string ExternalPatientId { get; }
            public string StudyReference { get; }
            public string OrderDate { get; }
            public string OrderExpiry { get; }

            public bool IsSelected
            {
                get { return _isSelected; }
                set { SetProperty(ref _isSelected, value, () => IsSelected); }
            }
        }
    }
}
