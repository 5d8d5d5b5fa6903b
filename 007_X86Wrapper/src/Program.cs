/*
 * Console entry point that checks a key in the first argument and then uses reflection to find a
 * public class and method in this assembly. The class and method are named by the second and third
 * arguments, and the method is invoked with the remaining arguments as strings. For a workflow
 * call, Workflow.TriggerWorkflow fills the shared workingThreads list. Call then waits until at
 * least two of those threads have ended or 120 one-second polls pass. Normal and error paths end
 * in Close, which counts down and exits the process, so code after a Close call does not run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Diagnostics;
using System.Threading;

namespace X86Wrapper
{
    public class Program
    {
        /// <summary>
        /// args[0] must equal this string exactly, compared case-sensitively, or Main stops with an
        /// authentication message.
        /// </summary>
        public const string X86_CONTAINER_KEY = "X86_CONTAINER_KEY_PLACEHOLDER";
        /// <summary>
        /// Number of one-second polls in Call, so monitoring lasts at most about 120 seconds before
        /// the final Close(10).
        /// </summary>
        private const int MAXIMUM_WORKING_TIME = 120;
        /// <summary>
        /// Filled by Workflow.TriggerWorkflow with the ids of threads that appeared during the
        /// external call. It stays null if no workflow reached that step, which skips monitoring.
        /// </summary>
        public static List<int> workingThreads;
        private static void Main(string[] args)
        {
            Console.WriteLine("  ");
            Console.WriteLine("  ================================");
            Console.WriteLine("   STARTING UNICORN X86 WRAPPER ");
            Console.WriteLine("  ================================");
            Console.WriteLine("  ");
            Console.WriteLine("  by Example Vendor");
            Console.WriteLine($"  Copyright 2012 - {DateTime.Now.Year}");
            Console.WriteLine("  ");

            // Expected layout is key, class name, method name, then the method's arguments. For
            // example, 11 arguments give 8 method parameters, matching JTL_WorkflowAuftrag.
            if (args.Length == 0)
            {
                Console.WriteLine("No parameters found.");
                Close(5);
                return;
            }
            else if (args.Length < 3)
            {
                Console.WriteLine("Parameters are invalid.");
                Close(5);
                return;
            }
            else if (!args[0].Equals(X86_CONTAINER_KEY))
            {
                Console.WriteLine("Authentication failed.");
                Close(5);
                return;
            }

            string[] parameters = new string[args.Length - 3];
            for (int i = 3; i < args.Length; i++)
            {
                // Each occurrence of the token is replaced by one space before the value is passed
                // on.
                parameters[i - 3] = args[i].Replace("#$uni2Leer$#", " "); ;
            }

            Call(args[1], args[2], parameters);
        }

        private static void Call(string classToCall, string methodToCall, string[] parameters)
        {
            // Searches only public types of this assembly, by simple name, so "Workflow" finds
            // X86Wrapper.JTL.Workflow without its namespace.
            var allTypes = Assembly.GetExecutingAssembly().GetExportedTypes().Where(t => t.Name.Equals(classToCall)).ToList();
            if (allTypes.Count == 0)
            {
                Console.WriteLine("Class not found.");
                Close(5);
            }
            else if (allTypes.Count > 1)
            {
                Console.WriteLine("Found duplicated classes.");
                Close(5);
            }
            
            // Overloads share a name and are rejected as duplicates, so each callable method needs
            // a unique name.
            var allMethods = allTypes[0].GetMethods().Where(m => m.Name.Equals(methodToCall)).ToList();
            if (allMethods.Count == 0)
            {
                Console.WriteLine("Method not found.");
                Close(5);
            }
            else if (allMethods.Count > 1)
            {
                Console.WriteLine("Found duplicated methods.");
                Close(5);
            }

            // Counts must match exactly. Optional parameters are not filled with defaults here.
            if (allMethods[0].GetParameters().Length > parameters.Length)
            {
                Console.WriteLine("Parameters are missing.");
                Close(5);
            }
            else if (allMethods[0].GetParameters().Length < parameters.Length)
            {
                Console.WriteLine("Too much parameters.");
                Close(5);
            }

            Console.WriteLine("Execute {0}.{1}(){2}", classToCall, methodToCall, parameters.Length > 0 ? " with parameters:" : string.Empty);
            foreach (string p in parameters)
            {
                // Prints a fixed line per argument, not the argument itself.
                Console.WriteLine(" - only visible in debug mode");
            }

            Console.WriteLine("");
            if (allMethods[0].IsStatic)
            {
                // The string[] is passed as the object[] argument list, so every target parameter
                // must accept a string. Null is passed for parameterless methods.
                allMethods[0].Invoke(null, parameters.Length > 0 ? parameters : null);             
            }
            else
            {                
                var instance = Activator.CreateInstance(allTypes[0]);
                allMethods[0].Invoke(instance, parameters.Length > 0 ? parameters : null);
            }

            Console.WriteLine("");
            var deadThreads = new List<int>();
            // Monitoring starts only when at least two new threads were recorded. Otherwise the
            // run goes straight to the final Close.
            if (workingThreads != null && workingThreads.Count >= 2)
            {
                for (int i = 0; i < MAXIMUM_WORKING_TIME; i++)
                {
                    Thread.Sleep(1000);
                    // get living threads
                    var alivedThreads = Process.GetCurrentProcess().Threads.Cast<ProcessThread>()
                        .Select(thread => thread.Id).ToList();

                    // check all older threads, which SHOULD working
                    foreach(int threadId in workingThreads)
                    {
                        // A thread counts as ended once its id no longer appears among the process
                        // threads.
                        if(alivedThreads.All(id => id != threadId))
                        {
                            Console.WriteLine(" - Working thread was closed, id: {0}", threadId);
                            deadThreads.Add(threadId);
                        }
                    }

                    // Removing ended ids from workingThreads stops them being reported again.
                    // deadThreads is never cleared, so its count is the total ended so far.
                    // Example: with ids 7, 8 and 9, if 7 ends at poll 5 and 8 at poll 12, the
                    // count reaches 2 at poll 12 and Close(10) exits.
                    foreach(int threadId in deadThreads)
                    {
                        workingThreads.Remove(threadId);
                    }

                    // enough working threads are closed. close program
                    if(deadThreads.Count >= 2)
                    {
                        Close(10);
                    }
                }
            }

            // Reached when monitoring was skipped, or when all 120 polls passed with fewer than
            // two ended threads.
            Close(10);
        }

        /// <summary>
        /// Counts down one second per step from seconds, waits half a second, then ends the process
        /// with exit code 0 whatever the reason. Close(0) or a negative value skips the countdown,
        /// and the method never returns to its caller.
        /// </summary>
        public static void Close(int seconds = 5)
        {
            Console.WriteLine("");
            Console.WriteLine("X86Wrapper will exit in:");
            Console.WriteLine("");
            for(int i = seconds;i > 0;i--)
            {
                Console.Write(" {0} ...", i);
                Thread.Sleep(1000);
            }
            Console.Write(" Good bye!");
            Thread.Sleep(500);
            Environment.Exit(0);
        }
    }
}
