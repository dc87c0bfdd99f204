/*
 * Reads patient, group and study rows from the group database context, decrypts every stored field
 * in place and turns encrypted numeric dates into culture-formatted strings, then serves them as
 * filtered patient searches, per-group patient listings and group edits. Search criteria live in
 * the public string properties, which the view filter callbacks read while GetPatientBySearch
 * enumerates, so callers must set them before searching. GetPatientsByGroup groups the decrypted
 * rows by group and patient and attaches studies and orders from the order model. Writes run the
 * other way: group names are trimmed and encrypted before reaching the database context.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows.Data;

using ElsaFen.LANDENEX.CommonFunctions;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Domain.Groups.Models;
using ElsaFen.LANDENEX.Domain.Helpers;
using ElsaFen.LANDENEX.Domain.Orders.Models;
using ElsaFen.LANDENEX.Encrypter.Encrypter;
using ElsaFen.LANDENEX.Encrypter.Factory;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.Model.DBContextFactory;
using ElsaFen.LANDENEX.Model.DBContextOperationContracts;
using ElsaFen.LANDENEX.Schemas;

namespace ElsaFen.LANDENEX.Model
{
    /// <summary>
    /// One instance keeps its search criteria between calls, so a value set for one search stays in
    /// force for the next until it is cleared.
    /// </summary>
    public class GroupModel : IGroupModel
    {
        private readonly IGroupDbContext _groupDbContext;

        private readonly IOrderModel _orderModel;

        private readonly IValueEncrypter _encrypter;

        /// <summary>
        /// Instantiates GroupModel once during creation
        /// </summary>
        public GroupModel()
        {
            // Dependencies come from static factories at construction, so every GroupModel opens
            // its own order model, group context and database encrypter.
            _orderModel = OrderModel.Create();
            _groupDbContext = DbContextFactory.GetGroupDBContext();
            _encrypter = EncrypterFactory.GetDatabaseEncrypter();
        }

        /// <summary>
        /// Compared with the decrypted ExternalPatientId of each row, not with the numeric internal
        /// PatientId.
        /// </summary>
        public string PatientId { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string MiddleName { get; set; }

        public string GroupName { get; set; }

        /// <summary>
        /// Parsed with HelperFunctions.StringToDate in IsStudyInRange; when empty, no date
        /// filtering happens at all, and TestDateTo is ignored too.
        /// </summary>
        public string TestDateFrom { get; set; }

        /// <summary>
        /// Optional upper bound; when empty while TestDateFrom is set, the range ends at
        /// DateTime.UtcNow.
        /// </summary>
        public string TestDateTo { get; set; }

        /// <summary>
        /// <b> Operation: Gets patients with details for the search filter string</b>        
        /// </summary>
        /// <returns>All Landenex group details</returns>
        private IEnumerable<LandenexGroupDetail> GetGroupCollection()
        {
            try
            {
                // The returned rows are decrypted in place, so the same objects are handed back
                // with plain-text values replacing the stored ciphertext.
                var groupCollection = _groupDbContext.GetAllPatientsSummary();
                foreach (var item in groupCollection)
                {
                    item.ExternalPatientId = _encrypter.Decrypt(item.ExternalPatientId);
                    item.GroupName = _encrypter.Decrypt(item.GroupName);
                    item.PatientFirstName = _encrypter.Decrypt(item.PatientFirstName);
                    item.PatientMiddleName = _encrypter.Decrypt(item.PatientMiddleName);
                    item.PatientLastName = _encrypter.Decrypt(item.PatientLastName);
                    // Birthdate becomes a short date, while test, start and end dates keep the
                    // time part in the current thread culture; a blank stored date comes back as
                    // DateTime.MinValue rendered as text.
                    item.PatientBirthdate = DecryptAndParseDate(item.PatientBirthdate).ToShortDateString();                    
                    item.StudyName = _encrypter.Decrypt(item.StudyName);
                    item.TestDate = DecryptAndParseDate(item.TestDate).ToString(Thread.CurrentThread.CurrentCulture);
                    item.StartDate = DecryptAndParseDate(item.StartDate).ToString(Thread.CurrentThread.CurrentCulture);
                    item.EndDate = DecryptAndParseDate(item.EndDate).ToString(Thread.CurrentThread.CurrentCulture);
                }
                return groupCollection;
            }
            catch (Exception ex)
            {
                // Decryption or parse failures, such as a non-numeric decrypted date, surface to
                // callers only as LANDENEXModelException.
                throw new LANDENEXModelException(ex);
            }

        }

        /// <summary>
        /// Decrypts a date stored as a number and converts it through BPDataConverter relative to
        /// its reference; a null, empty or whitespace decrypted value yields DateTime.MinValue
        /// instead of a parse error.
        /// </summary>
        private DateTime DecryptAndParseDate(string encryptedDate)
        {
            var date = _encrypter.Decrypt(encryptedDate);

            var dateTime = DateTime.MinValue;
            if (!string.IsNullOrWhiteSpace(date))
            {
                // long.Parse throws on any non-numeric text, which the calling method wraps in its
                // model exception.
                dateTime = BPDataConverter.GetDateTimeWithRespectToReference(long.Parse(date));
            }
            return dateTime;
        }

        /// <summary>
        /// <b> Operation: Gets and copies the patient details from landenex database to patient collection by ignoring case</b>        
        /// </summary>
        /// <param name="contains"> default value is false means filter is equal else true means filter is contains</param>
        /// <return> Collection of Patients - which contains data as search wise</return>      
        public Collection<Patients> GetPatientBySearch(bool contains = false)
        {
            try
            {
                var patientCollection = new Collection<Patients>();
                var groupCollection = this.GetGroupCollection();
                if ((null != groupCollection) && groupCollection.Any())
                {
                    // GetDefaultView wraps the plain collection in a WPF CollectionView; assigning
                    // Filter makes enumeration of the view skip rows the callback rejects.
                    var collectionView = (CollectionView)CollectionViewSource.GetDefaultView(groupCollection);
                    if (contains)
                    {
                        // Contains mode matches on any of the three name parts by substring and
                        // ignores PatientId, GroupName and the date range.
                        collectionView.Filter = ContainsFilter;
                    }
                    else
                    {
                        collectionView.Filter = UserFilter;
                    }

                    // Cast enumerates through the view, so only rows that passed the filter are
                    // seen here.
                    var filteredCollection = collectionView.Cast<LandenexGroupDetail>();
                    if ((null != filteredCollection) && filteredCollection.Any())
                    {
                        // Example: patient 7 has rows in groups A and B and GroupName is A; only
                        // the A row passes, but 7 appears once, with its name taken from the first
                        // row in the full collection and its studies drawn from both groups' rows
                        // that fall in the date range.
                        var patientIds =
                            filteredCollection.Select(groupDetail => groupDetail.PatientId).Distinct().ToList();
                        foreach (var id in patientIds)
                        {
                            // Ids of zero or below are skipped and produce no patient entry.
                            if (id > 0)
                            {
                                var groupDetail = groupCollection.First(p => p.PatientId == id);
                                patientCollection.Add(new Patients()
                                {
                                    Id = groupDetail.PatientId,
                                    ActualPatientId = groupDetail.ExternalPatientId,
                                    PatientFirstName = groupDetail.PatientFirstName,
                                    PatientMiddleName = groupDetail.PatientMiddleName,
                                    PatientLastName = groupDetail.PatientLastName,
                                    StudyName = groupDetail.StudyName,
                                    Studies = this.GetSearchWisePatientStudy(groupCollection, id)
                                });
                            }
                        }
                    }
                }
                return patientCollection;
            }
            catch (Exception ex)
            {
                throw new LANDENEXModelException(ex);
            }

        }

        /// <summary>
        ///  <b> Description: Callback function of each item when the data is filtered.</b>
        /// </summary>
        /// <param name="o">LandenexGroupDetail object</param>
        /// <returns>true if input object matches search criteria, false if this object should be ignored</returns>
        private bool UserFilter(object o)
        {
            // Each non-blank criterion must match exactly, ignoring case, and all of them are
            // combined with AND; blank criteria are skipped, so with every criterion blank and no
            // TestDateFrom every row passes.
            try
            {
                bool filter = true;
                var item = o as LandenexGroupDetail;
                // An object that is not a LandenexGroupDetail is kept, since filter stays true.
                if (null != item)
                {
                    bool isEqual = true;

                    if (!string.IsNullOrWhiteSpace(this.PatientId))
                    {
                        isEqual = string.Compare(item.ExternalPatientId, this.PatientId, StringComparison.CurrentCultureIgnoreCase) == 0;
                        // Plain assignment is enough for the first criterion because filter starts
                        // as true; later criteria must use &= so one mismatch cannot be undone.
                        filter = isEqual;
                    }
                    if (!string.IsNullOrWhiteSpace(this.GroupName))
                    {
                        isEqual = string.Compare(item.GroupName, this.GroupName, StringComparison.CurrentCultureIgnoreCase) == 0;
                        filter &= isEqual;
                    }
                    if (!string.IsNullOrWhiteSpace(this.FirstName))
                    {
                        isEqual = string.Compare(item.PatientFirstName, this.FirstName, StringComparison.CurrentCultureIgnoreCase) == 0;
                        filter &= isEqual;
                    }
                    if (!string.IsNullOrWhiteSpace(this.MiddleName))
                    {
                        isEqual = string.Compare(item.PatientMiddleName, this.MiddleName, StringComparison.CurrentCultureIgnoreCase) == 0;
                        filter &= isEqual;
                    }
                    if (!string.IsNullOrWhiteSpace(this.LastName))
                    {
                        isEqual = string.Compare(item.PatientLastName, this.LastName, StringComparison.CurrentCultureIgnoreCase) == 0;
                        filter &= isEqual;
                    }
                    // Name matching is done first, then the date check is applied to the same row.
                    filter = filter && IsStudyInRange(item);
                }
                return filter;
            }
            catch (Exception ex)
            {
                throw new LANDENEXModelException(ex);
            }
        }
      
        /// <summary>
        ///  <b> Description: Callback function of each item when the data is filtered.</b>
        /// </summary>
        /// <param name="o">LandenexGroupDetail object</param>
        /// <returns>true if input object matches search criteria, false if this object should be ignored</returns>
        private bool ContainsFilter(object o)
        {
            // An object that is not a LandenexGroupDetail is dropped here, unlike in UserFilter.
            bool isValidRecord = false;
            var item = o as LandenexGroupDetail;
            if (null != item)
            {             
                bool isContainsFirstName = false;
                bool isContainsMiddleName = false;
                bool isContainsLastName = false;

                // Each name part counts only when its criterion is non-empty; with all three empty
                // the record is rejected, so a contains search with no names returns no patients.
                if (!string.IsNullOrEmpty(this.FirstName))
                {
                    // Both sides are lower-cased with the current culture, so "ann" matches
                    // "JoAnne".
                    isContainsFirstName = item.PatientFirstName.ToLower().Contains(this.FirstName.ToLower());
                }

                if (!string.IsNullOrEmpty(this.MiddleName))
                {
                    isContainsMiddleName = item.PatientMiddleName.ToLower().Contains(this.MiddleName.ToLower());
                }

                if (!string.IsNullOrEmpty(this.LastName))
                {
                    isContainsLastName = item.PatientLastName.ToLower().Contains(this.LastName.ToLower());
                }
                // A hit on any single name part accepts the row, e.g. FirstName "jo" and LastName
                // "xyz" still accept "John Smith".
                isValidRecord = isContainsFirstName || isContainsMiddleName || isContainsLastName;               
            }
            return isValidRecord;
        }

        /// <summary>
        /// Determines whether [is study in range] [the specified landenex group detail].
        /// </summary>
        /// <param name="theLandenexGroupDetailRecord">The landenex group detail record.</param>
        /// <returns>
        ///   <c>true</c> if [is pp in range] [the specified landenex group detail]; otherwise, <c>false</c>.
        /// </returns>
        private bool IsStudyInRange(LandenexGroupDetail theLandenexGroupDetailRecord)
        {
            try
            {
                // With no TestDateFrom every study counts as in range.
                bool isStudyInDateRange = true;
                if (!string.IsNullOrEmpty(this.TestDateFrom))
                {
                    DateTime dateFrom = HelperFunctions.StringToDate(this.TestDateFrom);
                    DateTime dateTo = (!string.IsNullOrEmpty(this.TestDateTo)) ?
                                            HelperFunctions.StringToDate(this.TestDateTo)
                                            : DateTime.UtcNow;
                    // StartDate was written by GetGroupCollection in current-culture format and is
                    // parsed back here, so both steps must agree on the culture.
                    DateTime testDate = HelperFunctions.StringToDate(theLandenexGroupDetailRecord.StartDate);
                    // Both bounds are inclusive and are compared by ticks.
                    if (testDate.Ticks >= dateFrom.Ticks && testDate.Ticks <= dateTo.Ticks)
                    {
                        isStudyInDateRange = true;
                    }
                    else
                    {
                        isStudyInDateRange = false;
                    }

                    testDate = HelperFunctions.StringToDate(theLandenexGroupDetailRecord.EndDate);
                    // The study passes when either its start or its end date lies inside the
                    // range. Example: range 1 to 31 March, start 15 February, end 10 March: the
                    // start misses but the end hits, so the result is true. A study that starts
                    // before the range and ends after it matches neither check and is rejected.
                    if (isStudyInDateRange || (testDate.Ticks >= dateFrom.Ticks && testDate.Ticks <= dateTo.Ticks))
                    {
                        isStudyInDateRange = true;
                    }
                    else
                    {
                        isStudyInDateRange = false;
                    }
                }
                return isStudyInDateRange;
            }
            catch (Exception ex)
            {
                throw new LANDENEXModelException(ex);
            }
        }


        /// <summary>
        /// <b> Description : This function will return study details with patientProgramId and start and end dates
        ///  for unassigned and custom group research</b>
        /// </summary>
        /// <param name="theLandenexGroupDetail"> group detail collection</param>
        /// <param name="patientId">specific patient id</param>
        /// <returns> Patient studies collection</returns>
        private Collection<PatientStudy> GetSearchWisePatientStudy(IEnumerable<LandenexGroupDetail> theLandenexGroupDetail, long patientId)
        {
            try
            {
                // Numbers only the studies that pass the range check, from 1 upward in row order,
                // so skipped rows leave no gaps.
                int studyCount = 0;
                var patientStudyCollection = new Collection<PatientStudy>();
                // Looks at every row of the patient across all groups, not only the rows that
                // passed the search filter.
                var studyCollection = theLandenexGroupDetail.Where(p => p.PatientId == patientId);
                if ((null != studyCollection) && studyCollection.Any())
                {
                    patientStudyCollection = new Collection<PatientStudy>();
                    foreach (var item in studyCollection)
                    {
                        // The same date-range rule as the search filter decides which studies are
                        // listed.
                        if (this.IsStudyInRange(item))
                        {
                            patientStudyCollection.Add(new PatientStudy()
                            {
                                EndDate = item.EndDate,
                                PatientProgramId = item.PatientProgramId,
                                StartDate = item.StartDate,
                                StudyNumber = ++studyCount
                            });
                        }
                    }
                }
                return patientStudyCollection;
            }
            catch (Exception ex)
            {
                throw new LANDENEXModelException(ex);
            }
        }
        
        /// <summary>
        /// <b> Description : This function will return group with patients and studies.</b>
        /// </summary>
        /// <param name="defaultGroups">Respective group</param>
        /// <param name="groupName">groupName</param>
        /// <returns>IEnumerable of Patients.</returns>
        public IEnumerable<Patients> GetPatientsByGroup(DefaultGroups defaultGroups, string groupName = "")
        {
            try
            {
                // Groups first by decrypted group name and then, inside each group, by the full
                // set of patient identity fields; the anonymous keys compare by value, so rows of
                // one patient in one group collapse into one entry, while the same patient in two
                // groups yields two entries.
                var groupCollectionGroupedByName = from g in this.GetGroupCollection()
                                            group g by g.GroupName into g
                                            select new { GroupName = g.Key,
                                                Patients = from q in g.ToList()
                                                        group q by new { q.PatientId, q.GroupName, q.PatientFirstName, q.PatientMiddleName, q.PatientLastName, q.PatientBirthdate, q.ExternalPatientId } into q
                                                        select q };

                // Selects which group names survive, based on the DefaultGroups value and, for
                // custom groups, the given name.
                var groupNameFilter = GetGroupFilterPredicate(defaultGroups, groupName);

                // ToList forces reading and decrypting the rows here, but the per-patient
                // projection below, including the study build and the order lookup, runs each time
                // the caller enumerates the result, after this method has returned.
                var patients = from g in groupCollectionGroupedByName.Where(g => groupNameFilter(g.GroupName)).ToList()
                               from q in g.Patients
                               select new Patients
                               {
                                   Id = q.Key.PatientId, 
                                   PatientFirstName = q.Key.PatientFirstName, 
                                   PatientLastName = q.Key.PatientLastName,
                                   GroupName = q.Key.GroupName, 
                                   PatientMiddleName = q.Key.PatientMiddleName, 
                                   PatientBirthdate = q.Key.PatientBirthdate,
                                   ActualPatientId = q.Key.ExternalPatientId,
                                   Studies = this.GetStudies(q.ToList()),
                                   Orders = _orderModel.GetOrdersByExternalPatientId(q.Key.ExternalPatientId).ToList()
                               };
                return patients;
            }
            catch (Exception ex)
            {
                throw new LANDENEXModelException(ex);
            }            
        }

        /// <summary>
        /// Unlike GetSearchWisePatientStudy, this applies no date range and leaves StudyNumber
        /// unset; it only drops rows whose start date is unusable.
        /// </summary>
        private Collection<PatientStudy> GetStudies(IEnumerable<LandenexGroupDetail> groupDetails)
        {
            Collection<PatientStudy> studies = new Collection<PatientStudy>();
            foreach (LandenexGroupDetail detail in groupDetails)
            {
                if (IsStartDateValid(detail.StartDate))
                {
                    studies.Add(new PatientStudy
                    {
                        PatientProgramId = detail.PatientProgramId, 
                        StartDate = detail.StartDate, 
                        EndDate = detail.EndDate
                    });
                }
            }
            return studies;
        }

        private bool IsStartDateValid(string startDate)
        {
            DateTime date;
            // Rows whose stored start date was blank were turned into DateTime.MinValue text by
            // GetGroupCollection; rejecting MinValue removes them, and text TryParse cannot read
            // in the current culture is removed too.
            return DateTime.TryParse(startDate, out date) && date != DateTime.MinValue;
        }

        private static Predicate<string> GetGroupFilterPredicate(DefaultGroups defaultGroups, string groupName)
        {
            Predicate<string> groupNameFilter;
            switch (defaultGroups)
            {
                case DefaultGroups.Unassigned:
                    // The Unassigned key is compared ignoring case.
                    groupNameFilter = (name => string.Compare(name, GroupsDto.Unassigned.Key,System.StringComparison.CurrentCultureIgnoreCase) == 0);
                    break;
                case DefaultGroups.Custom:
                    // Custom groups need an exact, case-sensitive name match; with the default
                    // empty groupName only a group whose name is the empty string matches.
                    groupNameFilter = (name => (name == groupName));
                    break;
                default:
                    // Any other DefaultGroups value keeps every group.
                    groupNameFilter = (name => true);
                    break;
            }
            return groupNameFilter;
        }

        /// <summary>
        /// <b> Description : This function will return group name collection.</b>
        /// </summary>
        /// <returns> collection Group name</returns>
        public Collection<string> GetLandenexGroupName()
        {
            try
            {
                Collection<string> groups = _groupDbContext.GetLandenexGroupName();
                var groupCollection = new Collection<string>();
                // A null or empty result from the context gives an empty collection rather than
                // null.
                if (null != groups && groups.Any())
                {
                    groups.ToList().ForEach(c =>
                    {
                        // Names are decrypted in the order the context returns them.
                        groupCollection.Add(_encrypter.Decrypt(c));
                    });
                }
                return groupCollection;
            }
            catch (Exception ex)
            {
                throw new LANDENEXModelException(ex);
            }
        }

        public string GetLastSelectedGroup()
        {
            // A new system parameter context is made on each call; the value is read under the
            // same key that SaveLastSelectedGroup writes.
            var dbContext = new SystemParametersDBContext();
            return dbContext.GetSystemParameterValue("LastSelectedGroup");
        }

        public bool SaveLastSelectedGroup(string lastSelectedGroup)
        {
            var dbContext = new SystemParametersDBContext();
            // The group name is stored as given, without the encryption applied to group names
            // elsewhere in this class.
            return dbContext.SetSystemParameterValue("LastSelectedGroup", lastSelectedGroup);
        }

        /// <summary>
        /// <b> Description : This function will return patient's without group and group etc.</b>
        /// </summary>
        /// <returns>List of landenex group details.</returns>
        public Collection<LandenexGroupDetail> GetPatients()
        {
            try
            {
                // Same in-place decryption as GetGroupCollection, but the date fields are left as
                // stored and not converted.
                Collection<LandenexGroupDetail> groupDetails = _groupDbContext.GetPatients();
                foreach (LandenexGroupDetail groupItem in groupDetails)
                {
                    groupItem.PatientId = groupItem.PatientId;
                    groupItem.ExternalPatientId = _encrypter.Decrypt(groupItem.ExternalPatientId);
                    groupItem.PatientFirstName = _encrypter.Decrypt(groupItem.PatientFirstName);
                    groupItem.PatientLastName = _encrypter.Decrypt(groupItem.PatientLastName);
                    groupItem.PatientMiddleName = _encrypter.Decrypt(groupItem.PatientMiddleName);
                    groupItem.StudyName = _encrypter.Decrypt(groupItem.StudyName);
                    groupItem.GroupName = _encrypter.Decrypt(groupItem.GroupName);
                }
                return groupDetails;
            }
            catch (Exception ex)
            {
                throw new LANDENEXModelException(ex);
            }
        }

        /// <summary>
        /// <b> Operation: Moves list of patients to group</b>        
        /// </summary>
        /// <param name="groupName">Name of the group to which patient need to be moved</param>
        /// <param name="patientIdCollection">List of patient Ids to be moved</param>
        /// <param name="userId"> current user id</param>
        /// <returns>true/false</returns>
        public bool MovePatientsToGroup(string groupName,Collection<long> patientIdCollection,string userId)
        {
            try
            {
                // A blank group name, a null id list or an empty id list returns false without
                // touching the database.
                bool result = false;

                // The name of the group should not be null or empty
                if (!string.IsNullOrEmpty(groupName) && null != patientIdCollection && patientIdCollection.Count > 0)
                {
                    // The context receives the encrypted name, the same form that
                    // GetLandenexGroupName decrypts when reading.
                    string encryptedGroupName = _encrypter.Encrypt(groupName);
                    result = _groupDbContext.MovePatientsToGroup(encryptedGroupName, patientIdCollection,userId);
                }
                return result;
            }
            catch (Exception ex)
            {
                throw new LANDENEXModelException(ex);
            }
        }

        /// <summary>
        /// <b> Operation: This function creates new group, remove existing group or rename the group detail</b>        
        /// </summary>
        /// <param name="groupOperation"> Group operation to perform CREATE/DELETE/RENAME</param>
        /// <param name="oldGroupName">Old name of the group to which patient need to be moved</param>
        /// <param name="newGroupName">New group name in case of renaming to existing group</param>
        /// <param name="userId"> current user id</param>
        /// <returns>true/false</returns>
        public bool UpdateGroup(GroupOperations groupOperation, string oldGroupName, string newGroupName,string userId)
        {
            try
            {
                // Null or whitespace names become empty and others are trimmed, so " Ward A " and
                // "Ward A" give the same input to the encrypter.
                oldGroupName = string.IsNullOrWhiteSpace(oldGroupName) ? string.Empty : oldGroupName.Trim();
                newGroupName = string.IsNullOrWhiteSpace(newGroupName) ? string.Empty : newGroupName.Trim();

                // Both names are encrypted even when empty, so an operation that needs only one of
                // them still passes the other in encrypted form.
                oldGroupName = _encrypter.Encrypt(oldGroupName);
                newGroupName = _encrypter.Encrypt(newGroupName);

                return _groupDbContext.UpdateGroup(groupOperation, oldGroupName, newGroupName, userId);
            }
            catch (Exception ex)
            {
                throw new LANDENEXModelException(ex);
            }
        }
    }
}
