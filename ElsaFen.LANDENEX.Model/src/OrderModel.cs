using System;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Domain.Orders.Models;
using System.Collections.Generic;
using System.Linq;
using ElsaFen.LANDENEX.Model.DBContextFactory;
using ElsaFen.LANDENEX.Model.DBContextOperationContracts;
using ElsaFen.LANDENEX.Domain.Patients.Models;
using ElsaFen.LANDENEX.Encrypter.Factory;
using ElsaFen.LANDENEX.Encrypter.Encrypter;

namespace ElsaFen.LANDENEX.Model
{
    /// <summary>
    /// This class contains methods which directly interact with DB for order related operation 
    /// </summary>
    public class OrderModel : IOrderModel
    {
        /// <summary>
        /// Used to access order db functionalities 
        /// </summary>
        private readonly IOrderDBContext _orderDBContext;
        private readonly IValueEncrypter _valueEncrypter;
        private readonly IObjectEncrypter _objectEncrypter;
        private readonly IPatientModel _patientModel;

        /// <summary>
        /// This method create a new instance of the order model
        /// </summary>
        /// <returns>OrderModel</returns>
        public static OrderModel Create()
        {
            IValueEncrypter databaseEncrypter = EncrypterFactory.GetDatabaseEncrypter();
            return new OrderModel(DbContextFactory.GetOrderDBContext(), databaseEncrypter, new ObjectEncrypter(databaseEncrypter), PatientModel.Create());
        }

        /// <summary>
        /// This constructor create an instance of the order model
        /// </summary>
        /// <param name="orderDBContext">An OrderDb Context</param>
        public OrderModel(IOrderDBContext orderDBContext, IValueEncrypter valueEncrypter, IObjectEncrypter objectEncrypter, IPatientModel patientModel)
        {
            _orderDBContext = orderDBContext;
            _valueEncrypter = valueEncrypter;
            _objectEncrypter = objectEncrypter;
            _patientModel = patientModel;
        }

        /// <summary>
        /// This method will insert new order record into Major Project Database
        /// </summary>
        /// <param name="landenexOrder">Order insert into database</param>
        public void SaveOrder(LANDENEXOrder landenexOrder)
        {
            if (landenexOrder == null) return;
            
            _objectEncrypter.Encrypt(landenexOrder);
            _orderDBContext.SaveOrder(landenexOrder);
            _objectEncrypter.Decrypt(landenexOrder);
        }

        /// <summary>
        /// This method will update the existing order record on major project database
        /// </summary>
        /// <param name="landenexOrder">Order to be updated</param>
        public void UpdateOrder(LANDENEXOrder landenexOrder)
        {
            if (landenexOrder == null) return;
            
            _objectEncrypter.Encrypt(landenexOrder);
            _orderDBContext.UpdateOrder(landenexOrder);
            _objectEncrypter.Decrypt(landenexOrder);
        }

        /// <summary>
        /// This method retrieved the order 
        /// using the landenex patient ID and the study reference
        /// </summary>
        /// <param name="landenexPatientId">Patient Id</param>
        /// <param name="studyReference">Study Reference</param>
        /// <returns>LANDENEXOrder Object</returns>
        public LANDENEXOrder GetOrder(long landenexPatientId, string studyReference)
        {
            LANDENEXOrder foundOrder = _orderDBContext.GetOrdersByLANDENEXPatientId(landenexPatientId)
                .FirstOrDefault(o=>string.Equals(_valueEncrypter.Decrypt(o.StudyReference), studyReference, StringComparison.OrdinalIgnoreCase));

            if (foundOrder == null) return null;

            _objectEncrypter.Decrypt(foundOrder);
            return foundOrder;
        }

        /// <summary>
        /// Gets order based on study reference
        /// </summary>
        /// <param name="studyReference">Study's Reference</param>
        /// <returns></returns>
        public IEnumerable<LANDENEXOrder> GetOrdersByStudyReference(string studyReference)
        {
            IEnumerable<LANDENEXOrder> foundOrders = _orderDBContext.GetOrders();
            foundOrders = foundOrders.Where(o => string.Equals(_valueEncrypter.Decrypt(o.StudyReference), studyReference, StringComparison.OrdinalIgnoreCase)).ToList();
            
            DecryptOrders(foundOrders);
            return foundOrders;
        }

        /// <summary>
        /// This method retrieved the orders 
        /// using the external patient ID
        /// </summary>
        /// <param name="externalPatientId">Patient external Id</param>
        /// <returns>LANDENEXOrders collection is returned</returns>
        public IEnumerable<LANDENEXOrder> GetOrdersByExternalPatientId(string externalPatientId)
        {
            var patient = _patientModel.GetPatientByExternalId(externalPatientId);
            return GetOrdersByPatientId(patient.LandenexPatientID);
        }

        /// <summary>
        /// This method retrieved the orders 
        /// using the internal patient ID
        /// </summary>
        /// <param name="patientId">Patient internal Id</param>
        /// <returns>LANDENEXOrders collection is returned</returns>
        public IEnumerable<LANDENEXOrder> GetOrdersByPatientId(long patientId)
        {
            IEnumerable<LANDENEXOrder> foundOrders = _orderDBContext.GetOrdersByLANDENEXPatientId(patientId);
            DecryptOrders(foundOrders);
            return foundOrders;
        }

        private void DecryptOrders(IEnumerable<LANDENEXOrder> orders)
        {
            foreach (var order in orders)
            {
                _objectEncrypter.Decrypt(order);
            }
        }

        /// <summary>
        /// This method will delete the specified orders
        /// </summary>
        /// <param name="landenexOrderIds">Orders to be deleted</param>
        public bool DeleteOrders(IEnumerable<int> landenexOrderIds)
        {
            return _orderDBContext.DeleteOrders(landenexOrderIds);
        }
    }
}
