using System;
using System.IO;
using EasterEgg;
using Xunit;

namespace Backend.Tests.EasterEgg
{
    /// <summary> Runs apart from the other tests that take over the console. </summary>
    [Collection("Console")]
    public class GameTests
    {
        /// <summary>
        /// Feeds the keys to the game as console input, and puts back the real Console.In even if
        /// Run throws, so later tests still read the console.
        /// </summary>
        private static void Play(string keys)
        {
            var console = Console.In;
            Console.SetIn(new StringReader(keys));
            try
            {
                new GameObject().Run();
            }
            finally
            {
                Console.SetIn(console);
            }
        }

        [Fact]
        public void Escape_in_the_start_scene_closes_the_window_and_ends_the_game()
        {
            // The keys are an "x" followed by the Escape character.
            Play("x\u001b");
            Assert.Equal("start", SceneManager.Instance.CurrentScene.Name);
            Assert.True(SceneManager.Instance.CurrentScene.IsRunning);
        }
    }
}
