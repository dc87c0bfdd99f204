/*
 * Checks the three model files of each database against the classes generated for them. Models
 * feeds each test a model resource name and its context type. Resource opens the embedded .csdl,
 * .ssdl or .msl from the context's assembly, and Conceptual loads the conceptual part. The tests
 * load the three parts together and generate mapping views; match entity classes, scalar and
 * navigation properties and relationship attributes to the conceptual model; and match each
 * ObjectSet property and AddTo method to an entity set through the string literal in its body. The
 * last theory walks every method reachable from each contract's implementation, using the IL that
 * Instructions decodes.
 */
extern alias EF6;

using System;
using System.Collections.Generic;
using System.Data.Objects;
using System.Data.Objects.DataClasses;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Xml;
using ElsaFen.LANDENEX.AuditTrail;
using ElsaFen.LANDENEX.Model.DBContextFactory;
using ElsaFen.LANDENEX.Schemas;
using Xunit;
using Edm = EF6::System.Data.Entity.Core.Metadata.Edm;
using Mapping = EF6::System.Data.Entity.Core.Mapping;

namespace ElsaFen.LANDENEX.Tests.Schemas
{
    /// <summary>
    /// The EF4 model files of the three databases, checked with the metadata classes of EF6 (EF4 cannot
    /// load model files under Mono), against the entity classes and contexts that use them.
    /// </summary>
    public class ModelTests
    {
        /// <summary>
        /// Model resource base name and the context type whose assembly embeds its three files; the
        /// container in the .csdl must carry the context's class name.
        /// </summary>
        public static IEnumerable<object[]> Models => new[]
        {
            new object[] { "LANDENEXModel", typeof(LANDENEXEntities) },
            new object[] { "LANDENEXSysModel", typeof(LANDENEXSysEntities) },
            new object[] { "AuditTrailModel", typeof(AuditTrailEntities) }
        };

        /// <summary>
        /// A missing resource fails with the assembly and resource name rather than as a null
        /// stream handed to XmlReader.Create.
        /// </summary>
        private static XmlReader Resource(Type context, string name)
        {
            var stream = context.Assembly.GetManifestResourceStream(name);
            Assert.True(stream != null, context.Assembly.GetName().Name + " lacks " + name);
            return XmlReader.Create(stream);
        }

        /// <summary>
        /// Loads only the conceptual schema; errors are compared as strings so a failure prints
        /// every message.
        /// </summary>
        private static Edm.EdmItemCollection Conceptual(string model, Type context)
        {
            var items = Edm.EdmItemCollection.Create(new[] { Resource(context, model + ".csdl") }, null, out var errors);
            Assert.Empty(errors.Select(e => e.ToString()));
            return items;
        }

        [Theory]
        [MemberData(nameof(Models))]
        public void ModelFilesLoadTogetherAndGenerateMappingViews(string model, Type context)
        {
            var conceptual = Conceptual(model, context);
            // The storage schema must load on its own and target the "2008" provider manifest
            // token.
            var store = Edm.StoreItemCollection.Create(new[] { Resource(context, model + ".ssdl") }, null, null, out var storeErrors);
            Assert.Empty(storeErrors.Select(e => e.ToString()));
            Assert.Equal("2008", store.ProviderManifestToken);
            // The mapping is loaded against the two collections above, so a mapping naming an
            // entity or store item missing from either fails here.
            var mapping = Mapping.StorageMappingItemCollection.Create(conceptual, store, new[] { Resource(context, model + ".msl") }, null, out var mappingErrors);
            Assert.Empty(mappingErrors.Select(e => e.ToString()));

            var viewErrors = new List<Edm.EdmSchemaError>();
            // Generating the views checks the mapping beyond loading it; the errors land in
            // viewErrors, which must stay empty, and at least one view must come out.
            var views = mapping.GenerateViews(viewErrors);
            Assert.Empty(viewErrors.Select(e => e.ToString()));
            Assert.NotEmpty(views);
            Assert.Equal(context.Name, conceptual.GetItems<Edm.EntityContainer>().Single().Name);
        }

        [Theory]
        [MemberData(nameof(Models))]
        public void EntityClassesAndRelationshipsStandInTheConceptualModel(string model, Type context)
        {
            var conceptual = Conceptual(model, context);
            // Namespace taken from the first entity type, so a model needs at least one (First
            // throws on none); classes of other schema namespaces in the assembly are filtered out
            // by it.
            var schema = conceptual.GetItems<Edm.EntityType>().First().NamespaceName;
            var classes = context.Assembly.GetTypes()
                .Select(t => new { Type = t, Edm = t.GetCustomAttribute<EdmEntityTypeAttribute>() })
                .Where(c => c.Edm != null && c.Edm.NamespaceName == schema).ToList();
            // Same entity names on both sides, compared sorted so declaration order does not
            // matter.
            Assert.Equal(conceptual.GetItems<Edm.EntityType>().Select(e => e.Name).OrderBy(n => n), classes.Select(c => c.Edm.Name).OrderBy(n => n));

            foreach (var c in classes)
            {
                var entity = conceptual.GetItem<Edm.EntityType>(schema + "." + c.Edm.Name);
                var scalars = c.Type.GetProperties().Select(p => new { Property = p, Edm = p.GetCustomAttribute<EdmScalarPropertyAttribute>() }).Where(p => p.Edm != null).ToList();
                Assert.Equal(entity.Properties.Select(p => p.Name).OrderBy(n => n), scalars.Select(p => p.Property.Name).OrderBy(n => n));
                foreach (var s in scalars)
                {
                    var property = entity.Properties[s.Property.Name];
                    var where = c.Edm.Name + "." + property.Name;
                    // Nullable<T> properties are unwrapped before comparison, e.g. an int?
                    // property must map to an Int32 primitive.
                    Assert.True((Nullable.GetUnderlyingType(s.Property.PropertyType) ?? s.Property.PropertyType) == property.PrimitiveType.ClrEquivalentType, where + " type");
                    Assert.True(s.Edm.IsNullable == property.Nullable, where + " nullability");
                    // For value types the CLR nullability must agree with the model as well;
                    // reference types such as string pass this check either way and rely on the
                    // attribute check above.
                    Assert.True(!s.Property.PropertyType.IsValueType || (Nullable.GetUnderlyingType(s.Property.PropertyType) != null) == property.Nullable, where + " CLR nullability");
                    // A property is a key in the class attribute exactly when it is one of the
                    // entity's key members.
                    Assert.True(s.Edm.EntityKeyProperty == entity.KeyMembers.Contains(property.Name), where + " key");
                }

                var navigations = c.Type.GetProperties().Select(p => new { Property = p, Edm = p.GetCustomAttribute<EdmRelationshipNavigationPropertyAttribute>() }).Where(p => p.Edm != null).ToList();
                Assert.Equal(entity.NavigationProperties.Select(p => p.Name).OrderBy(n => n), navigations.Select(p => p.Property.Name).OrderBy(n => n));
                foreach (var n in navigations)
                {
                    var navigation = entity.NavigationProperties[n.Property.Name];
                    // A collection navigation is an EntityCollection<T> and counts as many; a
                    // reference navigation's type is the target entity class itself.
                    var many = n.Property.PropertyType.IsGenericType && n.Property.PropertyType.GetGenericTypeDefinition() == typeof(EntityCollection<>);
                    var target = many ? n.Property.PropertyType.GetGenericArguments()[0] : n.Property.PropertyType;
                    var where = c.Edm.Name + "." + n.Property.Name;
                    Assert.True(n.Edm.RelationshipNamespaceName + "." + n.Edm.RelationshipName == navigation.RelationshipType.FullName, where + " relationship");
                    Assert.True(n.Edm.TargetRoleName == navigation.ToEndMember.Name, where + " role");
                    Assert.True(many == (navigation.ToEndMember.RelationshipMultiplicity == Edm.RelationshipMultiplicity.Many), where + " multiplicity");
                    // The to-end's type is a RefType whose ElementType is the entity the
                    // navigation points at.
                    Assert.Equal(target.GetCustomAttribute<EdmEntityTypeAttribute>().Name, ((Edm.RefType)navigation.ToEndMember.TypeUsage.EdmType).ElementType.Name);
                }
            }

            // Relationships are declared as assembly-level attributes and filtered to this
            // schema's namespace.
            var relationships = context.Assembly.GetCustomAttributes<EdmRelationshipAttribute>().Where(r => r.RelationshipNamespaceName == schema).ToList();
            Assert.Equal(conceptual.GetItems<Edm.AssociationType>().Select(a => a.Name).OrderBy(n => n), relationships.Select(r => r.RelationshipName).OrderBy(n => n));
            foreach (var r in relationships)
            {
                var association = conceptual.GetItem<Edm.AssociationType>(schema + "." + r.RelationshipName);
                // Both ends are checked by role name, multiplicity and entity type. Multiplicities
                // are compared by name because the attribute's EF4 enum and the EF6 metadata enum
                // are distinct types.
                foreach (var end in new[] { Tuple.Create(r.Role1Name, r.Role1Multiplicity, r.Role1Type), Tuple.Create(r.Role2Name, r.Role2Multiplicity, r.Role2Type) })
                {
                    var member = association.AssociationEndMembers[end.Item1];
                    Assert.Equal(end.Item2.ToString(), member.RelationshipMultiplicity.ToString());
                    Assert.Equal(end.Item3.GetCustomAttribute<EdmEntityTypeAttribute>().Name, ((Edm.RefType)member.TypeUsage.EdmType).ElementType.Name);
                }

                Assert.Equal(r.IsForeignKey, association.IsForeignKey);
            }
        }

        [Theory]
        [MemberData(nameof(Models))]
        public void EachObjectSetOfTheContextNamesAnEntitySetOfItsType(string model, Type context)
        {
            var container = Conceptual(model, context).GetItems<Edm.EntityContainer>().Single();
            // Pairs each ObjectSet<T> getter and each AddTo method with the entity type it serves.
            // Only the getters are counted against the entity sets, so each set needs exactly one
            // ObjectSet property.
            var sets = context.GetProperties().Where(p => p.PropertyType.IsGenericType && p.PropertyType.GetGenericTypeDefinition() == typeof(ObjectSet<>))
                .Select(p => new { Method = p.GetMethod, Type = p.PropertyType.GetGenericArguments()[0] })
                .Concat(context.GetMethods().Where(m => m.Name.StartsWith("AddTo")).Select(m => new { Method = m, Type = m.GetParameters()[0].ParameterType }))
                .ToList();
            Assert.Equal(container.EntitySets.Count, sets.Count(s => s.Method.Name.StartsWith("get_")));
            foreach (var s in sets)
            {
                // The entity set name is read as the single string literal (ldstr) in the method's
                // IL; a body with none or with more than one fails at Single.
                var name = Instructions(s.Method).Where(i => i.Item1 == OpCodes.Ldstr).Select(i => s.Method.Module.ResolveString(i.Item2)).Single();
                // Lookup is case-sensitive, because ignoreCase is false.
                Assert.True(container.TryGetEntitySetByName(name, false, out var entitySet), s.Method.Name + " names " + name);
                Assert.Equal(s.Type.GetCustomAttribute<EdmEntityTypeAttribute>().Name, entitySet.ElementType.Name);
            }
        }

        /// <summary>
        /// Return types of DbContextFactory's public static methods, plus IAuditTrailEngine.
        /// </summary>
        public static IEnumerable<object[]> Contracts => typeof(DbContextFactory).GetMethods(BindingFlags.Public | BindingFlags.Static)
            .Select(m => new object[] { m.ReturnType }).Concat(new[] { new object[] { typeof(IAuditTrailEngine) } });

        /// <summary>
        /// Every member of a contract the models reach the database through is implemented in Schemas (or
        /// AuditTrail), and nothing the implementation calls inside those assemblies has an empty body.
        /// </summary>
        [Theory]
        [MemberData(nameof(Contracts))]
        public void PathFromEachContractMemberToTheDatabaseIsComplete(Type contract)
        {
            var own = new[] { typeof(LANDENEXEntities).Assembly, typeof(AuditTrailEntities).Assembly };
            // Exactly one class in the two assemblies may implement the contract; Single fails on
            // none or several.
            var implementation = own.SelectMany(a => a.GetTypes()).Single(t => t.IsClass && contract.IsAssignableFrom(t));
            var map = implementation.GetInterfaceMap(contract);
            Assert.NotEmpty(map.TargetMethods);
            // Roots are the methods implementing the interface plus every instance constructor, so
            // field set-up is walked too.
            var roots = map.TargetMethods.Concat<MethodBase>(implementation.GetConstructors(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance));

            // Depth-first walk over calls: seen stops revisits and recursion cycles.
            var seen = new HashSet<MethodBase>();
            var pending = new Stack<MethodBase>(roots);
            while (pending.Count > 0)
            {
                var method = pending.Pop();
                // Not followed: methods outside the two assemblies, abstract methods and methods
                // without an IL body.
                if (!seen.Add(method) || method.IsAbstract || !own.Contains(method.Module.Assembly) || method.GetMethodBody() == null)
                {
                    continue;
                }

                var body = Instructions(method).ToList();
                // A body of nothing but nop and ret counts as empty.
                Assert.True(body.Any(i => i.Item1 != OpCodes.Nop && i.Item1 != OpCodes.Ret), method.DeclaringType.Name + "." + method.Name + " is empty");
                foreach (var call in body.Where(i => i.Item1.OperandType == OperandType.InlineMethod))
                {
                    // Tokens resolve in the caller's module, with the generic type and method
                    // arguments passed so calls inside generic code resolve.
                    var callee = method.Module.ResolveMethod(call.Item2, method.DeclaringType.IsGenericType ? method.DeclaringType.GetGenericArguments() : null, method.IsGenericMethod ? method.GetGenericArguments() : null);
                    // Any call whose target is declared on NotImplementedException, such as new
                    // NotImplementedException(), fails.
                    Assert.False(callee.DeclaringType == typeof(NotImplementedException), method.Name + " is not implemented");
                    pending.Push(callee);
                }
            }
        }

        /// <summary>
        /// Every public OpCodes field, keyed by its 16-bit Value; two-byte opcodes become negative
        /// keys once their value is held as a short.
        /// </summary>
        private static readonly Dictionary<short, OpCode> OpCodeByValue = typeof(OpCodes).GetFields(BindingFlags.Public | BindingFlags.Static)
            .Select(f => (OpCode)f.GetValue(null)).ToDictionary(o => o.Value);

        /// <summary>The opcodes of a method body with their 4-byte token operands (0 for other operands).</summary>
        private static IEnumerable<Tuple<OpCode, int>> Instructions(MethodBase method)
        {
            var il = method.GetMethodBody().GetILAsByteArray();
            for (var i = 0; i < il.Length;)
            {
                // A first byte of 0xFE marks a two-byte opcode, e.g. bytes FE 01 give the key
                // (short)0xFE01; any other byte is a one-byte opcode.
                var opCode = OpCodeByValue[il[i] == 0xFE ? (short)(0xFE00 | il[i + 1]) : il[i]];
                // Skips the opcode's own one or two bytes; the operand, if any, follows.
                i += opCode.Size;
                var token = 0;
                switch (opCode.OperandType)
                {
                    case OperandType.InlineNone: break;
                    case OperandType.ShortInlineBrTarget:
                    case OperandType.ShortInlineI:
                    case OperandType.ShortInlineVar: i += 1; break;
                    case OperandType.InlineVar: i += 2; break;
                    case OperandType.InlineI8:
                    case OperandType.InlineR: i += 8; break;
                    // A switch operand is a 4-byte count n followed by n 4-byte targets, e.g. 3
                    // targets take 4 + 12 = 16 bytes.
                    case OperandType.InlineSwitch: i += 4 + 4 * BitConverter.ToInt32(il, i); break;
                    // Every remaining operand is 4 bytes. Callers filter by opcode, so only ldstr
                    // string tokens and method-call tokens are used.
                    default: token = BitConverter.ToInt32(il, i); i += 4; break;
                }

                yield return Tuple.Create(opCode, token);
            }
        }
    }
}
