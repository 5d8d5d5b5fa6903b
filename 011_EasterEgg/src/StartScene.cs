/*
 * Title scene where Space starts the "main" scene from its reset state and Escape closes the game
 * window.
 */
using SFML.Window;

namespace EasterEgg
{
  public class StartScene : Scene
  {
    public StartScene(GameObject gameObject) : base(gameObject)
    {
    }

    public override void HandleInput(KeyEventArgs e)
    {
      if (e.Code == Keyboard.Key.Space)
      {
        SceneManager.Instance.StartScene("main");
      }
      if (e.Code == Keyboard.Key.Escape)
      {
        _gameObject.Window.Close();
      }
     
      // Both key checks run before base handling, so the base class still sees every key.
      base.HandleInput(e);
    }
  }
}
