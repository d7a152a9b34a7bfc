/*
 * A breakable egg that takes damage from explosions, shotgun bullets and player attacks, and shows
 * one of eight crack sprites for its remaining life. When life reaches zero it hatches once,
 * releasing a secret mask, shell debris and four Beasts. It pushes the player while intact and
 * stops pushing once broken.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MaskUp.Shared
{
    public class Egg : PhysicalObject
    {

        /// <summary>
        /// Starts at 1000. Explosions cost 2 per overlapping frame, bullets cost 1 each, and player
        /// attacks cost 1 per contact.
        /// </summary>
        int life = 1000;

        bool player_hit_last_frame;
        bool broke;

        public Egg(Vector2 Spawn, Room SpawnRoom) : base(SpawnRoom, new Vector2(118, 150), Spawn, false)
        {

            CurrentSprite = egg1;
            Gravity = 1.4f;
            GroundFactor = 0.9f;

            push_player = true;
            push_force = 5;
        }

        public override void Update(GameTime gameTime, World world, Player player)
        {
            // Scans every room's objects, not only this egg's room.
            foreach (Room room in world.Rooms)
            {
                foreach (PhysicalObject stuff in room.Stuff)
                {
                    if (stuff is Explosion)
                    {
                        if (stuff.Hurtbox.Intersects(Hurtbox))
                        {
                            life -= 2;
                        }
                    }

                    if (stuff is ShotgunBullet)
                    {
                        if (stuff.Hurtbox.Intersects(Hurtbox))
                        {
                            life -= 1;
                            // The bullet is removed from its own room on impact, so it damages the
                            // egg once.
                            stuff.ObjectRoom.RemovedStuff.Add(stuff);
                        }
                    }
                }
            }

            if (player.Hitbox.Intersects(Hurtbox))
            {
                // Treats a sustained Hitbox overlap as a single hit; the flag clears only on a
                // frame without overlap.
                if (!player_hit_last_frame)
                {
                    Console.WriteLine("player hit me " + lifetime);
                    life -= 1;
                    player_hit_last_frame = true;
                }
            }

            else
            {
                player_hit_last_frame = false;
            }

            if (life <= 0)
            {
                CurrentSprite = egg8;
                // broke stops Break from running again on later frames while life stays at or
                // below zero.
                if (!broke)
                {
                    Break(player);
                }
            }

            else if (life < 142)
            {
                // The thresholds are roughly sevenths of 1000. For example, life 300 is below 428
                // but not below 285, so it shows egg5.
                CurrentSprite = egg7;
            }

            else if (life < 285)
            {
                CurrentSprite = egg6;
            }

            else if (life < 428)
            {
                CurrentSprite = egg5;
            }

            else if (life < 571)
            {
                CurrentSprite = egg4;
            }

            else if (life < 714)
            {
                CurrentSprite = egg3;
            }

            else if (life < 857)
            {
                CurrentSprite = egg2;
            }

            else
            {
                CurrentSprite = egg1;
            }

            base.Update(gameTime, world, player);
        }

        private void Break(Player player)
        {
            if (player.Hurtbox.Intersects(Hurtbox) | player.Hitbox.Intersects(Hurtbox))
            {
                // The player is bumped only if either of its boxes touches the egg at the moment
                // it breaks.
                player.Bump(new Vector2(5 * Direction(player), -3));
            }
            SecretMask CrackedMask = new SecretMask(70, Hurtbox.Center.ToVector2(), ObjectRoom);
            CrackedMask.ApplyForce(new Vector2(r.Next(-3, 4), -10));
            ObjectRoom.NewStuff.Add(CrackedMask);
            for (int i = 1; i < 9; i++)
            {
                // For i from 1 to 8, the shell velocity is (3(i-4), -3|4-i|): i = 1 gives (-9,
                // -9), i = 4 gives (0, 0), and i = 8 gives (12, -12).
                Debris shell = new Debris(Hurtbox.Center.ToVector2(), ObjectRoom, coquille, new Vector2(3 * (i - 4), -3 * System.Math.Abs(4 - i)), 1f, 120, true);
                ObjectRoom.Particles.Add(shell);
            }

            for (int i = -1; i < 3; i++)
            {
                // i from -1 to 2 launches four Beasts from the egg's feet with forces (-5, -8),
                // (0, -8), (5, -8) and (10, -8).
                Beast beast = new Beast(FeetPosition, ObjectRoom);
                beast.ApplyForce(new Vector2(5 * i, -8));
                ObjectRoom.NewStuff.Add(beast);
            }
            broke = true;
            // Cleared after hatching so the broken shell stops pushing the player.
            push_player = false;
        }
    }
}
