/*
 * A Room given only an ID, always using the bedrock theme.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
namespace MaskUp.Shared
{
    class Tutorial : Room
    {
        public Tutorial(int ID) : base(ID, Room.Theme.bedrock)
        {

        }
    }
}
