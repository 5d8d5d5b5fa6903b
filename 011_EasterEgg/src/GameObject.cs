using System.Collections.Generic;
using SFML.Window;

namespace EasterEgg
{
  /// <summary>
  /// The game: its window, its scenes and the loop that hands the window's key events to the current scene
  /// until the window is closed.
  /// </summary>
  public class GameObject
  {
    public Window Window { get; private set; }

    public List<Scene> Scenes { get; } = new List<Scene>();

    public void Run()
    {
      Window = new Window(new VideoMode(800, 600), "EasterEgg");
      Window.KeyPressed += (sender, e) => SceneManager.Instance.CurrentScene?.HandleInput(e);

      var start = new StartScene(this);
      Scenes.Add(start);
      SceneManager.Instance.AddScene(start);
      SceneManager.Instance.StartScene(start.Name);

      while (Window.IsOpen)
      {
        Window.DispatchEvents();
        Window.Display();
      }
    }
  }
}
