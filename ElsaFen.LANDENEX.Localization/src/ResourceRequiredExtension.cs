/*
 * Markup extension that resolves a key, a default value and an optional resource type to a
 * translated string right away, not through a binding, and appends " *" to the result. In the
 * designer it returns the default value with the same suffix. If translation throws, the exception
 * message is returned without the suffix. Keys given as a binding are read once in the constructor
 * through a private DummyDO.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace ElsaFen.LANDENEX.Localization
{
    public class ResourceRequiredExtension : MarkupExtension
    {
        /// <summary>
		/// Resource key, default value and type of resource
		/// </summary>
		private string key;
        private string defaultValue;
        private Type resourceType;

        /// <summary>
        /// Default value for key
        /// </summary>
        [ConstructorArgument("defaultValue")]
        public string DefaultValue
        {
            get { return defaultValue; }
            set { defaultValue = value; }
        }

        /// <summary>
        /// Type of resource  - type of resource. If null, than the default resource of the localization provider is used
        /// </summary>
        public Type ResourceType
        {
            get { return resourceType; }
            set { resourceType = value; }
        }

        /// <summary>
        /// Resource key
        /// </summary>
        [ConstructorArgument("key")]
        public string Key
        {
            get { return key; }
            set { key = value; }
        }

        public ResourceRequiredExtension(string key, string defaultValue, Type resourcetype)
        {
            this.key = key;
            this.defaultValue = defaultValue;
            this.resourceType = resourcetype;

        }

        public ResourceRequiredExtension(string key, string defaultValue)
        {
            this.key = key;
            this.defaultValue = defaultValue;
            this.resourceType = null;
        }

        public ResourceRequiredExtension(Binding binding, string defaultValue, Type resourcetype)
        {
            // The key is a snapshot of the binding's value taken at construction and never
            // re-evaluated.
            key = EvalBinding<string>(binding);
            this.defaultValue = defaultValue;
            this.resourceType = resourcetype;
        }

        public ResourceRequiredExtension(Binding binding, string defaultValue)
        {
            key = EvalBinding<string>(binding);
            this.defaultValue = defaultValue;
            resourceType = null;
        }

        /// <summary>
        /// Result of bonding expression 
        /// </summary>
        /// <typeparam name="T">Bonded type</typeparam>
        /// <param name="b">Bonding expression</param>
        /// <returns>Value of bond result</returns>
        public T EvalBinding<T>(Binding b)
        {
            // The binding is evaluated against a detached DummyDO. A non-null value that is not a
            // T makes the cast throw.
            var d = new DummyDO();
            BindingOperations.SetBinding(d, DummyDO.ValueProperty, b);
            return (T)d.Value;
        }

        /// <summary>
        /// Provides value for ResourceRequiredExtension
        /// </summary>
        /// <param name="serviceProvider">ServiceProvider</param>
        /// <returns>Provided value</returns>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // Design mode gets the raw default plus " *", with no "%" or "#" marks.
            if ((bool)DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue)
            {
                return (defaultValue + " *");
            }

            try
            {
                // GetLocalizedValue overwrites the key and default given to the constructor, but
                // keeps the constructor's resource type when it is passed null.
                var localizationData = new LocalizationData(key, defaultValue, resourceType);
                // The returned string already carries the manager's marks. With default "Name" and
                // no provider the result is "%Name *", and with a missing key it is "#Name# *".
                return localizationData.GetLocalizedValue(key, defaultValue, resourceType) + " *";

            }
            catch (Exception e)
            {
                // The caller sees the exception message in place of the text, with no " *" suffix.
                return e.Message;
            }

        }

        /// <summary>
        /// Instance of DependencyObject
        /// </summary>
        private class DummyDO : DependencyObject
        {
            #region Dependency Property

            /// <summary>
            /// Used only as a binding target inside EvalBinding.
            /// </summary>
            public static readonly DependencyProperty ValueProperty =
                DependencyProperty.Register("Value", typeof(Object), typeof(DummyDO),
                new UIPropertyMetadata(null));

            public object Value
            {
                get { return GetValue(ValueProperty); }
                set { SetValue(ValueProperty, value); }
            }

            #endregion
        }

    }
}
