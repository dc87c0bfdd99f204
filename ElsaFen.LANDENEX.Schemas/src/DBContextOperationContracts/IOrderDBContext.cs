/*
 * Contract of the worklist-order context. The models (Model) reach the database through it without
 * depending on the Entity Framework contexts of this assembly.
 */
using System.Collections.Generic;
using ElsaFen.LANDENEX.DataComponents;

namespace ElsaFen.LANDENEX.Model.DBContextOperationContracts
{
    public interface IOrderDBContext
    {
        void SaveOrder(LANDENEXOrder landenexOrder);
        void UpdateOrder(LANDENEXOrder landenexOrder);
        IEnumerable<LANDENEXOrder> GetOrdersByLANDENEXPatientId(long landenexPatientID);
        IEnumerable<LANDENEXOrder> GetOrders();
        bool DeleteOrders(IEnumerable<int> landenexOrderIds);
    }
}
