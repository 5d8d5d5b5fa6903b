// Stand-in for SFML.Net's window and keyboard (SFML.Window), a renderer that no registry serves here.
// It draws nothing: the window is a plain object that is open until closed, and its key events come from
// the console (space, escape and the letters), so that 011's scenes get their input.
using System;

namespace SFML.Window
{
    /// <summary> The size of a window. </summary>
    public struct VideoMode
    {
        public uint Width;
        public uint Height;

        public VideoMode(uint width, uint height)
        {
            Width = width;
            Height = height;
        }
    }

    /// <summary> The keys a key event can carry. </summary>
    public static class Keyboard
    {
        public enum Key
        {
            Unknown = -1,
            A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
            Escape,
            Space,
            Enter
        }
    }

    /// <summary> A key that was pressed. </summary>
    public class KeyEventArgs : EventArgs
    {
        public Keyboard.Key Code { get; set; }
    }

    /// <summary> A window that is open until closed; DispatchEvents raises the keys typed on the console. </summary>
    public class Window
    {
        public Window(VideoMode mode, string title)
        {
            Mode = mode;
            Title = title;
            IsOpen = true;
        }

        public VideoMode Mode { get; }
        public string Title { get; }
        public bool IsOpen { get; private set; }

        public event EventHandler<KeyEventArgs> KeyPressed;

        public void Close()
        {
            IsOpen = false;
        }

        /// <summary> Nothing is drawn. </summary>
        public void Display()
        {
        }

        /// <summary> Raises KeyPressed for the next key typed on the console; closes the window when the input ends. </summary>
        public void DispatchEvents()
        {
            var read = Console.In.Read();
            if (read < 0)
            {
                Close();
                return;
            }
            var key = ToKey((char) read);
            if (key != Keyboard.Key.Unknown)
                KeyPressed?.Invoke(this, new KeyEventArgs { Code = key });
        }

        private static Keyboard.Key ToKey(char c)
        {
            if (c == ' ')
                return Keyboard.Key.Space;
            if (c == (char) 27)
                return Keyboard.Key.Escape;
            if (c == '\n')
                return Keyboard.Key.Enter;
            c = char.ToUpperInvariant(c);
            return c >= 'A' && c <= 'Z' ? Keyboard.Key.A + (c - 'A') : Keyboard.Key.Unknown;
        }
    }
}
