/*
 * Lazily created singleton that keeps named scenes and tracks which one is current.
 */
using System.Collections.Generic;

namespace EasterEgg
{
  public class SceneManager
  {
    private static SceneManager instance;
    public Scene CurrentScene;

    public static SceneManager Instance => instance ?? (instance = new SceneManager());

    private readonly Dictionary<string, Scene> _scenes = new Dictionary<string, Scene>();

    public void AddScene(Scene s)
    {
      // Dictionary.Add throws on a duplicate name before Initialize runs.
      _scenes.Add(s.Name, s);
      s.Initialize();
    }

    public void StartScene(string name)
    {
      // Unlike GotoScene, this resets the scene first; an unknown name throws
      // KeyNotFoundException.
      CurrentScene = _scenes[name];
      CurrentScene.Reset();
      CurrentScene.Run();
    }

    public void GotoScene(string name)
    {
      CurrentScene = _scenes[name];
      CurrentScene.Run();
    }
  }
}
