using SFML.Window;

namespace EasterEgg
{
  /// <summary>
  /// One screen of the game. Its name is its class name without "Scene", in lower case ("start" for
  /// StartScene); SceneManager keeps the scenes by that name and hands the key events to the current one.
  /// </summary>
  public abstract class Scene
  {
    protected readonly GameObject _gameObject;

    protected Scene(GameObject gameObject)
    {
      _gameObject = gameObject;
      Name = GetType().Name.Replace("Scene", string.Empty).ToLowerInvariant();
    }

    public string Name { get; }

    /// <summary> True from Run until another scene runs. </summary>
    public bool IsRunning { get; private set; }

    /// <summary> Loads what the scene shows; called once, when it is added. </summary>
    public virtual void Initialize()
    {
    }

    /// <summary> Puts the scene back to its start. </summary>
    public virtual void Reset()
    {
      IsRunning = false;
    }

    /// <summary> Makes the scene the one the game shows. </summary>
    public virtual void Run()
    {
      foreach (var running in _gameObject.Scenes)
        running.IsRunning = false;
      IsRunning = true;
    }

    public virtual void HandleInput(KeyEventArgs e)
    {
    }
  }
}
