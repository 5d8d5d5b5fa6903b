using System;
using System.IO;
using X86Wrapper.JTL;
using Xunit;

namespace Backend.Tests.X86Wrapper
{
    /// <summary> Runs apart from the other tests that take over the console. </summary>
    [Collection("Console")]
    public class WorkflowTests
    {
        /// <summary>
        /// The library is loaded by full path from the test output folder.
        /// </summary>
        private static readonly string Library = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "JTLwawiExtern.dll");

        [Fact]
        public void JTL_WorkflowAuftrag_loads_the_library_by_path_and_calls_it_with_typed_values()
        {
            var output = new StringWriter();
            var console = Console.Out;
            // Console output is captured so that the wrapper's and the library's messages can be
            // checked.
            Console.SetOut(output);
            try
            {
                new Workflow().JTL_WorkflowAuftrag(Library, "127.0.0.1", "eazybusiness", "sa", "secret", "3", "42", "4");
            }
            finally
            {
                // Restored in finally, so a call that throws still leaves the console intact for
                // later tests.
                Console.SetOut(console);
            }

            // The strings arrive as typed numbers: user 3, order 42, event 4.
            Assert.Contains("Auftrag 42, event 4, by user 3", output.ToString());
            Assert.Contains("Successfully triggered workflow JTL_WorkflowAuftrag", output.ToString());
        }

        [Fact]
        public void JTL_WorkflowKunde_refuses_a_non_numeric_id_before_calling_the_library()
        {
            // The id is parsed before the library is called, so the FormatException comes from the
            // parse itself.
            Assert.Throws<FormatException>(() =>
                new Workflow().JTL_WorkflowKunde(Library, "127.0.0.1", "eazybusiness", "sa", "secret", "1", "no number", "1"));
        }
    }
}
