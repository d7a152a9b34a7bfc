/*
 * A thrown bomb that explodes on body contact with the player, on a fuse after landing, or when
 * touched by certain room objects; the player's attack bats it away instead. Each Update counts
 * down two cooldowns, then resolves player contact, then the ground fuse, then scans every room's
 * objects for juice boxes, shotgun bullets and explosive flowers. The ground sprite doubles as the
 * fuse: when its animation finishes, the bomb explodes. Explose is guarded so that one bomb adds
 * at most one Explosion.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MaskUp.Shared
{
    public class Bomb : PhysicalObject
    {
        bool exploded;
        bool was_on_ground;
        Sprite midair;
        Sprite ground;
        Ennemy owner;
        /// <summary>
        /// After a hit from the player's attack, blocks the body-contact explosion for 3 frames so
        /// the bomb can fly clear of the player.
        /// </summary>
        int player_immunity_frames;
        /// <summary>
        /// Limits the landing sound to one play per 40 frames when the bomb lands repeatedly.
        /// </summary>
        int ground_sound_frames;

        public Bomb(Vector2 Spawn, Room SpawnRoom, Vector2 SpawnVelocity, Ennemy owner) : base(SpawnRoom, new Vector2(24, 35), Spawn, false)
        {
            Velocity = SpawnVelocity;
            this.owner = owner;
            midair = new Sprite(bomb);
            ground = new Sprite(bomb_explose);
            CurrentSprite = ground;
            Gravity = 0.7f;

            GroundBounceFactor = 0;
            GroundFactor = 0.76f;
            WallBounceFactor = 0.8f;
            player_immunity_frames = 0;
        }

        public override void Update(GameTime gameTime, World world, Player player)
        {



            if (player_immunity_frames > 0)
            {
                player_immunity_frames--;
            }
            if (ground_sound_frames > 0)
            {
                ground_sound_frames--;
            }

            // Attack contact is tested first, so a player whose Hitbox and Hurtbox both overlap
            // the bomb bats it away rather than detonating it.
            if (player.Hitbox.Intersects(Hurtbox))
            {
                player_immunity_frames = 3;
                BounceBack(player, world);
            }
            else if (player.Hurtbox.Intersects(Hurtbox) && !player.Hitbox.Intersects(Hurtbox) && player_immunity_frames == 0) // if not touching
            {
                Explose();
            } else if (IsOnGround(world))
            {
                // was_on_ground makes the sound fire on the landing frame only, not on every frame
                // spent on the ground.
                if (!was_on_ground && ground_sound_frames == 0)
                {
                    SoundEffectPlayer.Play(BombPreExp, 0.5f,0f);
                    ground_sound_frames = 40;
                }
                was_on_ground = true;
                CurrentSprite = ground;
                if (ground.isOver)
                {
                    Explose();
                }
            }
            else
            {
                CurrentSprite = midair;
                was_on_ground = false;
            }


            foreach (Room room in world.Rooms)
            {
                foreach (PhysicalObject stuff in room.Stuff)
                {
                    // The break statements only leave the inner loop; a later Explose call from
                    // another room returns at once because exploded is set.
                    if (stuff is JuiceBox)
                    {
                        if (stuff.Hurtbox.Intersects(Hurtbox))
                        {
                            Explose();
                            break;
                        }
                    } else if (stuff is ShotgunBullet)
                    {
                        if (stuff.Hurtbox.Intersects(Hurtbox))
                        {
                            BounceBack(player, world);
                        }
                    } else if (stuff is ExplosiveFlower)
                    {
                        if (stuff.Hurtbox.Intersects(Hurtbox) & (stuff as ExplosiveFlower).cooldown == 0)
                        {
                            Explose();
                            break;
                        }
                    }
                }
            }

            CurrentSprite.UpdateFrame(gameTime);
            base.Update(gameTime, world, player);
            
            // When the sprite switched this frame, the one left behind is reset, so the ground
            // animation begins again on each landing.
            if (CurrentSprite != PreviousSprite)
            {
                PreviousSprite.ResetAnimation();
            }
        }

        private void BounceBack(Player player,World world)
        {
            // When airborne, horizontal speed becomes 7 away from Direction(player) and upward
            // speed at least 3; for example, Y = 8 becomes -8 and Y = -1 becomes -3. On the ground
            // a fixed -15 launch is used. Both cases bump the player by 4 along Direction(player).
            if (!IsOnGround(world))
            {
                Velocity.X = -Direction(player) * 7;
                Velocity.Y = -System.Math.Abs(Velocity.Y);
                if (Velocity.Y > -3)
                {
                    Velocity.Y = -3;
                }
                player.Bump(new Vector2(4 * Direction(player), 0));
            } else
            {
                Velocity.X = -Direction(player) * 7;
                Velocity.Y = -15;
                player.Bump(new Vector2(4 * Direction(player), 0));
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            base.Draw(spriteBatch);
        }

        public void Explose()
        {

            if (exploded)
            {
                return;
            }
            exploded = true;
            ObjectRoom.RemovedStuff.Add(this);
            // A 120 by 120 Explosion placed 5 px below the feet and passed the owner enemy.
            ObjectRoom.NewStuff.Add(new Explosion(ObjectRoom, new Vector2(120,120), FeetPosition + new Vector2(0,5), owner));
        }
    }
}
