/*
 * A breakable glass tube whose size picks a 50x150 or 50x250 box and a matching sprite. On player
 * contact it pushes the player away, and Break scatters debris, queues removal from the room and
 * plays a sound.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;


namespace MaskUp.Shared
{
    class Tube : PhysicalObject
    {
        /// <summary>
        /// Any size other than 1 gets the tall 50x250 box and the tube2 sprite.
        /// </summary>
        public Tube(Vector2 Spawn, Room SpawnRoom, int size = 1) : base(SpawnRoom, size == 1 ? new Vector2(50, 150) : new Vector2(50, 250), Spawn, false)
        {
            if (size == 1)
            {
                CurrentSprite = new Sprite(tube1);
            }
            else
                CurrentSprite = new Sprite(tube2);

            push_player = false;
            is_solid = true;

            Gravity = 1.4f;
            GroundBounceFactor = 0;
            WallBounceFactor = 0;
        }


        public override void Update(GameTime gameTime, World world, Player player)
        {
            CurrentSprite.UpdateFrame(gameTime);
            if(player_hit)
            {
                // Y takes the higher of the two centres, so the vector never points below the
                // player's centre: tube (100,200) and player (70,250) give (30,-50), about
                // (7.7,-12.9) after scaling to 15, and a bump of about (-2.6,4.3).
                Vector2 Between = new Vector2(Hurtbox.Center.X - player.Hurtbox.Center.X, Math.Min(Hurtbox.Center.Y, player.Hurtbox.Center.Y) - player.Hurtbox.Center.Y);

                // Normalizing a zero vector yields NaN, so coincident centres fall back to
                // straight up.
                if (Between == new Vector2(0, 0))
                    Between = new Vector2(0, -1);

                Between.Normalize();
                Between *= 15;

                player.Bump(-Between / 3);
                Break(new Vector2(player.Velocity.X, -15));
            }
            base.Update(gameTime, world, player);
        }


        public virtual void Break(Vector2 Projection)
        {
            SpawnDebris(PhysicalObject.verre_debris, Projection, 7, 1.1f, 13);

            ObjectRoom.RemovedStuff.Add(this);

            SoundEffectPlayer.Play(PhysicalObject.BrokenGlass1);

        }



    }
}
