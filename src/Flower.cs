/*
 * Implements a flower that launches whatever touches it along its Projection vector, either as a
 * fixed rotated flower or as a potted flower that can fall and be knocked around itself. Each
 * Update first tests overlap with the player and sends it through BumpPlayer; only when the player
 * is not touching does it scan every object in every room and pass it to Bump or LightBump by
 * type. Bump and BumpPlayer share one bumpcooldown counter, while LightBump ignores it. A full
 * bump swaps in the bump sprite, which Update puts back to idle when its animation ends.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;


namespace MaskUp.Shared
{
    public class Flower : PhysicalObject
    {
        Sprite idle;
        Sprite bump;
        /// <summary>
        /// Launch vector: vertical flowers scale only its Y in Bump, horizontal ones only its X,
        /// and potted flowers copy it as the velocity unchanged.
        /// </summary>
        public Vector2 Projection;
        int bumpcooldown = 0;
        bool horizontal = false;
        public bool potted;

        /// <summary>
        /// The collision box is 100 by 35 when Projection.X is 0 and 35 by 100 otherwise, and the
        /// spawn point is lowered by 8. gravity_affected becomes is_movable, which also decides
        /// whether base.Update runs.
        /// </summary>
        public Flower(Vector2 SpawnPosition, Room SpawnRoom, Vector2 Projection, bool gravity_affected = false) 
            : base(SpawnRoom, Projection.X == 0 ? new Vector2(100, 35) : new Vector2(35, 100), SpawnPosition + new Vector2(0,8),false) 
        {
            idle = new Sprite(flower);
            bump = new Sprite(FleurBumpSprite);
            CurrentSprite = idle;
            this.Projection = Projection;
            horizontal = false;
            is_movable = gravity_affected;
            XTreshold = 0.05f;
            Gravity = 0.4f;
            // Orientation tests Y while the box shape tests X; for example (-1, 0) gives a tall
            // box, horizontal true and a 3π/2 rotation.
            if(Projection.Y == 0)
            {
                horizontal = true;
                if (Projection.X < 0)
                {
                    idle.angle = (float)Math.PI * 3f / 2f;
                    bump.angle = (float)Math.PI * 3f / 2f;
                }
                else
                {
                    idle.angle = (float)Math.PI / 2f;
                    bump.angle = (float)Math.PI / 2f;

                }
            }
        }

        /// <summary>
        /// Potted variant: always movable with stronger gravity, a fixed 108 by 132 box and a fixed
        /// launch of (90, -80).
        /// </summary>
        public Flower(Room SpawnRoom, Vector2 Position) : base(SpawnRoom, new Vector2(108, 132), Position, false)
        {
            potted = true;
            horizontal = true;
            is_movable = true;
            Gravity = 1.1f;
            XTreshold = 0.05f;
            Projection = new Vector2(90, -80);
            idle = new Sprite(potted_flower);
            bump = new Sprite(PottedFlowerBump);
            CurrentSprite = idle;
        }
        
        public override void Update(GameTime gameTime,World world, Player player)
        {
            // The hurtbox is refreshed here only while lifetime is 0, so the overlap tests below
            // use the spawn position on the first update.
            if(lifetime == 0)
            {
                UpdateHurtbox();
            }
            // Player bump
            if (Hurtbox.Intersects(player.Hurtbox))
            {
                player.origami_frames = -1;
                if (!potted)
                {
                    BumpPlayer(player);
                }
                else if(player.Velocity.Y > 0 && player.FeetPosition.Y < FeetPosition.Y - 50)
                {
                    BumpPlayer(player);
                }
            }
            else
            {
                // Other objects are scanned only in updates where the player is not touching, and
                // across every room rather than just this one.
                foreach (Room room in world.Rooms)
                {
                    foreach (PhysicalObject obj in room.Stuff)
                    {
                        if(obj != this && obj.Hurtbox.Intersects(Hurtbox))
                        {
                            if(obj is Corpse)
                            {
                                LightBump(obj);
                            }
                            else if(obj is JuiceParticle)
                            {
                                JuiceParticle p = obj as JuiceParticle;
                                LightBump(p);
                                p.ApplyForce(2f * Vector2.Normalize(player.Hurtbox.Center.ToVector2() - obj.FeetPosition));
                            }
                            else if (obj is Flower)
                            {
                                Flower o = obj as Flower;
                                if (o.is_movable ? !(o.potted && o.groundcollision) : false)
                                {
                                    Bump(o);
                                }
                            }
                            else if (obj.is_movable)
                            {
                                Bump(obj);
                            }
                        }
                    }
                }
            }
            if(bumpcooldown > 0)
            {
                bumpcooldown--;
            }
            if (CurrentSprite.isOver)
            {
                CurrentSprite = idle;
            }
            CurrentSprite.UpdateFrame(gameTime);
            if(is_movable)
                base.Update(gameTime, world, player);
        }
        public override void Draw(SpriteBatch spriteBatch)
        {
            if (potted)
            {
                base.Draw(spriteBatch);
                return;
            }
            if (Projection.X == 0)
            {
                CurrentSprite.DrawFromFeet(spriteBatch, new Vector2(FeetPosition.X, FeetPosition.Y + 1), 0, 1f);
            }
            else if(Projection.X > 0)
            {
                CurrentSprite.DrawFromFeet(spriteBatch, FeetPosition + 0.5f * new Vector2(240, -60), 0, 1f);
            }
            else
            {
                CurrentSprite.DrawFromFeet(spriteBatch, FeetPosition + 0.5f * new Vector2(-1, 186), 0, 1f);
            }
        }

        void Bump(PhysicalObject o)
        {
            if (bumpcooldown != 0)
            {
                return;
            }
            // Enemies other than HeartGuy are knocked only by horizontal or potted flowers;
            // vertical flowers launch them without changing their state.
            if(o is Ennemy && !(o is HeartGuy))
            {
                if (horizontal || potted)
                {
                    ((Ennemy)o).enemyState = Ennemy.EnemyState.knocked;
                } 
            }
            SpawnDebris(pollen, Projection * 15, 6, 0.8f, 15);
            // Set after the check and decremented in the same Update, so the next 19 updates are
            // blocked and the 20th may bump again.
            bumpcooldown = 20;
            if (o is Player)
            {
                SoundEffectPlayer.Play(FlowerBump, 0.6f, 0);
            }
            else
            {
                SoundEffectPlayer.Play(FlowerBump, 0.4f, 0);
            }
            if (potted)
            {
                if (!(o is JuiceParticle))
                { o.Velocity = Projection; }
                
            }
            else if (!horizontal)
            {
                o.Velocity.Y = Projection.Y * 27.5f;
            }
            else
            {
                o.Velocity.X = Projection.X * 21f;
                o.Velocity.Y = -8f;
            }
            CurrentSprite = bump;
            CurrentSprite.ResetAnimation();
        }

        void LightBump(PhysicalObject o)
        {
            if (!horizontal)
            {
                // A weaker version of Bump's launch, 13 instead of 27.5 vertically and (10, -5)
                // instead of (21, -8) sideways, with no cooldown, sound, pollen or sprite change.
                o.Velocity.Y = Projection.Y * 13f;
            }
            else
            {
                o.Velocity.X = Projection.X * 10f;
                o.Velocity.Y = -5f;
            }
        }

        void BumpPlayer(Player player)
        {
            if (bumpcooldown != 0)
            {
                return;
            }

            // Keeps 20% of horizontal speed; for horizontal flowers Bump then overwrites X anyway.
            player.Velocity.X *= 0.2f;
            //HORIZONTAL
            if (horizontal && player.CurrentForm == Player.PlayerForm.buff)
            {
                player.CurrentState = Player.PlayerState.roll;
            }
            else if(player.CurrentState == Player.PlayerState.attack || player.CurrentState == Player.PlayerState.air_attack)
            {
                // Tested after the 0.2 scaling, so an attacking player switches to jump only if
                // its speed before scaling was under 5, and never as a slug on a horizontal
                // flower.
                if(!(player.CurrentForm == Player.PlayerForm.slug && horizontal) && player.Velocity.X*player.Velocity.X < 1)
                {
                    player.CurrentState = Player.PlayerState.jump;
                }
            }
            else if (horizontal || !(player.CurrentForm == Player.PlayerForm.human && GameInput.double_tap_waiting_frames > 0))
            {
                player.CurrentState = Player.PlayerState.jump;
            }
            // Same condition as the last state branch: pending double-tap input survives only for
            // a human-form player on a vertical flower.
            if (horizontal || !(player.CurrentForm == Player.PlayerForm.human && GameInput.double_tap_waiting_frames > 0))
            {
                GameInput.QuitDoubleTapWaiting();
            }
            if (horizontal)
            {
                player.PlayerDirection = Math.Sign(Projection.X);
            }
            
            Bump(player);
        }
    }
}
