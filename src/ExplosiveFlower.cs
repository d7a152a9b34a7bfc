/*
 * A trap that explodes when touched and then regrows. While idle, it triggers when the player's
 * hurtbox or hitbox overlaps it, or when an enemy, bullet, shotgun bullet, car, egg or juice
 * bullet from any room does. Trigger starts a 6-frame fuse, and when the fuse runs out Explose
 * spawns an Explosion and starts a 140-frame cooldown during which touches are ignored. Projection
 * gives the side the flower grows from: Init rotates all four sprites to match it, and Draw shifts
 * the draw point. Trigger is public, so an Explosion can set off flowers it overlaps and chain
 * them.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace MaskUp.Shared
{
    internal class ExplosiveFlower : PhysicalObject
    {
        Sprite idle;
        Sprite boom;
        Sprite small;
        Sprite grow;
        /// <summary>
        /// Frames left before the flower can trigger again; any nonzero value makes Trigger do
        /// nothing.
        /// </summary>
        public int cooldown;
        /// <summary>
        /// Fuse frames left before Explose runs. A nonzero value also blocks Trigger, so repeated
        /// touches do not restart the fuse.
        /// </summary>
        public int exploding_timer;
        public Vector2 Projection;
        public ExplosiveFlower(Vector2 Spawn, Room SpawnRoom,Vector2 Projection,bool movable = false) : base(SpawnRoom, new Vector2(90, 90), Spawn, false)
        {
            push_player = true;
            this.Projection = Projection;
            is_movable = movable;
            Init();
        }

        /// <summary>
        /// Offsets the spawn 32 pixels toward a nonzero Projection.X, or 10 pixels up when X is
        /// zero. This constructor does not set is_movable.
        /// </summary>
        public ExplosiveFlower(Flower flower) : base(flower.ObjectRoom, new Vector2(90, 90), flower.Projection.X > 0? flower.FeetPosition + new Vector2(32,0) : flower.Projection.X < 0 ? flower.FeetPosition + new Vector2(-32, 0) :flower.FeetPosition + new Vector2(0,-10), false)
        {
            push_player = true;
            Projection = flower.Projection;
            Init();
        }

        private void Init()
        {
            idle = new Sprite(explosive_flower);
            boom = new Sprite(explosive_flower2);
            small = new Sprite(explosive_flower3);
            grow = new Sprite(explosive_flower4);

            // When Y == 0, negative X gives 270 degrees and any other X gives 90, including X ==
            // 0. Positive Y gives 180. Negative Y leaves the sprites unrotated.
            if (Projection.Y == 0)
            {
                if (Projection.X < 0)
                {
                    idle.angle = MathHelper.ToRadians(270);
                    boom.angle = MathHelper.ToRadians(270);
                    small.angle = MathHelper.ToRadians(270);
                    grow.angle = MathHelper.ToRadians(270);
                }
                else
                {
                    idle.angle = MathHelper.ToRadians(90);
                    boom.angle = MathHelper.ToRadians(90);
                    small.angle = MathHelper.ToRadians(90);
                    grow.angle = MathHelper.ToRadians(90);
                }
            }
            else
            {
                if (Projection.Y > 0)
                {
                    idle.angle = MathHelper.ToRadians(180);
                    boom.angle = MathHelper.ToRadians(180);
                    small.angle = MathHelper.ToRadians(180);
                    grow.angle = MathHelper.ToRadians(180);
                }
            }

            this.CurrentSprite = idle;
            Gravity = 1.4f;
        }
        public override void Draw(SpriteBatch spriteBatch)
        {
            // Tests X before Y, unlike Init. Each branch adds a fixed half-offset to the feet
            // point to line up the rotated sprite: for negative X that offset is (9.5, 133), for
            // positive X (130, -10).
            if (Projection.X < 0)
            {
                CurrentSprite.DrawFromFeet(spriteBatch, FeetPosition+ (0.5f)*new Vector2(19,266), 0, 1);
            }
            else
            {
                if (Projection.X > 0)
                {
                    CurrentSprite.DrawFromFeet(spriteBatch, FeetPosition + (0.5f) * new Vector2(260, -20), 0, 1);
                }
                else
                {
                    if(Projection.Y > 0)
                    {
                        CurrentSprite.DrawFromFeet(spriteBatch, FeetPosition + (0.5f) * new Vector2(280, 260), 0, 1);
                    }
                    else
                    {
                        CurrentSprite.DrawFromFeet(spriteBatch, new Vector2(FeetPosition.X, FeetPosition.Y +8), 0, 1);
                    }
                }
            }
        }
        public override void Update(GameTime gameTime, World world, Player player)
        {
            if (exploding_timer > 0)
            {
                exploding_timer--;
                if(exploding_timer == 0)
                {
                    Explose();
                }
            }
            else
            {
                // After Explose sets 140, the decrements show small for 119 frames while the value
                // stays above 20. They show grow for the 20 frames from 20 down to 1, and show
                // idle once it reaches 0, when pushing the player is restored.
                if (cooldown >0)
                {
                    cooldown--;
                    if (cooldown > 20)
                    {
                        CurrentSprite = small;
                    }
                    else
                    {
                        if (cooldown > 0)
                        {
                            CurrentSprite = grow;
                        }
                        else
                        {
                            CurrentSprite = idle;
                            push_player = true;
                        }
                    }
                }
                else
                {
                    // Either of the player's boxes sets the flower off, so walking into it and
                    // attacking it both count.
                    if(player.Hurtbox.Intersects(Hurtbox)|| player.Hitbox.Intersects(Hurtbox))
                    {
                        Trigger();
                    }
                    else
                    {
                        foreach(Room room in  world.Rooms)
                        {
                            foreach(PhysicalObject obj in room.Stuff)
                            {
                                // Any of these types from any room sets the flower off, and the
                                // object is knocked up by 12 and sideways by Direction(obj).
                                if(obj is Ennemy || obj is Bullet || obj is ShotgunBullet || obj is Car || obj is Egg || obj is JuiceBullet)
                                {
                                    if (obj.Hurtbox.Intersects(Hurtbox))
                                    {
                                        Trigger();
                                        obj.ApplyForce(new Vector2(Direction(obj), -12));
                                    }
                                }
                            }
                        }
                    }
                }
            }
            base.Update(gameTime, world, player);
        }

        public void Trigger()
        {
            // Ignored while the fuse burns and during regrowth. Because Explose already set the
            // cooldown, the flower's own Explosion cannot retrigger it.
            if (cooldown == 0 && exploding_timer == 0)
            {
                exploding_timer = 6;
                CurrentSprite = boom;
            }
        }
        private void Explose()
        {
            // The hitbox is 160 by 150 larger than the flower's and is spawned 50 pixels below its
            // feet. The debris spread uses a smaller 100 by 100 margin.
            ObjectRoom.NewStuff.Add(new Explosion(ObjectRoom, HurtboxSize + new Vector2(160,150), FeetPosition+ new Vector2(0,50), HurtboxSize + new Vector2(100, 100)));
            CurrentSprite = small;
            cooldown = 140;
            // Pushing the player stays off until the cooldown reaches 0.
            push_player = false;
        }
    }
}
