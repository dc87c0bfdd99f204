using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

namespace ElsaFen.LANDENEX.ViewModelHelper
{
    /// <summary>
    /// Raises PropertyChanged for the properties of view models and configuration containers.
    /// </summary>
    [Serializable]
    public class NotifyPropertyChangedBase : INotifyPropertyChanged
    {
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Sets the field and raises PropertyChanged for the property named by the expression.
        /// </summary>
        protected void SetProperty<T>(ref T field, T value, Expression<Func<T>> property)
        {
            SetProperty(ref field, value, GetPropertyName(property));
        }

        /// <summary>
        /// Sets the field and raises PropertyChanged for the named property (the calling
        /// property when no name is given). Setters that store the value themselves before
        /// calling still notify; only a changed value marks the object dirty.
        /// </summary>
        protected void SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (!EqualityComparer<T>.Default.Equals(field, value))
            {
                field = value;
                IsDirty = true;
            }

            NotifyPropertyChange(propertyName);
        }

        /// <summary>
        /// True once a property has been changed through SetProperty.
        /// </summary>
        [XmlIgnore]
        public bool IsDirty { get; set; }

        protected void NotifyPropertyChange(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private static string GetPropertyName<T>(Expression<Func<T>> property)
        {
            var body = property.Body as MemberExpression;
            if (body == null)
            {
                throw new ArgumentException("The expression must name a property.", "property");
            }

            return body.Member.Name;
        }
    }
}
