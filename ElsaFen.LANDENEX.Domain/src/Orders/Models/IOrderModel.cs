/*
 * Declares saving, updating, looking up and deleting orders, and lists two device actions. Orders
 * can be found by internal patient id plus study reference, or by external patient id, study
 * reference or patient id alone.
 */
using System.Collections.Generic;
using ElsaFen.LANDENEX.DataComponents;

namespace ElsaFen.LANDENEX.Domain.Orders.Models
{
    public enum DeviceAction
    {
        ProgramDevice,
        InformUser
    }

    public interface IOrderModel
    {
        void SaveOrder(LANDENEXOrder landenexOrder);
        void UpdateOrder(LANDENEXOrder landenexOrder);
        LANDENEXOrder GetOrder(long landenexPatientId, string studyReference);
        IEnumerable<LANDENEXOrder> GetOrdersByExternalPatientId(string externalPatientId);
        IEnumerable<LANDENEXOrder> GetOrdersByStudyReference(string studyReference);
        IEnumerable<LANDENEXOrder> GetOrdersByPatientId(long patientId);
        bool DeleteOrders(IEnumerable<int> landenexOrderIds);
    }
}
