/*
 * Encrypts or decrypts an object in place by reflection, passing its marked properties through an
 * IValueEncrypter. Transform handles, in order, string properties, date properties, nested objects
 * and collections. Nested objects and non-string collection elements go back through Encrypt or
 * Decrypt, so a whole object graph is processed. A property is selected when IEncryptedObject
 * lists its name or it carries the matching attribute.
 */
namespace ElsaFen.LANDENEX.Encrypter.Encrypter
{
    #region

    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Reflection;

    using ElsaFen.LANDENEX.DataComponents;

    #endregion

    public class ObjectEncrypter : IObjectEncrypter
    {
        private readonly IValueEncrypter valueEncrypter;
        public ObjectEncrypter(IValueEncrypter valueEncrypter)
        {
            this.valueEncrypter = valueEncrypter;
        }

        public void Encrypt(object obj)
        {
            // Encrypt is generic; converting it to Func<string, string> fixes T as string.
            Transform(obj, valueEncrypter.Encrypt, valueEncrypter.EncryptDate, Encrypt);
        }

        public void Decrypt(object obj)
        {
            Transform(obj, valueEncrypter.Decrypt, valueEncrypter.DecryptDate, Decrypt);
        }

        private static void Transform(
            object obj, 
            Func<string, string> stringTransform, 
            Func<string, string> dateTransform,
            Action<object> objectTransform)
        {
            foreach (var property in GetEncryptedStringProperties(obj))
            {
                TransformStringProperty(obj, property, stringTransform);
            }

            foreach (var property in GetEncryptedDateProperties(obj))
            {
                TransformStringProperty(obj, property, dateTransform);
            }

            foreach (var property in GetEncryptedObjectProperties(obj))
            {
                TransformObjectProperty(obj, property, objectTransform);
            }

            // String elements of a list always use the string transform, never the date one.
            foreach (var property in GetEncryptedListProperties(obj))
            {
                TransformListProperty(obj, property, stringTransform, objectTransform);
            }
        }

        private static void TransformObjectProperty(
            object obj,
            PropertyInfo property,
            Action<object> func)
        {
            var value = property.GetValue(obj, null);
            if (value != null)
            {
                // The nested value is changed in place, so the property itself is never set.
                func(value);
            }
        }

        private static void TransformStringProperty(
            object obj, 
            PropertyInfo property, 
            Func<string, string> func)
        {
            // Any value is read through ToString and written back as a string, so the property
            // must have a setter that accepts a string; null or empty values are left as they are.
            var currentValue = property.GetValue(obj, null)?.ToString();
            if (!string.IsNullOrEmpty(currentValue))
            {
                property.SetValue(obj, func(currentValue), null);
            }
        }

        private static void TransformListProperty(
            object obj,
            PropertyInfo property,
            Func<string, string> stringFunc,
            Action<object> objectFunc)
        {
            var value = property.GetValue(obj, null);
            if (value == null) return;

            var enumerableValue = value as IEnumerable;
            if (enumerableValue == null) return;

            // Checked before IList<string> because Collection<string> also implements that
            // interface; the later branch would set a List<string>, which a Collection<string>
            // property could not take.
            var collectionValue = value as Collection<string>;
            if (collectionValue != null)
            {
                // Every element, null or empty ones included, goes through the transform; through
                // ValueEncrypter both become empty strings.
                property.SetValue(obj, new Collection<string>(collectionValue.Select(stringFunc).ToList()), null);
                return;
            }

            var listValue = value as IList<string>;
            if (listValue != null)
            {
                // The property receives a new List<string>, so its type must accept one.
                property.SetValue(obj, listValue.Select(stringFunc).ToList(), null);
                return;
            }

            // Other enumerables are not replaced; each element is transformed in place.
            foreach (var element in enumerableValue)
            {
                objectFunc(element);
            }
        }

        private static IEnumerable<PropertyInfo> GetEncryptedStringProperties(object obj)
        {
            var names = (obj as IEncryptedObject)?.GetEncryptedStringProperties();
            // When obj is not an IEncryptedObject the name list is null, which becomes empty, so
            // only attributes decide.
            return FilterProperties(obj.GetType(), names ?? Enumerable.Empty<string>(), typeof(EncryptedStringAttribute));
        }

        private static IEnumerable<PropertyInfo> GetEncryptedDateProperties(object obj)
        {
            var names = (obj as IEncryptedObject)?.GetEncryptedDateProperties();
            return FilterProperties(obj.GetType(), names ?? Enumerable.Empty<string>(), typeof(EncryptedDateAttribute));
        }

        private static IEnumerable<PropertyInfo> GetEncryptedObjectProperties(object obj)
        {
            return FilterProperties(obj.GetType(), Enumerable.Empty<string>(), typeof (EncryptedObjectAttribute));
        }

        private static IEnumerable<PropertyInfo> GetEncryptedListProperties(object obj)
        {
            return FilterProperties(obj.GetType(), Enumerable.Empty<string>(), typeof (EncryptedListAttribute));
        }

        private static IEnumerable<PropertyInfo> FilterProperties(Type type, IEnumerable<string> names, Type attribute)
        {
            return
                type.GetProperties()
                    .Where(
                        p =>
                        names.Contains(p.Name) || Attribute.IsDefined(p, attribute));
        }
    }
}
