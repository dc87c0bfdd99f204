/*
 * Stores and reads test orders through Entity Framework, opening a new LANDENEXEntities context in each
 * method with the connection string fetched once in the constructor. Writes copy fields from an
 * LANDENEXOrder onto an Order entity through MapFromLANDENEXOrder. Reads turn entities back into LANDENEXOrder
 * objects through MapFromOrder and build the list before the context is disposed. Each write
 * method commits its changes with one SaveChanges.
 */
using System.Collections.Generic;
using ElsaFen.LANDENEX.CommonFunctions;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Model.DBContextOperationContracts;
using System.Linq;

namespace ElsaFen.LANDENEX.Schemas
{
  public class OrderDBContext : IOrderDBContext
  {
    private readonly string connectionString;

    public OrderDBContext()
    {
      connectionString = ConnectionStringHelper.ConnectionString("LANDENEXModel", "LANDENEX");
    }

    public void SaveOrder(LANDENEXOrder landenexOrder)
    {
      using (var entities = new LANDENEXEntities(connectionString))
      {
        Order request = new Order();
        MapFromLANDENEXOrder(request, landenexOrder);
        entities.AddToOrders(request);
        entities.SaveChanges();
      }
    }

    public void UpdateOrder(LANDENEXOrder landenexOrder)
    {
      using (var entities = new LANDENEXEntities(connectionString))
      {
        // First throws if no order has this id, so updating an unknown order fails rather than
        // inserting one.
        Order order = entities.Orders.First(o => o.OrderID == landenexOrder.Id);
        MapFromLANDENEXOrder(order, landenexOrder);
        entities.SaveChanges();
      }
    }

    public IEnumerable<LANDENEXOrder> GetOrdersByLANDENEXPatientId(long landenexPatientID)
    {
      using (var entities = new LANDENEXEntities(connectionString))
      {
        // The method group makes Select run in memory after the SQL filter, and ToList maps every
        // row while the context is still open, because MapFromOrder reads order.Patient.
        return entities.Orders.Where(o => o.PatientID == landenexPatientID).Select(MapFromOrder).ToList();
      }
    }

    public IEnumerable<LANDENEXOrder> GetOrders()
    {
      using (var entities = new LANDENEXEntities(connectionString))
      {
        return entities.Orders.Select(MapFromOrder).ToList();
      }
    }

    public bool DeleteOrders(IEnumerable<int> landenexOrderIds)
    {
      using (var entities = new LANDENEXEntities(connectionString))
      {
        foreach (var landenexOrderId in landenexOrderIds)
        {
          // A missing id throws here before SaveChanges runs, so none of the orders is deleted.
          Order currentOrder = entities.Orders.First(o => o.OrderID == landenexOrderId);
          entities.Orders.DeleteObject(currentOrder);
        }
        // An empty id list changes nothing, so this returns false.
        return entities.SaveChanges() > 0;
      }
    }

    private LANDENEXOrder MapFromOrder(Order order)
    {
      return new LANDENEXOrder
      {
        Id = order.OrderID,
        LANDENEXPatientId = order.PatientID,
        StudyReference = order.StudyReference,
        ExternalPatientId = order.Patient.ExternalPatientID,
        OrderExpiry = order.OrderExpiry,
        OrderDate = order.OrderDate,
        InterpretingPhysicianId = order.InterpretingPhysicianID,
        ReferringPhysicianId = order.ReferringPhysicianID,
        ReasonForTest = order.ReasonForTest,
        SiteNumber = order.SiteNumber,
        StudyNumber = order.StudyNumber,
        Note1 = order.Note1,
        Note2 = order.Note2
      };
    }

    /// <summary>
    /// OrderID and ExternalPatientId are never copied, so SaveOrder leaves the key unset and
    /// UpdateOrder keeps the key it loaded.
    /// </summary>
    private void MapFromLANDENEXOrder(Order order, LANDENEXOrder landenexOrder)
    {
      order.PatientID = landenexOrder.LANDENEXPatientId;
      order.StudyReference = landenexOrder.StudyReference;
      order.OrderDate = landenexOrder.OrderDate;
      order.OrderExpiry = landenexOrder.OrderExpiry;
      order.InterpretingPhysicianID = landenexOrder.InterpretingPhysicianId;
      order.ReferringPhysicianID = landenexOrder.ReferringPhysicianId;
      order.ReasonForTest = landenexOrder.ReasonForTest;
      order.SiteNumber = landenexOrder.SiteNumber;
      order.StudyNumber = landenexOrder.StudyNumber;
      order.Note1 = landenexOrder.Note1;
      order.Note2 = landenexOrder.Note2;
    }

  }
}
