/*
 * Turns patient details into an order. When the patient carries at least one order field and is
 * known, the order for that patient and study reference is updated in place, or created and saved,
 * through the order model. The returned Result tells the caller whether to program the device or
 * inform the user, and it holds the order when one was written.
 */
using System;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Domain.Helpers;
using ElsaFen.LANDENEX.Domain.Orders.Models;

namespace ElsaFen.LANDENEX.Domain.Orders.Services
{
    public class OrderService
    {
        private readonly IOrderModel _orderModel;
        private readonly IIncrementalDefaultStudyReferenceGenerator _studyReferenceGenerator;

        public OrderService(IOrderModel orderModel, IIncrementalDefaultStudyReferenceGenerator studyReferenceGenerator)
        {
            _orderModel = orderModel;
            _studyReferenceGenerator = studyReferenceGenerator;
        }

        public class Result
        {
            public Result(DeviceAction deviceAction, LANDENEXOrder order)
            {
                DeviceAction = deviceAction;
                Order = order;
            }

            public DeviceAction DeviceAction { get; }
            public LANDENEXOrder Order { get; }
        }

        /// <summary>
        /// The checks run in this order, so a patient with no order fields gets ProgramDevice with
        /// no order even when unknown. Only a patient with order fields but no external ID, or a
        /// LandenexPatientID of 0, gets InformUser. The lookup uses studyReference as passed, even
        /// when empty.
        /// </summary>
        public Result CreateOrUpdateOrderWithPatientInfo(LANDENEXPatient patient, string studyReference)
        {
            if (!UseAtLeastOneOrderField(patient))
            {
                return new Result(DeviceAction.ProgramDevice, null);
            }

            if(IsPatientDoesNotExist(patient))
            {
                return new Result(DeviceAction.InformUser, null);
            }

            var order = _orderModel.GetOrder(patient.LandenexPatientID, studyReference);

            if (order != null)
            {
                UpdateOrder(order, patient);
            }
            else
            {
                order = SaveNewOrder(patient, studyReference);
            }

            return new Result(DeviceAction.ProgramDevice, order);
        }

        private static bool IsPatientDoesNotExist(LANDENEXPatient patient)
        {
            return string.IsNullOrEmpty(patient.ExternalPatientId) || patient.LandenexPatientID == 0;
        }

        /// <summary>
        /// Only the physician, reason, site, study and note fields are overwritten; the study
        /// reference, IDs and order date stay. Empty values overwrite too, so a missing physician
        /// clears the stored ID.
        /// </summary>
        private void UpdateOrder(LANDENEXOrder order, LANDENEXPatient patient)
        {
            order.InterpretingPhysicianId = GetPhysicianId(patient.InterpretingPhysician);
            order.ReferringPhysicianId = GetPhysicianId(patient.ReferringPhysician);
            order.ReasonForTest = patient.ReasonForTest;
            order.SiteNumber = patient.SiteNumber;
            order.StudyNumber = patient.StudyNumber;
            order.Note1 = patient.Note1;
            order.Note2 = patient.Note2;

            _orderModel.UpdateOrder(order);
        }

        private LANDENEXOrder SaveNewOrder(LANDENEXPatient patient, string studyReference)
        {
            // OrderDate holds the local time as text in the current culture's format.
            var order = new LANDENEXOrder
            {
                LANDENEXPatientId = patient.LandenexPatientID,
                ExternalPatientId = patient.ExternalPatientId,
                InterpretingPhysicianId = GetPhysicianId(patient.InterpretingPhysician),
                ReferringPhysicianId = GetPhysicianId(patient.ReferringPhysician),
                ReasonForTest = patient.ReasonForTest,
                SiteNumber = patient.SiteNumber,
                StudyNumber = patient.StudyNumber,
                StudyReference = GetStudyReferenceOrGenerateDefault(patient, studyReference),
                Note1 = patient.Note1,
                Note2 = patient.Note2,
                OrderDate = DateTime.Now.ToString()
            };

            _orderModel.SaveOrder(order);

            return order;
        }

        /// <summary>
        /// A null or empty reference is replaced by one the generator builds from the external
        /// patient ID; any other reference is kept as given.
        /// </summary>
        private string GetStudyReferenceOrGenerateDefault(LANDENEXPatient patient, string studyReference)
        {
            if (string.IsNullOrEmpty(studyReference))
            {
                return _studyReferenceGenerator.Generate(patient.ExternalPatientId);
            }
            return studyReference;
        }

        /// <summary>
        /// A null physician, an empty ID, or text that is not a whole number in long range, such as
        /// A12, all give null.
        /// </summary>
        private long? GetPhysicianId(LANDENEXPhysician physician)
        {
            if (long.TryParse(physician?.ID, out long physicianId))
            {
                return physicianId;
            }

            return null;
        }

        /// <summary>
        /// A physician counts when its ID text is non-empty, even if GetPhysicianId later cannot
        /// parse it and stores null.
        /// </summary>
        private bool UseAtLeastOneOrderField(LANDENEXPatient patient)
        {
            return !string.IsNullOrEmpty(patient.InterpretingPhysician?.ID)
                    || !string.IsNullOrEmpty(patient.ReferringPhysician?.ID)
                    || !string.IsNullOrEmpty(patient.ReasonForTest)
                    || !string.IsNullOrEmpty(patient.SiteNumber)
                    || !string.IsNullOrEmpty(patient.StudyNumber)
                    || !string.IsNullOrEmpty(patient.Note1)
                    || !string.IsNullOrEmpty(patient.Note2);
        }
    }
}
