/*
 * Extends the partial Room class with a nested enum of twelve room themes; Shop, for one, passes
 * Theme.japan to the Room base constructor.
 */
namespace MaskUp.Shared
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;

    using MaskGame;

    public partial class Room
    {
        #region Public Enums

        public enum Theme
        {
            lab,
            pipe,
            bedrock,
            tuto,
            plant,
            car,
            mess,
            white,
            japan,
            marble,
            dark_shop,
            rock
        }

        #endregion Public Enums
    }
}
