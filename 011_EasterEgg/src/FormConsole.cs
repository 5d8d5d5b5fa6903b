using System;
using System.Windows.Forms;

namespace EasterEgg
{
  /// <summary>
  /// The console shown when the game is started by hand: a line to type a command into and the answers above it.
  /// "startgame" starts the game, as the command line argument does.
  /// </summary>
  public class FormConsole : Form
  {
    private readonly TextBox _output = new TextBox { Multiline = true, ReadOnly = true, Dock = DockStyle.Fill };
    private readonly TextBox _input = new TextBox { Dock = DockStyle.Bottom };

    public FormConsole()
    {
      Text = "EasterEgg";
      Width = 480;
      Height = 320;
      Controls.Add(_output);
      Controls.Add(_input);
      _input.KeyDown += (sender, e) =>
      {
        if (e.KeyCode != Keys.Enter)
          return;
        e.SuppressKeyPress = true;
        Execute(_input.Text.Trim());
        _input.Clear();
      };
    }

    /// <summary> Runs one command and writes its answer. </summary>
    public void Execute(string command)
    {
      _output.AppendText("> " + command + Environment.NewLine);
      if (command == "startgame")
      {
        new GameObject().Run();
        _output.AppendText("Game over." + Environment.NewLine);
      }
      else
      {
        _output.AppendText("Unknown command." + Environment.NewLine);
      }
    }
  }
}
