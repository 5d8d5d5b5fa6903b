/*
 * Loads an external assembly from a given path at run time, finds its exported CJTLwawiExtern
 * class and one named method, then invokes that method with connection details and three integer
 * ids. Each public entry point converts its string arguments and calls Load, which fills wawiDll,
 * wawiType and wawiMethod in that order. It then calls TriggerWorkflow, which uses those fields. A
 * failed load, or a missing or duplicated class or method, prints a message and ends the process
 * through Program.Close. After the call, thread ids that were not present before it are stored in
 * Program.workingThreads, which Program.Call then polls.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;

namespace X86Wrapper.JTL
{
    public class Workflow
    {
        /// <summary>
        /// Set by LoadAssembly, LoadType and LoadMethod in that order. Each step reads the field
        /// the previous one set, so they must all run through Load before TriggerWorkflow.
        /// </summary>
        Assembly wawiDll;
        Type wawiType;
        MethodInfo wawiMethod;
        private const string WAWI_CLASS = "CJTLwawiExtern";

        /// <summary>
        /// The array order must match the external method's signature: four strings followed by
        /// three ints. Convert.ToInt32 throws FormatException for non-numeric text before
        /// TriggerWorkflow's try block is entered, so that exception leaves this method. A null
        /// string becomes 0.
        /// </summary>
        public void JTL_WorkflowAuftrag(string path, string server, string database, string user, string pass, string benutzer, string bestellung, string eventId)
        {
            string methodName = "JTL_WorkflowAuftrag";

            Load(path, methodName);
            object[] parameters = new object[] {
                server,
                database,
                user,
                pass,
                Convert.ToInt32(benutzer),
                Convert.ToInt32(bestellung),
                Convert.ToInt32(eventId)
            };
            TriggerWorkflow(parameters, methodName);
        }

        /// <summary>
        /// Same sequence as JTL_WorkflowAuftrag, with kunde in the slot where that method passes
        /// bestellung.
        /// </summary>
        public void JTL_WorkflowKunde(string path, string server, string database, string user, string pass, string benutzer, string kunde, string eventId)
        {
            string methodName = "JTL_WorkflowKunde";

            Load(path, methodName);
            object[] parameters = new object[] {
                server,
                database,
                user,
                pass,
                Convert.ToInt32(benutzer),
                Convert.ToInt32(kunde),
                Convert.ToInt32(eventId)
            };
            TriggerWorkflow(parameters, methodName);
        }

        private void Load(string path, string methodToCall)
        {
            LoadAssembly(path);
            LoadType(WAWI_CLASS);
            LoadMethod(methodToCall);
        }

        private void LoadAssembly(string path)
        {
            try
            {
                // LoadFrom errors such as a missing file or a bad image are only printed here. The
                // null check below decides whether to stop.
                wawiDll = Assembly.LoadFrom(path);
            }
            catch(Exception ex)
            {
                Console.WriteLine(ex);
            }

            if(wawiDll == null)
            {
                Console.WriteLine("Could not load external assembly from {0}", path);
                Program.Close(5);
            }
            Console.WriteLine("External assembly successfully loaded from {0}", path);
        }

        private void LoadType(string classToLoad)
        {
            // Matches by simple Name only, ignoring namespace, so exported types with the same
            // name in different namespaces count as duplicates and stop the run.
            var allTypes = wawiDll.GetExportedTypes().Where(t => t.Name.Equals(classToLoad)).ToList();
            if (allTypes.Count == 0)
            {
                Console.WriteLine("Class not found.");
                Program.Close(5);
            }
            else if (allTypes.Count > 1)
            {
                Console.WriteLine("Found duplicated classes.");
                Program.Close(5);
            }
            // Close ends the process, so index 0 is reached only when exactly one type matched.
            wawiType = allTypes[0];
            Console.WriteLine("Class successfully loaded: {0}", classToLoad);
        }

        private void LoadMethod(string methodToCall)
        {
            // GetMethods returns public methods, including inherited ones. Overloads of the same
            // name therefore count as duplicates, and only a single match proceeds.
            var allMethods = wawiType.GetMethods().Where(m => m.Name.Equals(methodToCall)).ToList();
            if (allMethods.Count == 0)
            {
                Console.WriteLine("Method not found.");
                Program.Close(5);
            }
            else if (allMethods.Count > 1)
            {
                Console.WriteLine("Found duplicated methods.");
                Program.Close(5);
            }
            wawiMethod = allMethods[0];
            Console.WriteLine("Method successfully loaded: {0}", methodToCall);
        }

        private void TriggerWorkflow(object[] parameters, string methodName)
        {
            // Exceptions from the invoke are printed, not rethrown. Program.Call then continues to
            // its monitoring step with whatever workingThreads holds.
            try 
            {
                // store alive threads before triggering workflow (OfType skips the entries Mono leaves empty);
                var aliveThreads = Process.GetCurrentProcess().Threads.OfType<ProcessThread>().Select(thread => thread.Id).ToList();

                if (wawiMethod.IsStatic)
                {
                    wawiMethod.Invoke(null, parameters);
                }
                else
                {
                    // Requires a public parameterless constructor on the external class. A fresh
                    // instance is created for every call.
                    var instance = Activator.CreateInstance(wawiType);                  
                    wawiMethod.Invoke(instance, parameters);
                }

                Console.WriteLine("");
                Console.WriteLine(string.Format("Successfully triggered workflow {0}", methodName));

                // check for new threads 
                if(Process.GetCurrentProcess().Threads.Count > 0)
                {
                    Console.WriteLine("");
                    Console.WriteLine("Monitoring working threads:");
                    // Replaced on each trigger, so ids recorded by an earlier call are dropped.
                    Program.workingThreads = new List<int>();

                    // Compares against the snapshot taken before the invoke. For example, if ids
                    // {1,2,3} existed before and {1,2,3,7,8} exist after, 7 and 8 are recorded,
                    // which meets the two-thread minimum Program.Call needs to start monitoring.
                    foreach (ProcessThread thread in Process.GetCurrentProcess().Threads.OfType<ProcessThread>())
                    {
                        if (!aliveThreads.Contains(thread.Id))
                        {
                            Console.WriteLine(" - Found new wawi thread with id: {0}", thread.Id);
                            Program.workingThreads.Add(thread.Id);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("");
                Console.WriteLine(string.Format("Error on triggering workflow {0}:", methodName));
                Console.WriteLine(ex);
            }
        }
    }
}
