/*
 * A Button that counts presses and sets secret_unlock once the count reaches RequiredTaps, which
 * defaults to 10.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

namespace MaskUp.Shared;

public class LockButton: Button
{
    public LockButton(Sprite sprite, Vector2 Position, float scale=1f, int required_taps=10) : base(sprite, Position, scale)
    {
        RequiredTaps = required_taps;
    }

        int PressCount;
        int RequiredTaps;

        public bool secret_unlock;
        
public override void Update(GameTime gameTime, TouchCollection tc)
{
        if (IsPressed(gameTime, tc))
        {
            PressCount++;
        }
        // Nothing here resets the flag or the count, so once reached the unlock persists.
        if (PressCount >= RequiredTaps)
        {
            secret_unlock = true;
        }
        base.Update(gameTime, tc);
}

}
