/*
 * Markup extension that turns a key, a default value and an optional resource type into a WPF
 * binding whose source is a new LocalizationData, so the target shows the result of
 * LocalizationManager.Translate. In the designer it returns the plain default value instead, and
 * if building the binding throws, the exception message becomes the displayed text.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace ElsaFen.LANDENEX.Localization
{
    public class ResourceExtension : MarkupExtension
    {
        /// <summary>
        /// Default value for key
        /// </summary>
        [ConstructorArgument("defaultValue")]
        public string DefaultValue { get; set; }

        /// <summary>
        /// Type of resource  - type of resource. If null, than the default resource of the localization provider is used
        /// </summary>
        public Type ResourceType { get; set; }

        /// <summary>
        /// Resource key
        /// </summary>
        [ConstructorArgument("key")]
        public string Key { get; set; }

        public ResourceExtension(string key, string defaultValue, Type resourcetype)
        {
            Key = key;
            DefaultValue = defaultValue;
            ResourceType = resourcetype;
        }

        public ResourceExtension(string key, string defaultValue)
        {
            Key = key;
            DefaultValue = defaultValue;
            ResourceType = null;
        }

        /// <summary>
        /// The key is read from the binding once, here in the constructor, so later changes to the
        /// bound source do not change the key.
        /// </summary>
        public ResourceExtension(Binding binding, string defaultValue, Type resourcetype)
        {
            Key = EvalBinding<string>(binding);
            DefaultValue = defaultValue;
            ResourceType = resourcetype;
        }

        public ResourceExtension(Binding binding, string defaultValue)
        {
            Key = EvalBinding<string>(binding);
            DefaultValue = defaultValue;
            ResourceType = null;
        }

        /// <summary>
        /// Result of bonding expression 
        /// </summary>
        /// <typeparam name="T">Bonded type</typeparam>
        /// <param name="b">Bonding expression</param>
        /// <returns>Value of bond result</returns>
        public T EvalBinding<T>(Binding b)
        {
            // The binding is attached to a throwaway DummyDO only to get its current value. The
            // cast to T fails at run time if the bound value is neither null nor a T.
            var d = new DummyDO();
            BindingOperations.SetBinding(d, DummyDO.ValueProperty, b);
            return (T)d.Value;
        }

        /// <summary>
        /// Provides value for ResourceExtension
        /// </summary>
        /// <param name="serviceProvider">ServiceProvider</param>
        /// <returns>Provided value</returns>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // The default metadata of IsInDesignModeProperty is true only inside the designer,
            // which gets the bare default value without the "%" or "#" marks that the manager adds
            // at run time.
            if ((bool)DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue)
            {
                return DefaultValue;
            }

            try
            {
                // LocalizationData raises no change notifications, so the translated text is read
                // when the binding first resolves and is not refreshed afterwards.
                var binding = new Binding("Value")
                {
                    Source = new LocalizationData(Key, DefaultValue, ResourceType)
                };
                // When the target is a dependency property this yields a BindingExpression;
                // otherwise the Binding object itself is returned.
                return binding.ProvideValue(serviceProvider);
            }
            catch (Exception e)
            {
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
            /// The dependency property exists only to give EvalBinding a target to bind to.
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
