using System;
using System.IO;
using Xunit;

namespace Backend.Tests.Tools
{
    /// <summary> Runs apart from the other tests that take over the console. </summary>
    [Collection("Console")]
    public class ShopComparerTests
    {
        [Fact]
        public void The_single_shop_comparer_asks_for_a_shop_id_before_it_touches_a_database()
        {
            var output = new StringWriter();
            var console = Console.Out;
            Console.SetOut(output);
            try
            {
                ShopComparer.Program.MainOld(new string[0]);
            }
            finally
            {
                Console.SetOut(console);
            }

            // Other tests may log to the console meanwhile, so the usage line is looked for in what was written.
            Assert.Contains("ShopComparer [ShopId]", output.ToString());
        }
    }
}
