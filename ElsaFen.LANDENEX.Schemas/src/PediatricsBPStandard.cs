/*
 * Holds one row of a reference table of pediatric blood-pressure standards, keyed by height,
 * gender, statistic time period, percentile and the systolic and diastolic values themselves.
 * Because all six are entity-key properties, each of their setters skips notification when the
 * value is unchanged, and only StandardType is an ordinary nullable column. The class has no
 * navigation properties, so it links to no other entity. The factory must be given all six key
 * parts.
 */
namespace ElsaFen.LANDENEX.Schemas
{
    using System;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;

    [EdmEntityType(NamespaceName="LANDENEXModel", Name="PediatricsBPStandard")]
    [Serializable]
    [DataContract(IsReference=true)]
    public class PediatricsBPStandard : EntityObject
    {
        /// <summary>
        /// Height is a decimal key, so 120.0m and 120m compare equal in the guard, and assigning
        /// one over the other reports no change.
        /// </summary>
        [DataMember]
        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        public decimal Height
        {
            get
            {
                return this._Height;
            }
            set
            {
                if (this._Height != value)
                {
                    this.ReportPropertyChanging("Height");
                    this._Height = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Height");
                }
            }
        }
        private decimal _Height;
        /// <summary>
        /// The string key is compared with the ordinal != operator, so values that differ only in
        /// case count as a change. Null passes the guard but then throws from SetValidValue.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember]
        public string Gender
        {
            get
            {
                return this._Gender;
            }
            set
            {
                if (this._Gender != value)
                {
                    this.ReportPropertyChanging("Gender");
                    this._Gender = StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("Gender");
                }
            }
        }
        private string _Gender;
        [DataMember]
        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        public string StatisticTimePeriod
        {
            get
            {
                return this._StatisticTimePeriod;
            }
            set
            {
                if (this._StatisticTimePeriod != value)
                {
                    this.ReportPropertyChanging("StatisticTimePeriod");
                    this._StatisticTimePeriod = StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("StatisticTimePeriod");
                }
            }
        }
        private string _StatisticTimePeriod;
        /// <summary>
        /// Percentile is text, not a number, so ordering or range checks need parsing. As a key it
        /// cannot be null.
        /// </summary>
        [DataMember]
        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        public string Percentile
        {
            get
            {
                return this._Percentile;
            }
            set
            {
                if (this._Percentile != value)
                {
                    this.ReportPropertyChanging("Percentile");
                    this._Percentile = StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("Percentile");
                }
            }
        }
        private string _Percentile;
        /// <summary>
        /// Systolic and Diastolic are float keys compared with !=. NaN never equals itself, so
        /// assigning NaN always reports a change, and a value that differs only in its last bit
        /// counts as a new key.
        /// </summary>
        [DataMember]
        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        public float Systolic
        {
            get
            {
                return this._Systolic;
            }
            set
            {
                if (this._Systolic != value)
                {
                    this.ReportPropertyChanging("Systolic");
                    this._Systolic = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Systolic");
                }
            }
        }
        private float _Systolic;
        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember]
        public float Diastolic
        {
            get
            {
                return this._Diastolic;
            }
            set
            {
                if (this._Diastolic != value)
                {
                    this.ReportPropertyChanging("Diastolic");
                    this._Diastolic = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Diastolic");
                }
            }
        }
        private float _Diastolic;
        /// <summary>
        /// The only non-key column. It is nullable and has no equality guard, so every assignment
        /// reports a change.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember]
        public string StandardType
        {
            get
            {
                return this._StandardType;
            }
            set
            {
                this.ReportPropertyChanging("StandardType");
                this._StandardType = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("StandardType");
            }
        }
        private string _StandardType;
        /// <summary>
        /// Sets all six key parts. A null gender, statisticTimePeriod or percentile throws, and
        /// StandardType stays null.
        /// </summary>
        public static PediatricsBPStandard CreatePediatricsBPStandard(decimal height, string gender, string statisticTimePeriod, string percentile, float systolic, float diastolic)
        {
            return new PediatricsBPStandard { Height = height, Gender = gender, StatisticTimePeriod = statisticTimePeriod, Percentile = percentile, Systolic = systolic, Diastolic = diastolic };
        }
    }
}
