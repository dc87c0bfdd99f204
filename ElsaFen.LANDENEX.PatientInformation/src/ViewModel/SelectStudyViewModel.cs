/*
 * Shows a list of orders to choose from and keeps the chosen one. The constructor wraps each order
 * in an OrderDTO for display while keeping the original orders. SetSelectedOrder then finds the
 * original order by id. Closing through DoNotUseOrderCommand leaves SelectedOrder unset.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using ElsaFen.LANDENEX.Domain.Orders.Services;
using ElsaFen.LANDENEX.ViewModelHelper;
using ElsaFen.LANDENEX.DataComponents;

namespace ElsaFen.LANDENEX.PatientInformation.ViewModel
{
    public class SelectStudyViewModel : ViewModelBase
    {
        private ObservableCollection<OrderDTO> _orders;
        /// <summary>
        /// Original orders, kept so SetSelectedOrder returns the full record rather than the
        /// display copy.
        /// </summary>
        private readonly IEnumerable<LANDENEXOrder> _landenexOrders;

        public SelectStudyViewModel(IEnumerable<LANDENEXOrder> orders)
        {
            _landenexOrders = orders;
            CreateOrderDTO(orders);
            DoNotUseOrderCommand = new RelayCommand(c =>
            {
                ExecuteClose();
            });
        }

        public ObservableCollection<OrderDTO> Orders
        {
            get { return _orders; }
            set { SetProperty(ref _orders, value, () => Orders); }
        }

        public RelayCommand DoNotUseOrderCommand { get; set; }

        public LANDENEXOrder SelectedOrder { get; private set; }

        /// <summary>
        /// The orders sequence is enumerated here and again by SetSelectedOrder.
        /// </summary>
        private void CreateOrderDTO(IEnumerable<LANDENEXOrder> orders)
        {
            _orders = new ObservableCollection<OrderDTO>(orders.Select(o => new OrderDTO(o.Id, o.ExternalPatientId, o.StudyReference, o.OrderDate, o.OrderExpiry)));
        }

        public void ExecuteClose()
        {
            RaiseClose(null, new EventArgs());
        }

        /// <summary>
        /// First throws InvalidOperationException when no order has the id, and SelectedOrder then
        /// keeps its previous value.
        /// </summary>
        public void SetSelectedOrder(int orderId)
        {
            SelectedOrder = _landenexOrders.First(o => o.Id == orderId);
        }

        /// <summary>
        /// Read-only display copy of an order; StudyReference holds the value returned by
        /// GetDisplayedStudyReference, not the text that was passed in.
        /// </summary>
        public class OrderDTO
        {
            public OrderDTO(int orderId, string externalPatientId, string studyReference, string orderDate, string orderExpiry)
            {
                OrderId = orderId;
                ExternalPatientId = externalPatientId;
                StudyReference = IncrementalDefaultStudyReferenceGenerator.GetDisplayedStudyReference(studyReference);
                OrderDate = orderDate;
                OrderExpiry = orderExpiry;
            }

            public int OrderId { get; }
            public string ExternalPatientId { get; }
            public string StudyReference { get; }
            public string OrderDate { get; }
            public string OrderExpiry { get; }
        }
    }
}
