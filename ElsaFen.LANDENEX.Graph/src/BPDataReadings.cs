/*
 * Holds blood-pressure readings as an observable collection together with the awake and sleep
 * times that split them into day and night periods; BPDataPointCollectionBuilder both reads and
 * overwrites these times. The time-span properties reduce each boundary to a time of day. Clone
 * gives a separate list of new reading objects for callers that must change readings without
 * touching the source list.
 */
using System;
using System.Collections.ObjectModel;
using ElsaFen.LANDENEX.DataComponents;

namespace ElsaFen.LANDENEX.Graph
{
    public class BPDataReadings : ObservableCollection<BPDataReading>
    {
        private DateTime awakeTime;
        public DateTime AwakeTime
        {
            get { return awakeTime; }
            set { awakeTime = value; }
        }

        private DateTime sleepTime;
        public DateTime SleepTime
        {
            get { return sleepTime; }
            set { sleepTime = value; }
        }

        /// <summary>
        /// Keeps only the time of day, truncated to whole seconds: an AwakeTime of 06:45:30.750 on
        /// any date gives 06:45:30. A default DateTime gives TimeSpan.Zero.
        /// </summary>
        public TimeSpan AwakeTimeSpan
        {
            get
            {
                return new TimeSpan(awakeTime.Hour, awakeTime.Minute, awakeTime.Second);
            }
        }

        /// <summary>
        /// Same truncation as AwakeTimeSpan, applied to SleepTime.
        /// </summary>
        public TimeSpan SleepTimeSpan
        {
            get
            {
                return new TimeSpan(sleepTime.Hour, sleepTime.Minute, sleepTime.Second);
            }
        }

        public BPDataReadings()
        {

        }

        /// <summary>
        /// Builds a new BPDataReading per item and copies the listed properties one by one;
        /// properties not listed keep a new reading's defaults, and values of reference type are
        /// shared with the source rather than duplicated. Adding or removing items in the clone
        /// leaves the source list unchanged, and the clone starts with no change-notification
        /// subscribers.
        /// </summary>
        public BPDataReadings Clone()
        {
            BPDataReadings list = new BPDataReadings();
            list.AwakeTime = this.AwakeTime;
            list.SleepTime = this.SleepTime;

            foreach(BPDataReading item in this)
            {
                BPDataReading data = new BPDataReading();

                data.Number = item.Number;
                data.AIx = item.AIx;
                data.AIx_75 = item.AIx_75;
                data.Alx_75Display = item.Alx_75Display;
                data.AlxDisplay = item.AlxDisplay;
                data.BPReadingType = item.BPReadingType;
                data.BrachialDiaBPData = item.BrachialDiaBPData;
                data.BrachialDiaValue = item.BrachialDiaValue;
                data.BrachialDiaValueDisplay = item.BrachialDiaValueDisplay;
                data.BrachialSysBPData = item.BrachialSysBPData;
                data.BrachialSysValue = item.BrachialSysValue;
                data.BrachialMAPValue = item.BrachialMAPValue;
                data.BrachialMAPDisplay = item.BrachialMAPDisplay;               
                data.BrachialSysValueDisplay = item.BrachialSysValueDisplay;
                data.CAP = item.CAP;
                data.CAPDisplay = item.CAPDisplay;
                data.CentralDiaValue = item.CentralDiaValue;
                data.CentralDiaValueDisplay = item.CentralDiaValueDisplay;
                data.CentralHeartRate = item.CentralHeartRate;
                data.CentralHeartRateDisplay = item.CentralHeartRateDisplay;
                data.CentralSysValue = item.CentralSysValue;
                data.CentralSysValueDisplay = item.CentralSysValueDisplay;
                data.CIndex = item.CIndex;
                data.CMAP = item.CMAP;
                data.CMAPDisplay = item.CMAPDisplay;
                data.Comment = item.Comment;
                data.Comments = item.Comments;
                data.CPP = item.CPP;
                data.CPPDisplay = item.CPPDisplay;
                data.EC = item.EC;
                data.ErrorCode = item.ErrorCode;
                data.CentralErrorCode = item.CentralErrorCode;
                data.EventCode = item.EventCode;
                data.HeartRate = item.HeartRate;
                data.HeartRateDisplay = item.HeartRateDisplay;
                data.IsAwake = item.IsAwake;
                data.IsTagged = item.IsTagged;
                data.PulsePressure = item.PulsePressure;
                data.ReadingDateTime = item.ReadingDateTime;
                data.ReadingEndDateTime = item.ReadingEndDateTime;
                data.SrNo = item.SrNo;
                data.TaggedContent = item.TaggedContent;

                list.Add(data);
            }

            return list;
        }
    }
}
