/*
 * Converts audit trail entries, each an XML string from AuditTrailEngine, into flat
 * LandenexAuditTrail rows. Each entry is parsed, and its root element name is matched
 * case-insensitively to an AuditableEvent. ParseAuditBody then picks a builder for that event: one
 * row per deleted patient, per edited Field or per deleted study, or a single row for patient,
 * user and logon events. GetAuditHeader supplies the user, patient and study columns that most
 * builders share. The result is null, not an empty list, when the engine returns no entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using ElsaFen.LANDENEX.AuditTrail;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Helper;

namespace ElsaFen.LANDENEX.Model
{
    /// <summary>
    /// class to handle operations related to Audit Trail.
    /// </summary>
    public class AuditTrailModel
    {
        /// <summary>
        /// Gets the audit trail records.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<LandenexAuditTrail> GetAuditTrailRecords()
        {
            try
            {
                List<LandenexAuditTrail> landenexAuditTrailRecords = null;
                IEnumerable<string> auditTrailRecords = AuditTrailEngine.Instance.GetAuditTrailRecords();
                if (auditTrailRecords != null && auditTrailRecords.Any())
                {
                    landenexAuditTrailRecords = GetLandenexAuditTrailRecords(auditTrailRecords);
                }
                return landenexAuditTrailRecords;
            }
            catch (LANDENEXDbContextException)
            {
                throw;
            }
            catch (Exception exception)
            {
                // Malformed XML, or a missing attribute in any entry, stops the whole load with a
                // LANDENEXModelException, and no partial list is returned.
                throw new LANDENEXModelException(exception);
            }
        }

        /// <summary>
        /// Gets the landenex audit trail records.
        /// </summary>
        /// <param name="auditTrailRecords"> LandenexAudit trail records </param>
        /// <returns></returns>
        private List<LandenexAuditTrail> GetLandenexAuditTrailRecords(
            IEnumerable<string> auditTrailRecords)
        {
            // Entries are handled in the engine's order, and their rows are appended in that same
            // order.
            var allLandenexAuditTrailRecords = new List<LandenexAuditTrail>();
            foreach (string auditTrailRecord in auditTrailRecords)
            {
                var xDocument = XDocument.Parse(auditTrailRecord);
                if (xDocument != null && xDocument.Root != null)
                {
                    AuditableEvent auditableEvent;
                    // If the root name matches no member, TryParse leaves auditableEvent at the
                    // enum's default value. The entry is then handled by whatever case that value
                    // selects.
                    Enum.TryParse(xDocument.Root.Name.LocalName, true, out auditableEvent);
                    // A null list from ParseAuditBody's default case and an empty list are both
                    // skipped.
                    List<LandenexAuditTrail> auditTrail = ParseAuditBody(auditableEvent, xDocument.Root);
                    if (auditTrail != null && auditTrail.Count > 0)
                    {
                        allLandenexAuditTrailRecords.AddRange(auditTrail);
                    }
                }
            }
            return allLandenexAuditTrailRecords;
        }

        /// <summary>
        /// Parses the audit body and return collection of LandenexAuditTrailRecord
        /// </summary>
        /// <param name="auditableEvent"></param>
        /// <param name="rootElement"> Xml root element </param>
        /// <returns></returns>
        private List<LandenexAuditTrail> ParseAuditBody(
            AuditableEvent auditableEvent,
            XElement rootElement)
        {
            var landenexAuditTrailRecords = new List<LandenexAuditTrail>();
            // AuditBody may be absent, so the inline cases reach into it with ?. and fall back to
            // empty text.
            XElement auditBody = rootElement.Element("AuditBody");
            switch (auditableEvent)
            {
                case AuditableEvent.PatientsDeleted:
                    // For each event, the text returned by Description() replaces the root name
                    // that GetAuditHeader stored as AuditEvent.
                    landenexAuditTrailRecords = GetDeletePatientAuditRecords(auditableEvent.Description(), rootElement);
                    break;
                // Transfer and merge give one row. Its NewValue is the Id attribute of the Patient
                // element inside AuditBody, while its patient columns come from the root-level
                // Patient element through GetAuditHeader.
                case AuditableEvent.PatientTransferred:
                case AuditableEvent.PatientMerged:
                    var auditHeader = GetAuditHeader(rootElement);
                    XElement patientElement = auditBody?.Element("Patient");
                    if (auditHeader != null)
                    {
                        auditHeader.AuditEvent = auditableEvent.Description();
                        auditHeader.PropertyName = "External Patient Id";
                        auditHeader.OldValue = string.Empty;
                        auditHeader.NewValue = patientElement != null
                            ? patientElement.Attribute("Id").Value
                            : string.Empty;
                        landenexAuditTrailRecords.Add(auditHeader);
                    }
                    break;
                case AuditableEvent.StudyPropertiesEdited:
                case AuditableEvent.StudyNameChanged:
                case AuditableEvent.ChangeInStudyFilename:
                case AuditableEvent.PatientDemographicsEdited:
                    landenexAuditTrailRecords = GetEditStudyAuditRecords(auditableEvent.Description(), rootElement);
                    break;

                case AuditableEvent.AssociatedAnnotatedEventCodesEdited:
                case AuditableEvent.DosageProcedureProgrammed:
                    landenexAuditTrailRecords = GetEditedAuditRecords(auditableEvent.Description(), rootElement);
                    break;
                // A new user is written to NewValue as Id and Name joined by a comma, so Id 12
                // with Name nurse1 gives 12,nurse1. PropertyName names the two parts in the same
                // order.
                case AuditableEvent.UserAddedByAdministrator:
                    auditHeader = GetAuditHeader(rootElement);
                    XElement userElement = auditBody?.Element("User");
                    if (auditHeader != null)
                    {
                        auditHeader.AuditEvent = auditableEvent.Description();
                        auditHeader.PropertyName = "User Id,User Name";
                        auditHeader.OldValue = string.Empty;
                        auditHeader.NewValue = userElement != null
                            ? string.Format("{0},{1}", userElement.Attribute("Id").Value, userElement.Attribute("Name").Value)
                            : string.Empty;
                        landenexAuditTrailRecords.Add(auditHeader);
                    }
                    break;
                // Enable and disable put the same Id,Name text in OldValue and leave NewValue
                // empty, the reverse of the add case.
                case AuditableEvent.UserEnabled:
                case AuditableEvent.UserDisabled:
                    auditHeader = GetAuditHeader(rootElement);
                    userElement = auditBody?.Element("User");
                    if (auditHeader != null)
                    {
                        auditHeader.AuditEvent = auditableEvent.Description();
                        auditHeader.PropertyName = "User Id,User Name";
                        auditHeader.OldValue = userElement != null
                            ? string.Format("{0},{1}", userElement.Attribute("Id").Value, userElement.Attribute("Name").Value)
                            : string.Empty;
                        auditHeader.NewValue = string.Empty;
                        landenexAuditTrailRecords.Add(auditHeader);
                    }
                    break;
                // NewValue repeats the header's UserName, which stays unset when the root has no
                // User element.
                case AuditableEvent.UserLogon:
                    auditHeader = GetAuditHeader(rootElement);
                    if (auditHeader != null)
                    {
                        auditHeader.AuditEvent = auditableEvent.Description();
                        auditHeader.PropertyName = "User";
                        auditHeader.OldValue = string.Empty;
                        auditHeader.NewValue = auditHeader != null ? auditHeader.UserName : string.Empty;
                        landenexAuditTrailRecords.Add(auditHeader);
                    }
                    break;
                case AuditableEvent.StudyDeleted:
                    landenexAuditTrailRecords = GetAuditRecords(auditableEvent.Description(), rootElement);
                    break;
                // Events that have no case here return null, and GetLandenexAuditTrailRecords
                // skips them.
                default:
                    landenexAuditTrailRecords = null;
                    break;
            }
            return landenexAuditTrailRecords;
        }

        /// <summary>
        /// Gets the delete patient audit records.
        /// </summary>
        /// <param name="auditableEvent">Auditable Event</param>
        /// <param name="rootElement"> Root element </param>
        /// <returns> List of LandenexAuditTrails </returns>
        private List<LandenexAuditTrail> GetDeletePatientAuditRecords(string auditableEvent, XElement rootElement)
        {
            var patientAuditTrails = new List<LandenexAuditTrail>();
            if (rootElement != null)
            {
                XElement auditBody = rootElement.Element("AuditBody");
                var patients = auditBody;
                if (patients != null && patients.Elements().Any())
                {
                    // Each direct child of AuditBody counts as one deleted patient, whatever its
                    // element name, and its Id attribute becomes OldValue.
                    foreach (var patient in patients.Elements())
                    {
                        // GetAuditHeader is called once per child, so every row is a separate
                        // object carrying the same header columns.
                        LandenexAuditTrail landenexAuditTrail = GetAuditHeader(rootElement);
                        landenexAuditTrail.AuditEvent = auditableEvent;
                        landenexAuditTrail.PropertyName = "External Patient Id";
                        landenexAuditTrail.OldValue = patient.Attribute("Id").Value;
                        landenexAuditTrail.NewValue = string.Empty;
                        patientAuditTrails.Add(landenexAuditTrail);
                    }
                }
            }
            return patientAuditTrails;
        }

        /// <summary>
        /// Gets the name of the study edit landenex audit trail records.
        /// </summary>
        /// <param name="auditEvent"> Auditable Event </param>
        /// <param name="rootElement"> Root element(XML) </param>
        /// <returns> List of LandenexAuditTrails </returns>
        private List<LandenexAuditTrail> GetEditStudyAuditRecords(string auditEvent, XElement rootElement)
        {
            var studyAudits = new List<LandenexAuditTrail>();
            if (rootElement != null)
            {
                // Searches the whole entry, not only AuditBody, for elements named Field at any
                // depth. Each match must carry Name, OldValue and NewValue attributes and gives
                // one row.
                var fieldElements = rootElement.Descendants().Where(p => p.Name.LocalName == "Field");
                if (fieldElements != null && fieldElements.Any())
                {
                    foreach (var element in fieldElements)
                    {
                        LandenexAuditTrail landenexAuditTrail = GetAuditHeader(rootElement);
                        landenexAuditTrail.AuditEvent = auditEvent;
                        landenexAuditTrail.PropertyName = element.Attribute("Name").Value;
                        landenexAuditTrail.OldValue = element.Attribute("OldValue").Value;
                        landenexAuditTrail.NewValue = element.Attribute("NewValue").Value;
                        studyAudits.Add(landenexAuditTrail);
                    }
                }
            }
            return studyAudits;
        }

        /// <summary>
        /// Gets the name of the study audit landenex audit trail records.
        /// </summary>
        /// <param name="auditEvent"></param>
        /// <param name="rootElement"> Root element(XML) </param>
        /// <returns> List of LandenexAuditTrails </returns>
        private List<LandenexAuditTrail> GetAuditRecords(string auditEvent, XElement rootElement)
        {
            var audits = new List<LandenexAuditTrail>();
            if (rootElement != null)
            {
                // Builds rows without GetAuditHeader. The User element supplies only the name and
                // date, UserId and StudyName stay unset, and each study element's Id and Name fill
                // the patient columns.
                XElement userElement = rootElement.Element("User");
                XElement auditBody = rootElement.Element("AuditBody");
                var studyElements = auditBody;
                if (studyElements != null && studyElements.HasElements)
                {
                    foreach (var studyElement in studyElements.Elements())
                    {
                        LandenexAuditTrail landenexAuditTrail = new LandenexAuditTrail();
                        DateTime dateTime;
                        // With no User element, the null-conditional chain passes null, so
                        // TryParse fails and ActionDate becomes DateTime.MinValue as text. An
                        // unparsable date gives the same result.
                        DateTime.TryParse(userElement?.Attribute("ActionDate").Value, out dateTime);
                        landenexAuditTrail.ActionDate = dateTime.ToString();
                        landenexAuditTrail.UserName = userElement != null ? userElement.Attribute("Name").Value : string.Empty;
                        landenexAuditTrail.PatientId = studyElement.Attribute("Id").Value;
                        landenexAuditTrail.PatientName = studyElement.Attribute("Name").Value;
                        landenexAuditTrail.AuditEvent = auditEvent;
                        // Only the first Field child of each study is read, and a study without
                        // one produces no row.
                        XElement substudyElement = studyElement.Element("Field");
                        if (substudyElement != null)
                        {
                            landenexAuditTrail.PropertyName = substudyElement.Attribute("Name").Value;
                            landenexAuditTrail.OldValue = substudyElement.Attribute("OldValue").Value;
                            landenexAuditTrail.NewValue = substudyElement.Attribute("NewValue").Value;
                            audits.Add(landenexAuditTrail);
                        }
                    }
                }
            }
            return audits;
        }

        /// <summary>
        /// Gets the name of the edited landenex audit trail records.
        /// </summary>
        /// <param name="auditEvent"> Auditable Event </param>
        /// <param name="rootElement"> Xml Root element </param>
        /// <returns></returns>
        private List<LandenexAuditTrail> GetEditedAuditRecords(string auditEvent, XElement rootElement)
        {
            var auditTrails = new List<LandenexAuditTrail>();
            if (rootElement != null)
            {
                XElement auditBody = rootElement.Element("AuditBody");
                if (auditBody != null && auditBody.HasElements)
                {
                    // Descendants returns every element below AuditBody at all depths. Nested
                    // elements therefore become rows too, and each one must carry Name, OldValue
                    // and NewValue.
                    var fieldElements = auditBody.Descendants();
                    foreach (var field in fieldElements)
                    {
                        LandenexAuditTrail landenexAuditTrail = GetAuditHeader(rootElement);
                        landenexAuditTrail.AuditEvent = auditEvent;
                        landenexAuditTrail.PropertyName = field.Attribute("Name").Value;
                        landenexAuditTrail.OldValue = field.Attribute("OldValue").Value;
                        landenexAuditTrail.NewValue = field.Attribute("NewValue").Value;
                        auditTrails.Add(landenexAuditTrail);
                    }
                }
            }
            return auditTrails;
        }

        /// <summary>
        /// Gets the audit header.
        /// </summary>
        /// <param name="rootElement">Xml Root element</param>
        /// <returns> LandenexAudit Trail record </returns>
        private LandenexAuditTrail GetAuditHeader(XElement rootElement)
        {
            // Reads User, Patient and Study only as direct children of the root. An absent element
            // leaves its columns unset, and a present one must have every attribute read from it.
            var landenexAuditTrail = new LandenexAuditTrail();
            XElement element = rootElement.Element("User");
            if (element != null)
            {
                landenexAuditTrail.UserId = element.Attribute("Id").Value;
                landenexAuditTrail.UserName = element.Attribute("Name").Value;
                DateTime dateTime;
                // ActionDate is parsed and formatted again through DateTime in the current
                // culture. A value that does not parse is shown as DateTime.MinValue.
                DateTime.TryParse(element.Attribute("ActionDate").Value, out dateTime);
                landenexAuditTrail.ActionDate = dateTime.ToString();
            }

            element = rootElement.Element("Patient");
            if (element != null)
            {
                landenexAuditTrail.PatientId = element.Attribute("Id").Value;
                landenexAuditTrail.PatientName = element.Attribute("Name").Value;
            }
            element = rootElement.Element("Study");
            if (element != null)
            {
                landenexAuditTrail.StudyName = element.Attribute("Name").Value;
            }
            // The root name is stored as the event label, and every caller in this class then
            // replaces it with the event's description text.
            landenexAuditTrail.AuditEvent = rootElement.Name.LocalName;
            return landenexAuditTrail;
        }
    }
}
