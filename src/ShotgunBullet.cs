/*
 * Implements a short-lived, gravity-free shotgun pellet. Each update it tests every object in
 * every room. Enemies are hit when they overlap the pellet now, while tubes and juice boxes break
 * when they overlap where the pellet will be after one more step. A hit enemy takes knockback and
 * the pellet is queued for removal, and a pellet that finishes a BigDog left at 1 life spawns mask
 * 37. The pellet is also removed after six updates or when it touches a wall or the ground.
 */
namespace MaskUp.Shared
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;

    using MaskGame;

    public class ShotgunBullet : PhysicalObject
    {
        #region Public Constructors

        public ShotgunBullet(Vector2 Position, Vector2 Velocity, Room SpawnRoom) : base(SpawnRoom, new Vector2(50, 20), Position, false)
        {
            this.CurrentSprite = shotgunBullet;
            this.Velocity = Velocity;
            this.Gravity = 0f;
        }

        #endregion Public Constructors

        #region Public Methods and Operators

        public override void Update(GameTime gameTime, World world, Player player)
        {

            // The hurtbox shifted ahead by one step of velocity, used only for tubes and juice
            // boxes.
            var hBox = Hurtbox;
            hBox.Offset(this.Velocity);
            foreach (Room r in world.Rooms)
            {
                foreach (PhysicalObject o in r.Stuff)
                {
                    Ennemy e = o as Ennemy;
                    if (e != null)
                    {
                        if (e.Hurtbox.Intersects(this.Hurtbox))
                        {
                            // Knockback is a third of the pellet velocity plus 5 upward, so (30,
                            // 0) gives (10, -5). The loop does not stop at the first enemy, so
                            // every overlapping enemy is hit in that update.
                            e.OnHit(world, player, (this.Velocity / 3) + new Vector2(0, -5), 1);
                            this.ObjectRoom.RemovedStuff.Add(this);
                            var bg = e as BigDog;
                            // Checked after OnHit: a BigDog left at 1 life is killed outright and
                            // drops mask 37, thrown with the dog's velocity plus 7 upward.
                            if (bg != null && bg.life == 1)
                            {
                                var s = new SecretMask(37, Hurtbox.Center.ToVector2(), this.ObjectRoom);
                                s.ApplyForce(bg.Velocity + new Vector2(0, -7));
                                bg.life = 0;
                                bg.Die(world, player, 1);
                                this.ObjectRoom.NewStuff.Add(s);
                            }
                        }
                    }
                    else
                    {
                        Tube t = o as Tube;
                        if (t != null)
                        {
                            if (t.Hurtbox.Intersects(hBox))
                            {
                                t.Break(this.Velocity / 5f);
                            }
                        }
                        else
                        {
                            JuiceBox j = o as JuiceBox;
                            if (j != null)
                            {
                                if (j.Hurtbox.Intersects(hBox))
                                {
                                    j.Break(world);
                                }
                            }
                        }
                    }
                }
            }
            // Pellets live only a few updates, which limits their range.
            if (this.lifetime > 6)
            {
                this.ObjectRoom.RemovedStuff.Add(this);
            }
            base.Update(gameTime, world, player);
            // Read after base.Update, so the collision flags reflect this update's movement.
            if(wallcollision || groundcollision)
            {
                this.ObjectRoom.RemovedStuff.Add(this);
            }

        }
        #endregion Public Methods and Operators
    }
}
