/*
 * Stores and restores objects with BinaryFormatter, swapping type names through a short table of
 * moved classes. When writing, listed types are recorded under their legacy assembly and type
 * names. When reading, those names map back to the current types, and any other name must resolve
 * to an allowed type or reading fails. Each binder builds its own MovedClasses from the same fixed
 * entries.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using ElsaFen.LANDENEX.DataComponents;

namespace ElsaFen.LANDENEX.Domain.Serialization
{
    public static class SerializationUtility
    {
        private class MovedClassSerializationBinder : SerializationBinder
        {
            private readonly MovedClasses _movedClasses = new MovedClasses();

            /// <summary>
            /// Types without an entry fall through to the base binder, which leaves both names null
            /// so the formatter writes the type's own names.
            /// </summary>
            public override void BindToName(Type serializedType, out string assemblyName, out string typeName)
            {
                if (_movedClasses.TryGetLegacyTypeName(serializedType, out string legacyAssemblyName, out string legacyTypeName))
                {
                    assemblyName = legacyAssemblyName;
                    typeName = legacyTypeName;
                    return;
                }

                base.BindToName(serializedType, out assemblyName, out typeName);
            }
            public override Type BindToType(string assemblyName, string typeName)
            {
                return Type.GetType($"{typeName}, {assemblyName}");
            }
        }

        private class MovedClassDeserializationBinder : SerializationBinder
        {
            private readonly MovedClasses _movedClasses = new MovedClasses();
            public override Type BindToType(string assemblyName, string typeName)
            {
                // Entries match on the type name alone; the assembly name the stream supplies is
                // not compared.
                if (_movedClasses.TryGetNewType(typeName, out Type newType))
                {
                    return newType;
                }
                // default/original behavior here, if name is not in movedClasses, for the types a stored study or template holds;
                var type = Type.GetType($"{typeName}, {assemblyName}");
                // A name that does not resolve gives null from Type.GetType, which IsStoredType
                // rejects, so the same SerializationException is thrown.
                if (!IsStoredType(type))
                {
                    throw new SerializationException($"{typeName}, {assemblyName} is not a type of a stored study or template.");
                }
                return type;
            }

            private static readonly Type[] StoredFrameworkTypes = { typeof(string), typeof(decimal), typeof(DateTime), typeof(TimeSpan), typeof(Guid), typeof(Nullable<>), typeof(List<>), typeof(Collection<>), typeof(ObservableCollection<>) };

            /// <summary>
            /// Accepts a type that is primitive, an enum, one of the listed framework types or
            /// generic definitions, or from an assembly carrying the program's own name prefix,
            /// provided every generic argument passes too. Arrays are judged by their element type.
            /// List&lt;int&gt; passes through List&lt;&gt; and int; Dictionary&lt;string, int&gt;
            /// fails because Dictionary&lt;,&gt; is not listed.
            /// </summary>
            private static bool IsStoredType(Type type)
            {
                if (type == null)
                {
                    return false;
                }
                if (type.IsArray)
                {
                    return IsStoredType(type.GetElementType());
                }
                var definition = type.IsGenericType ? type.GetGenericTypeDefinition() : type;
                // A generic collection's own helper (ObservableCollection's monitor) counts as its collection.
                var owner = definition.IsNested && definition.DeclaringType.IsGenericTypeDefinition ? definition.DeclaringType : definition;
                return (type.IsPrimitive || type.IsEnum || StoredFrameworkTypes.Contains(owner) || type.Assembly.GetName().Name.StartsWith("ElsaFen.LANDENEX.", StringComparison.Ordinal))
                       && type.GetGenericArguments().All(IsStoredType);
            }
        }

        /// <summary>
        /// Each entry pairs the name written in streams with a current type. The first entry is the
        /// list form of the second, so a stored list of these periods reads back as
        /// List&lt;SpecialTimePeriod&gt;.
        /// </summary>
        private class MovedClasses
        {
            private IEnumerable<MovedClass> _classes;

            public MovedClasses()
            {
                _classes = new []
                {
                    new MovedClass("mscorlib", "System.Collections.Generic.List`1[[ElsaFen.LANDENEX.Helper.SpecialTimePeriod, ElsaFen.LANDENEX.Helper, Version=4.0.0.2, Culture=neutral, PublicKeyToken=null]]", typeof(List<SpecialTimePeriod>)),
                    new MovedClass("ElsaFen.LANDENEX.Helper", "ElsaFen.LANDENEX.Helper.SpecialTimePeriod", typeof(SpecialTimePeriod))
                };
            }

            /// <summary>
            /// Uses an exact, case-sensitive string match, and the first matching entry wins.
            /// </summary>
            public bool TryGetNewType(string legacyTypeName, out Type newType)
            {
                var movedClass = _classes.FirstOrDefault(c => c.LegacyTypeName == legacyTypeName);
                if (movedClass == null)
                {
                    newType = null;
                    return false;
                }
                newType = movedClass.NewType;
                return true;
            }

            public bool TryGetLegacyTypeName(Type newType, out string legacyAssemblyName, out string legacyTypeName)
            {
                var movedClass = _classes.FirstOrDefault(c => c.NewType == newType);
                if (movedClass == null)
                {
                    legacyAssemblyName = null;
                    legacyTypeName = null;
                    return false;
                }
                legacyAssemblyName = movedClass.LegacyAssemblyName;
                legacyTypeName = movedClass.LegacyTypeName;
                return true;
            }
        }



        private class MovedClass
        {
            public MovedClass(string legacyAssemblyName, string legacyTypeName, Type newType)
            {
                LegacyAssemblyName = legacyAssemblyName;
                LegacyTypeName = legacyTypeName;
                NewType = newType;
            }

            public string LegacyAssemblyName { get; }
            public string LegacyTypeName { get; }
            public Type NewType { get; }
        }

        /// <summary>
        /// Returns a MemoryStream left positioned after the written data. The caller owns and
        /// disposes it; DeserializeFromStream rewinds it itself.
        /// </summary>
        public static Stream SerializeToStream<T>(this T objectType)
        {
            var stream = new MemoryStream();
            var formatter = new BinaryFormatter { Binder = new MovedClassSerializationBinder() };
            formatter.Serialize(stream, objectType);
            return stream;
        }

        /// <summary>
        /// Needs a seekable stream, because reading always starts from position 0 whatever the
        /// current position. A result of another type fails the cast with InvalidCastException.
        /// </summary>
        public static T DeserializeFromStream<T>(this Stream stream)
        {
            var formatter = new BinaryFormatter {Binder = new MovedClassDeserializationBinder()};
            stream.Seek(0, SeekOrigin.Begin);
            return (T)formatter.Deserialize(stream);
        }
    }
}
