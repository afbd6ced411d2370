/*
 * Launcher for running the unchanged CRM program (BulkDelete.exe) under Mono. Mono's WCF leaves out
 * five things that the CRM SDK's client proxies rely on, its HTTP client can't finish a call
 * made from the program's UI thread, and its Application.DoEvents drops the request to exit that
 * closing the window makes; this patches them at run time (with Harmony), points the
 * application domain at the program's own .config, and runs the program in the same domain. On
 * Windows the program runs without it.
 * Usage (from the program's folder, which holds its XML files): mono MonoWcf.exe BulkDelete.exe
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Windows.Forms;
using System.Xml;
using HarmonyLib;

namespace MonoWcf
{
    public static class MonoWcfPatch
    {
        private static readonly ConditionalWeakTable<MetadataImporter, Dictionary<XmlQualifiedName, ContractDescription>> KnownContracts =
            new ConditionalWeakTable<MetadataImporter, Dictionary<XmlQualifiedName, ContractDescription>>();

        private static bool applied;

        [STAThread]
        private static int Main(string[] args)
        {
            var program = Path.GetFullPath(args[0]);
            UseConfiguration(program + ".config");

            // The program's own assemblies, whatever version is asked for, as its binding
            // redirects would give them.
            AppDomain.CurrentDomain.AssemblyResolve += (sender, e) =>
            {
                var file = Path.Combine(Path.GetDirectoryName(program), new AssemblyName(e.Name).Name + ".dll");
                return File.Exists(file) ? Assembly.LoadFrom(file) : null;
            };
            Apply();
            return AppDomain.CurrentDomain.ExecuteAssembly(program, args.Skip(1).ToArray());
        }

        /// <summary>
        /// Makes the given file the configuration of this application domain, as it is for the
        /// program when it runs on its own. Mono reads it from the domain's own setup, and only
        /// before the configuration is first used.
        /// </summary>
        private static void UseConfiguration(string configFile)
        {
            var setup = typeof(AppDomain).GetProperty("SetupInformationNoCopy", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(AppDomain.CurrentDomain);
            ((AppDomainSetup)setup).ConfigurationFile = configFile;
        }

        /// <summary>
        /// Patches the gaps of Mono's WCF; later calls do nothing.
        /// </summary>
        public static void Apply()
        {
            if (applied)
            {
                return;
            }

            applied = true;

            // Mono's HTTP client continues its own awaits on the current synchronization
            // context. The program calls the services from its UI thread and waits there, so a
            // Windows Forms context would never run them.
            WindowsFormsSynchronizationContext.AutoInstall = false;

            var harmony = new Harmony("monowcf.patch");
            var patches = typeof(MonoWcfPatch);
            harmony.Patch(AccessTools.PropertyGetter(typeof(MetadataImporter), "KnownContracts"), prefix: new HarmonyMethod(patches, "KnownContractsPrefix"));
            harmony.Patch(AccessTools.Method(typeof(WsdlImporter), "ImportAllEndpoints"), postfix: new HarmonyMethod(patches, "ImportAllEndpointsPostfix"));
            harmony.Patch(AccessTools.PropertyGetter(typeof(ChannelFactory), "Credentials"), postfix: new HarmonyMethod(patches, "CredentialsPostfix"));
            foreach (var method in typeof(ContractDescription).GetMethods().Where(m => m.IsStatic && m.Name == "GetContract"))
            {
                harmony.Patch(method, postfix: new HarmonyMethod(patches, "GetContractPostfix"));
            }

            foreach (var method in typeof(DataContractSerializerOperationBehavior).GetMethods().Where(m => m.Name == "CreateSerializer"))
            {
                harmony.Patch(method, prefix: new HarmonyMethod(patches, "CreateSerializerPrefix"));
            }

            harmony.Patch(AccessTools.Method(typeof(Application), "DoEvents"), postfix: new HarmonyMethod(patches, "DoEventsPostfix"));
        }

        // Where the main window was closed while DoEvents ran, the quit message that Application.Exit
        // posted was taken off the queue with the rest, and one posted now would go to the closed
        // window and be lost: the thread's context lets the window go and the exit is asked again.
        private static void DoEventsPostfix()
        {
            var thread = typeof(Application).GetNestedType("MWFThread", BindingFlags.NonPublic);
            var current = thread.GetProperty("Current", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            var context = (ApplicationContext)thread.GetProperty("Context", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(current);
            if (context != null && context.MainForm != null && context.MainForm.IsDisposed)
            {
                context.MainForm = null;
                Application.Exit();
            }
        }

        // The getter throws NotImplementedException: each importer gets a dictionary of its own.
        private static bool KnownContractsPrefix(MetadataImporter __instance, ref Dictionary<XmlQualifiedName, ContractDescription> __result)
        {
            __result = KnownContracts.GetOrCreateValue(__instance);
            return false;
        }

        // The imported endpoints get the known contract of the same name and namespace.
        private static void ImportAllEndpointsPostfix(WsdlImporter __instance, ServiceEndpointCollection __result)
        {
            var known = KnownContracts.GetOrCreateValue(__instance);
            foreach (var endpoint in __result)
            {
                ContractDescription contract;
                if (known.TryGetValue(new XmlQualifiedName(endpoint.Contract.Name, endpoint.Contract.Namespace), out contract))
                {
                    endpoint.Contract = contract;
                }
            }
        }

        // An endpoint without ClientCredentials gets one, so that credentials can be set.
        private static void CredentialsPostfix(ChannelFactory __instance, ref ClientCredentials __result)
        {
            if (__result == null && __instance.Endpoint != null)
            {
                __result = new ClientCredentials();
                __instance.Endpoint.Behaviors.Add(__result);
            }
        }

        // The contract gets its interface's contract behaviors, and each operation a data
        // contract serializer behavior.
        private static void GetContractPostfix(ContractDescription __result)
        {
            foreach (var behavior in __result.ContractType.GetCustomAttributes(true).OfType<IContractBehavior>())
            {
                if (!__result.Behaviors.Contains(behavior.GetType()))
                {
                    __result.Behaviors.Add(behavior);
                }
            }

            foreach (var operation in __result.Operations)
            {
                if (operation.Behaviors.Find<DataContractSerializerOperationBehavior>() == null)
                {
                    operation.Behaviors.Add(new DataContractSerializerOperationBehavior(operation));
                }
            }
        }

        // The serializer is built with the behavior's DataContractResolver.
        private static bool CreateSerializerPrefix(DataContractSerializerOperationBehavior __instance, object[] __args, ref XmlObjectSerializer __result)
        {
            var type = (Type)__args[0];
            var knownTypes = (IList<Type>)__args[3];
            var name = __args[1] as XmlDictionaryString;
            __result = name != null
                ? new DataContractSerializer(type, name, (XmlDictionaryString)__args[2], knownTypes, __instance.MaxItemsInObjectGraph, __instance.IgnoreExtensionDataObject, false, __instance.DataContractSurrogate, __instance.DataContractResolver)
                : new DataContractSerializer(type, (string)__args[1], (string)__args[2], knownTypes, __instance.MaxItemsInObjectGraph, __instance.IgnoreExtensionDataObject, false, __instance.DataContractSurrogate, __instance.DataContractResolver);
            return false;
        }
    }
}
