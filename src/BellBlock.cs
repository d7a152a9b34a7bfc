/*
 * A solid block that breaks when the player rings it. Each Update checks the player against a
 * narrowed, taller copy of the hurtbox. If IsRingingBell(25) holds, the block is queued for
 * removal and ten fluff debris particles are thrown across its width.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MaskUp.Shared
{
    public class BellBlock : PhysicalObject
    {

        public BellBlock(Vector2 SpawnPosition, Room spawnRoom, bool movable = false) : base(spawnRoom, new Vector2(200, 60), SpawnPosition, false)
        {
            CurrentSprite = bellblock;
            is_movable = movable;
            is_solid = true;
            Gravity = 1;
        }

        public override void Update(GameTime gameTime, World world, Player player)
        {

            Rectangle newHurtbox = Hurtbox;
            // Inflate(-60, 10) trims 60 px off each side and adds 10 px above and below, so the
            // 200-wide block only reacts in its middle 80 px.
            newHurtbox.Inflate(-60, 10);
            if (player.Hurtbox.Intersects(newHurtbox))
            {
                if (player.IsRingingBell(25))
                {
                    ObjectRoom.RemovedStuff.Add(this);
                    Debris fluff;
                    for (int i = -5; i < 5; i++)
                    {
                        // i runs from -5 to 4, spreading spawns from 100 px left to 80 px right.
                        // The scaled force gives each piece (4i, -6); for example, i = -5 gives
                        // (-20, -6).
                        fluff = new Debris(FeetPosition + new Vector2(20 * i, -30), ObjectRoom, Ennemy.fluff_debris, 20, false);
                        fluff.ApplyForce(new Vector2(20 * i, -30) * 0.2f);
                        fluff.Gravity = 1f;
                        ObjectRoom.Particles.Add(fluff);
                    }
                }
            }
            base.Update(gameTime, world, player);
        }
    }
}
