/*
 * Models a blast that acts for a single frame. The constructor shakes the camera, plays the bomb
 * sound and scatters debris particles over a display rectangle. The first Update then hurts the
 * player, knocks back enemies, breaks tubes and juice boxes, and triggers explosive flowers that
 * overlap the hurtbox, and then queues the blast for removal. Draw renders nothing, so the
 * particles are its only visual. The first constructor uses one size for both hitbox and debris
 * and records an owning enemy. The second takes a separate display size and leaves the owner
 * unset.
 */
namespace MaskUp.Shared;

using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public class Explosion : PhysicalObject
{
    /// <summary>
    /// Set only by the first constructor; the second constructor leaves it null.
    /// </summary>
    public Ennemy owner;
    public Explosion(Room SpawnRoom, Vector2 Size, Vector2 Spawn, Ennemy owner) : base(SpawnRoom, Size, Spawn,false)
    {
        this.owner = owner;
        
        Camera.Shake(new Vector2(0,-20));
        SoundEffectPlayer.Play(BombExplosionSound,1);
        DisplayExplosion(Size);
        
    }
    public Explosion(Room SpawnRoom, Vector2 Size, Vector2 Spawn, Vector2 DisplaySize) : base(SpawnRoom, Size, Spawn, false)
    {

        Camera.Shake(new Vector2(0, -20));
        SoundEffectPlayer.Play(BombExplosionSound, 1);
        DisplayExplosion(DisplaySize);

    }

    /// <summary>
    /// Places debris on a grid over a Size rectangle whose bottom center is FeetPosition, one cell
    /// per 30 pixels. For Size.X = 250, (int)250 / 30 is 8, so i steps by 0.125. The four corner
    /// points, where both i and j are 0 or 1, are skipped. Every other point gets a particle moving
    /// outward at speed 3, away from a point 5 pixels below the feet.
    /// </summary>
    private void DisplayExplosion(Vector2 Size)
    {
        List<Vector2> spawnpoints = new List<Vector2>();

        float iterationX = (int)Size.X/30;
        float iterationY = (int)Size.Y/30;

        for (float i = 0; i <= 1; i += 1/iterationX)
        {
            for (float j = 0; j <= 1; j += 1/iterationY)
            {
                if ((i != 0&&i!=1)||(j!=0&&j!=1))
                {
                    spawnpoints.Add(FeetPosition + new Vector2(-Size.X/2, -Size.Y) + new Vector2(i * (Size.X), j* (Size.Y)));
                }
            }
        }
        foreach (Vector2 p in spawnpoints)
        {
            Vector2 center =FeetPosition + new Vector2(0, 5);
            Vector2 direction = new Vector2((float)(p.X - center.X),(float)(p.Y - center.Y));
            direction *= 1 / Vector2.Distance(p, center);
            direction.Normalize();
            direction *= 3;
            ObjectRoom.Particles.Add(new Debris(p,ObjectRoom, explosion_particle,direction,0.25f,20,false));
        }
    }
    public override void Update(GameTime gameTime, World world, Player player)
    {
        if (player.Hurtbox.Intersects(this.Hurtbox))
        {
            player.Damage(this);
        }
        // Scans every room's Stuff, not only ObjectRoom, so a blast near a room boundary reaches
        // objects listed in the neighbouring room.
        foreach (Room room in world.Rooms)
        {
            foreach(PhysicalObject Stuff in  room.Stuff)
            {
                if (Stuff is Ennemy)
                {
                    Ennemy e = (Ennemy)Stuff;

                    if (Stuff.Hurtbox.Intersects(this.Hurtbox)) {
                        // The vertical part is never positive, so enemies are never pushed down.
                        // With blast center (100, 200) and enemy center (130, 180), the force is
                        // (30, 0), normalized and scaled to (15, 0), then lifted to (15, -5). With
                        // an enemy center of (130, 220) it starts as (30, -20).
                        Vector2 explosionForce = new Vector2((float)(e.Hurtbox.Center.X - this.Hurtbox.Center.X) , (float)(Math.Min(Hurtbox.Center.Y,e.Hurtbox.Center.Y)-e.Hurtbox.Center.Y));
                        // An enemy centered exactly on the blast gets a straight-up push instead
                        // of a zero vector being normalized.
                        if (explosionForce == new Vector2(0,0))
                        {
                            explosionForce = new Vector2(0, -1);
                        }
                        explosionForce.Normalize();
                        explosionForce *= 15;
                        // Turns the enemy to face the blast's X. When the centers line up, the
                        // sign is zero and the enemy defaults to facing 1.
                        e.direction = -Math.Sign(e.Hurtbox.Center.X - this.FeetPosition.X);
                        if (e.direction == 0)
                        {
                            e.direction = 1;
                        }
                        explosionForce += new Vector2(0, -5);
                        // An enemy whose feet are within 35 pixels of the blast's feet and whose
                        // life is at most 2 is hit with no knockback. Every other overlapping
                        // enemy takes the pushed hit.
                        if (Vector2.Distance(this.FeetPosition, Stuff.FeetPosition) < 35 && e.life <= 2)
                        {
                            e.OnHit(world, player, Vector2.Zero,2);
                        }
                        else
                        {
                            e.OnHit(world,player,explosionForce,2);
                        }
                        
                    }
                }
                if (Stuff is Tube)
                {
                    Tube t = (Tube)Stuff;

                    if (t.Hurtbox.Intersects(this.Hurtbox))
                    {
                        // The glass flies away from the blast, at a fifth of the blast-to-tube
                        // offset.
                        t.Break((t.Hurtbox.Center.ToVector2() - Hurtbox.Center.ToVector2())/5);
                    }
                }
                if (Stuff is ExplosiveFlower)
                {
                    ExplosiveFlower e = (ExplosiveFlower)Stuff;
                    if (e.Hurtbox.Intersects(this.Hurtbox))
                    {
                        e.Trigger();
                    }
                }
                if (Stuff is JuiceBox)
                {
                    JuiceBox jb = (JuiceBox)Stuff;
                    if(jb.Hurtbox.Intersects(this.Hurtbox))
                    {
                        jb.Break(world);
                    }
                }
            }
        }
        base.Update(gameTime, world, player);
        // Queuing removal at the end of the first Update limits all effects to one frame.
        ObjectRoom.RemovedStuff.Add(this);
    }
    public override void Draw(SpriteBatch spriteBatch)
    {
        return;
    }
}
