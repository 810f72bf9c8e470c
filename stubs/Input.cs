// Stand-in for XNA Framework 3.1: keyboard, gamepad and mouse, written from what the game calls.
// Their state comes from input lines, one per frame: each word names what is held that frame.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;

namespace Microsoft.Xna.Framework.Input
{
    public enum ButtonState { Released, Pressed }

    [Flags]
    public enum Buttons
    {
        A = 1, B = 2, Start = 4, Back = 8, DPadUp = 16, DPadDown = 32,
        LeftThumbstickUp = 64, LeftThumbstickDown = 128,
    }

    public enum Keys { Down, Enter, Escape, Space, Up }

    public struct KeyboardState
    {
        internal long keys;

        public bool IsKeyDown(Keys key) { return (keys & (1L << (int)key)) != 0; }
        public bool IsKeyUp(Keys key) { return !IsKeyDown(key); }
    }

    public struct GamePadTriggers
    {
        internal float left, right;

        public float Left { get { return left; } }
        public float Right { get { return right; } }
    }

    public struct GamePadState
    {
        internal Buttons buttons;
        internal GamePadTriggers triggers;
        internal bool connected;

        public bool IsConnected { get { return connected; } }
        public GamePadTriggers Triggers { get { return triggers; } }
        public bool IsButtonDown(Buttons button) { return (buttons & button) != 0; }
        public bool IsButtonUp(Buttons button) { return !IsButtonDown(button); }
    }

    public struct MouseState
    {
        internal ButtonState left, right;

        public ButtonState LeftButton { get { return left; } }
        public ButtonState RightButton { get { return right; } }
    }

    public static class Keyboard
    {
        public static KeyboardState GetState() { return InputLines.keyboard; }
    }

    public static class Mouse
    {
        public static MouseState GetState() { return InputLines.mouse; }
    }

    /// <summary>
    /// Player one's pad is connected, the others are not. SetVibration keeps the motor speeds.
    /// </summary>
    public static class GamePad
    {
        static Vector2[] vibration = new Vector2[4];

        public static GamePadState GetState(PlayerIndex playerIndex)
        {
            return playerIndex == PlayerIndex.One ? InputLines.pad : new GamePadState();
        }

        public static bool SetVibration(PlayerIndex playerIndex, float leftMotor, float rightMotor)
        {
            vibration[(int)playerIndex] = new Vector2(leftMotor, rightMotor);
            return playerIndex == PlayerIndex.One;
        }

        internal static Vector2 Vibration(PlayerIndex playerIndex) { return vibration[(int)playerIndex]; }
    }

    /// <summary>
    /// The input entry: lines from standard input (read on a background thread that Run starts)
    /// or fed by tests. Each tick takes one line; with none waiting, nothing is held.
    /// </summary>
    internal static class InputLines
    {
        static ConcurrentQueue<string> lines = new ConcurrentQueue<string>();
        internal static KeyboardState keyboard;
        internal static GamePadState pad;
        internal static MouseState mouse;

        internal static void Feed(string line) { lines.Enqueue(line); }

        internal static void Listen(TextReader reader)
        {
            Thread thread = new Thread(() =>
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                    Feed(line);
            });
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// A word may name several things, and then holds each.
        /// </summary>
        internal static void Next()
        {
            string line;
            lines.TryDequeue(out line);
            keyboard = new KeyboardState();
            pad = new GamePadState { connected = true };
            mouse = new MouseState();
            foreach (string word in (line ?? "").Split((char[])null, StringSplitOptions.RemoveEmptyEntries))
            {
                Buttons button;
                Keys key;
                if (Enum.TryParse(word, true, out button) && Enum.IsDefined(typeof(Buttons), button))
                    pad.buttons |= button;
                if (Enum.TryParse(word, true, out key) && Enum.IsDefined(typeof(Keys), key))
                    keyboard.keys |= 1L << (int)key;
                if (word.Equals("LeftTrigger", StringComparison.OrdinalIgnoreCase))
                    pad.triggers.left = 1;
                if (word.Equals("RightTrigger", StringComparison.OrdinalIgnoreCase))
                    pad.triggers.right = 1;
                if (word.Equals("LeftButton", StringComparison.OrdinalIgnoreCase))
                    mouse.left = ButtonState.Pressed;
                if (word.Equals("RightButton", StringComparison.OrdinalIgnoreCase))
                    mouse.right = ButtonState.Pressed;
            }
        }
    }
}
