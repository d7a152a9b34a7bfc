// Stand-in for the phone's touchscreen: MonoGame DesktopGL hands TouchPanel no touches, so each
// frame this feeds MonoGame's own TouchPanel. The left mouse button is a finger at the pointer; the
// Left and Right arrow keys are fingers held on the left and right halves of the window.
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

namespace MaskUp.Desktop
{
    public static class TouchScreen
    {
        // TouchPanel.AddEvent is internal in MonoGame; it is what the phone platforms call.
        static readonly MethodInfo AddEvent = typeof(TouchPanel).GetMethod("AddEvent", BindingFlags.Static | BindingFlags.NonPublic,
            new[] { typeof(int), typeof(TouchLocationState), typeof(Vector2) });
        static readonly bool[] Held = new bool[3];

        public static void Update(GameWindow window)
        {
            var mouse = Mouse.GetState(window);
            var keys = Keyboard.GetState();
            var size = window.ClientBounds;
            Feed(0, mouse.LeftButton == ButtonState.Pressed, new Vector2(mouse.X, mouse.Y));
            Feed(1, keys.IsKeyDown(Keys.Left), new Vector2(size.Width / 4f, size.Height / 2f));
            Feed(2, keys.IsKeyDown(Keys.Right), new Vector2(size.Width * 3 / 4f, size.Height / 2f));
        }

        static void Feed(int id, bool down, Vector2 position)
        {
            if (down || Held[id])
            {
                var state = !Held[id] ? TouchLocationState.Pressed : down ? TouchLocationState.Moved : TouchLocationState.Released;
                AddEvent.Invoke(null, new object[] { id, state, position });
            }
            Held[id] = down;
        }
    }
}
