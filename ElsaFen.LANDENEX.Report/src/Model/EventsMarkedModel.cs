/*
 * Builds the rows of the marked-events report table from the current patient program's
 * BPDataEventCodes, which come from the study data helper singleton. Only codes from 1 to 120 are
 * kept. They are ordered by time and numbered from 1. Each row gets a 24-hour time and a
 * description, which is localized by using the name of the code's enum member as the resource key.
 * When there are no events, a single empty row is returned, so the caller always receives at least
 * one row.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using ElsaFen.LANDENEX.DataComponents;
using ElsaFen.LANDENEX.Helper;
using ElsaFen.LANDENEX.ABPMStudy.ViewModel;
using ElsaFen.LANDENEX.Localization;
using ElsaFen.LANDENEX.Report.Properties;

namespace ElsaFen.LANDENEX.Report.Model
{
    public class EventsMarkedModel
    {
        public Collection<EventsMarked> GetEventsMarked()
        {
            LocalizationData localizedMessages = new LocalizationData();
            Collection<EventsMarked> collEvents = new Collection<EventsMarked>();
            var evtObj = ABPStudyDataHelper.Instance.LANDENEXPatientProgram.BPDataEventCodes;

            if (evtObj != null && evtObj.Any())
            {
                // Numbers follow the sorted order, so filtered-out codes leave no gaps: the
                // earliest kept event is "1", the next is "2", and so on.
                int eventId = 1;
                    //Exclude characteristic event codes(121&122-Characteristic start and end respectively) and 
                    //events with negative value from report
                    //The Events are Sorted BY Year,Month,Day,Hour,Minute,Second
                foreach (var evt in evtObj.Where(x => x.Code > 0 && x.Code <= 120).OrderBy(x => x.Year).ThenBy(x => x.Month).ThenBy(x => x.Day).ThenBy(x => x.Hour).ThenBy(x => x.Minute).ThenBy(x => x.Second))
                {
                    EventsMarked eventData = new EventsMarked { EventID = eventId.ToString(), EventCode = evt.Code.ToString() };
                    // Any stored component out of range, such as Month 0, makes this constructor
                    // throw and ends the whole build.
                    DateTime eventTime = new DateTime(evt.Year, evt.Month, evt.Day, evt.Hour, evt.Minute, evt.Second);
                    // Only hour and minute are shown, so 14:05:30 on any day becomes "14:05", and
                    // events on different days can show the same time.
                    eventData.EventTime = eventTime.ToString("HH:mm");
                    string stringEventValue = string.Empty;
                    // The three enums are tried in this order and the first one that defines the
                    // code wins; a code defined in none of them leaves the description empty.
                    if (Enum.IsDefined(typeof(PermanentTagEventCode), evt.Code))
                    {
                        stringEventValue = ((PermanentTagEventCode)evt.Code).ToString();
                    }
                    else if (Enum.IsDefined(typeof(ErroneousEventCode), evt.Code))
                    {
                        stringEventValue = ((ErroneousEventCode)evt.Code).ToString();
                    }
                    else if (Enum.IsDefined(typeof(ManualEventCodes), evt.Code))
                    {
                        stringEventValue = ((ManualEventCodes)evt.Code).ToString();
                    }
                    
                    // An empty name skips the resource lookup entirely.
                    eventData.EventCodeDesc = String.IsNullOrEmpty(stringEventValue) ? String.Empty : localizedMessages.GetLocalizedValue(stringEventValue, string.Empty, typeof(Resources));                    
                    eventId = eventId + 1;
                    collEvents.Add(eventData);
                }
            }
            else
            {
                // Reached when the list is null or empty; every property of this placeholder row
                // stays null.
                EventsMarked eventData = new EventsMarked();
                collEvents.Add(eventData);
            }
            return collEvents;
        }
    }
}
