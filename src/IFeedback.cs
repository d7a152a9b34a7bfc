/*
 * Haptic feedback contract: vibration requests plus a per-frame update hook.
 */
using Microsoft.Xna.Framework;

namespace MaskUp.Shared
{
    public interface IFeedback
    {
        void Vibrate(int length);
        void AntiLogicVibrate(int length);
        void Update(GameTime gt);
    }
}
