/*
 * Drifts a mask sprite up and to the right at a constant velocity that is reset every update. When
 * the player touches it, it queues a SecretMask in its place through the room's NewStuff and
 * RemovedStuff lists. It also queues its own removal once lifetime exceeds 10000.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MaskUp.Shared
{
    public class FlyingMask: PhysicalObject
    {
        public FlyingMask(Vector2 Spawn, Room ObjectRoom) : base(ObjectRoom, new Vector2(30, 40), Spawn, false)
        {

            CurrentSprite = new Mask(46).sprite;
        }
        public override void Update(GameTime gameTime, World world, Player player)
        {
            Velocity = new Vector2(0.9f, -2.55f);
            if (player.Hurtbox.Intersects(Hurtbox))
            {
                ObjectRoom.NewStuff.Add(new SecretMask(46, FeetPosition, ObjectRoom));
                ObjectRoom.RemovedStuff.Add(this);
            }
            if(lifetime > 10000)
            {
                ObjectRoom.RemovedStuff.Add(this);
            }
            base.Update(gameTime, world, player);
        }
    }
}
