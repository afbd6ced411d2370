/*
 * Part of the CRM stand-in (see Program.cs): names every data contract type of the two SDK
 * assemblies by its contract name and namespace, so that derived types such as BulkDeleteRequest
 * or OptionSetValue in an object-typed value travel both ways.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml;

namespace CrmServer
{
    internal class SdkResolver : DataContractResolver
    {
        private readonly Dictionary<Type, XmlQualifiedName> names = new Dictionary<Type, XmlQualifiedName>();
        private readonly Dictionary<XmlQualifiedName, Type> types = new Dictionary<XmlQualifiedName, Type>();

        public SdkResolver()
        {
            var exporter = new XsdDataContractExporter();
            var sdkTypes = typeof(Microsoft.Xrm.Sdk.Entity).Assembly.GetTypes().Concat(typeof(Microsoft.Crm.Sdk.Messages.BulkDeleteRequest).Assembly.GetTypes());
            foreach (var type in sdkTypes.Where(t => t.IsPublic && !t.IsGenericTypeDefinition && (t.IsDefined(typeof(DataContractAttribute), false) || t.IsDefined(typeof(CollectionDataContractAttribute), false))))
            {
                var name = exporter.GetSchemaTypeName(type);
                this.names[type] = name;
                this.types[name] = type;
            }
        }

        public override bool TryResolveType(Type type, Type declaredType, DataContractResolver knownTypeResolver, out XmlDictionaryString typeName, out XmlDictionaryString typeNamespace)
        {
            XmlQualifiedName name;
            if (this.names.TryGetValue(type, out name))
            {
                var dictionary = new XmlDictionary();
                typeName = dictionary.Add(name.Name);
                typeNamespace = dictionary.Add(name.Namespace);
                return true;
            }

            return knownTypeResolver.TryResolveType(type, declaredType, null, out typeName, out typeNamespace);
        }

        public override Type ResolveName(string typeName, string typeNamespace, Type declaredType, DataContractResolver knownTypeResolver)
        {
            Type type;
            return this.types.TryGetValue(new XmlQualifiedName(typeName, typeNamespace), out type) ? type : knownTypeResolver.ResolveName(typeName, typeNamespace, declaredType, null);
        }
    }
}
