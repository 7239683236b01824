// Stand-in for the touch screen: MonoGame's DesktopGL platform never fills TouchPanel,
// so this component hands each change of the left mouse button to TouchPanel as a
// one-finger touch, pressed or released at the mouse position.
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

namespace QueenAttack
{
    public class MouseTouch : GameComponent
    {
        // MonoGame keeps TouchPanel.AddEvent(int, TouchLocationState, Vector2) internal.
        static readonly MethodInfo addEvent = typeof(TouchPanel).GetMethod("AddEvent",
            BindingFlags.Static | BindingFlags.NonPublic,
            new[] { typeof(int), typeof(TouchLocationState), typeof(Vector2) });

        ButtonState left = ButtonState.Released;

        public MouseTouch(Game game) : base(game)
        {
        }

        public static void Touch(TouchLocationState state, Vector2 position)
        {
            addEvent.Invoke(null, new object[] { 1, state, position });
        }

        public override void Update(GameTime gameTime)
        {
            MouseState mouse = Mouse.GetState();
            if (mouse.LeftButton != left)
            {
                left = mouse.LeftButton;
                Touch(left == ButtonState.Pressed ? TouchLocationState.Pressed : TouchLocationState.Released,
                      new Vector2(mouse.X, mouse.Y));
            }
            base.Update(gameTime);
        }
    }
}
