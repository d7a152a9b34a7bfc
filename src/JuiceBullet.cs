/*
 * A homing projectile. Each Update scans every room's Stuff: Ennemy, Tube and JuiceBox objects
 * ahead of the bullet and within 300 px become aim candidates, and contact hits or breaks them and
 * despawns the bullet. When candidates exist, enemies take priority, the nearest by FeetPosition
 * is chosen and the heading turns at most 0.08 rad toward it per Update. Speed is then forced to
 * at least 19 before base physics, after which low speed or age despawns the bullet. sprite_angle
 * follows the final velocity and is used by Draw.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

namespace MaskUp.Shared;

public class JuiceBullet : PhysicalObject
{
    /// <summary>
    /// Only chooses the initial sprite_angle; later frames overwrite it from velocity.
    /// </summary>
    private int direction;
    private float sprite_angle;
    private bool give_juice;
    /// <summary>
    /// Cleared each Update and possibly replaced by the enemy-only filtered list.
    /// </summary>
    private List<PhysicalObject> aim_candidates;

    public JuiceBullet(Room SpawnRoom, Vector2 Spawn, int Direction, Vector2 Velocity, bool give_juice = true) : base(SpawnRoom, new Vector2(38, 20), Spawn)
    {
        this.give_juice = give_juice;
        direction = Direction;
        if (direction == 1)
            sprite_angle = 0f;
        else
            sprite_angle = (float)Math.PI;
        this.Velocity = Velocity;
        // No gravity, so the bullet flies straight unless steering turns it.
        Gravity = 0.0f;
        aim_candidates = new List<PhysicalObject>();
        CurrentSprite = juiceBulletSprite;
        // Sprite facing comes from the sign of horizontal velocity; a purely vertical launch
        // defaults to 1.
        CurrentSprite.direction = Math.Sign(Velocity.X);
        if (CurrentSprite.direction == 0)
            CurrentSprite.direction = 1;
    }

    public override void Update(GameTime gameTime, World world, Player player)
    {
        aim_candidates.Clear();
        bool found = false;
        // Position after this frame's move; tubes and boxes are tested against it, enemies against
        // the current Hurtbox.
        Rectangle projected_hitbox = Hurtbox;
        projected_hitbox.Offset(Velocity);
        foreach (Room r in world.Rooms)
        {
            foreach (PhysicalObject p in r.Stuff)
            {
                if (p is Ennemy e)
                {
                    if (CheckIfAimable(e))
                    {
                        aim_candidates.Add(p);
                        // Only enemies set found, which later drops tubes and boxes from the
                        // candidates.
                        found = true;
                    }
                    if (p.Hurtbox.Intersects(Hurtbox))
                    {
                        // Knockback: with the bullet level and to the enemy's right, normalized
                        // (1,0) becomes X -15 and Y -7-5 = -12, pushing the enemy away and up.
                        Vector2 relative_position = new Vector2(Hurtbox.Center.X - e.Hurtbox.Center.X, Math.Min(Hurtbox.Center.Y, e.Hurtbox.Center.Y) - e.Hurtbox.Center.Y);
                        if (relative_position == new Vector2(0, 0))
                            relative_position = new Vector2(0, -1);
                        relative_position.Normalize();
                        relative_position.Y += -7f;
                        relative_position.X *= -15f;
                        // The enemy turns to face opposite the bullet's sprite direction, i.e.
                        // toward where it came from.
                        e.direction = -1 * CurrentSprite.direction;
                        relative_position += new Vector2(0, -5);
                        e.OnHit(world, player, relative_position, 1);
                        Dispawn();
                    }
                }
                else if (p is Tube t)
                {
                    if (CheckIfAimable(t))
                    {
                        aim_candidates.Add(p);
                    }
                    if (t.Hurtbox.Intersects(projected_hitbox))
                    {
                        // Tubes get a fifth of the bullet's velocity, and Dispawn(5) releases 5
                        // juice instead of the default 3.
                        t.Break(Velocity / 5);
                        Dispawn(5);
                    }
                }
                else if (p is JuiceBox j)
                {
                    if (CheckIfAimable(j))
                    {
                        aim_candidates.Add(p);
                    }
                    if (j.Hurtbox.Intersects(projected_hitbox))
                    {
                        // The external overload releases content straight up with no player
                        // knockback.
                        j.Break(world);
                        Dispawn();
                    }
                }
            }
        }

        // then do stuff with aim_candidates
        if (aim_candidates.Count > 0)
        {
            if (found) // finds any ennemy, if found, removes any non-ennemy
            {
                List<PhysicalObject> aim_candidates_optim = new List<PhysicalObject>();
                foreach (PhysicalObject aim in aim_candidates)
                {
                    if (aim is Ennemy e)
                        aim_candidates_optim.Add(e);
                }
                aim_candidates = aim_candidates_optim;
            }

            // Nearest by squared FeetPosition distance; on ties the earlier candidate stays.
            PhysicalObject chosen_candidate = aim_candidates[0];
            foreach (PhysicalObject aim in aim_candidates)
            {
                if ((aim.FeetPosition - this.FeetPosition).LengthSquared() < (chosen_candidate.FeetPosition - this.FeetPosition).LengthSquared())
                    chosen_candidate = aim;
            }

            // Maximum turn per Update, in radians.
            float delta_angle = 0.08f; // magnitude
            Console.WriteLine($"{chosen_candidate.GetType()} detected.");
            float velocity_angle = (float)Math.Atan2(Velocity.Y, Velocity.X);

            float modulus = Velocity.Length();
            float angle_trigo = velocity_angle + delta_angle;
            // Current heading rotated by +0.08 and -0.08 rad; both are normalized next, so the
            // scaling by modulus does not affect the result.
            Vector2 candideA = new Vector2((float)Math.Cos(angle_trigo), (float)Math.Sin(angle_trigo)) * modulus;
            float angle_horaire = velocity_angle - delta_angle;
            Vector2 candidateB = new Vector2((float)Math.Cos(angle_horaire), (float)Math.Sin(angle_horaire)) * modulus;

            candideA.Normalize(); candidateB.Normalize(); Velocity.Normalize();
            Vector2 target_direction = chosen_candidate.Hurtbox.Center.ToVector2() - this.Hurtbox.Center.ToVector2();
            // If the target lies within 0.08 rad of the heading, the bullet snaps onto it; e.g.
            // heading 0 and target at 0.05 rad.
            if (Math.Abs(Math.Atan2(target_direction.Y, target_direction.X) - Math.Atan2(Velocity.Y, Velocity.X)) < delta_angle)
            {
                Velocity = Vector2.Normalize(target_direction); // fast path
            }
            else if ((chosen_candidate.Hurtbox.Center.ToVector2() - FeetPosition + candideA).LengthSquared() > (chosen_candidate.Hurtbox.Center.ToVector2() - FeetPosition + candidateB).LengthSquared())
            {
                Velocity = candideA;
            }
            else
            {
                Velocity = candidateB;
            }
            // The unit direction is set to the fixed speed 19.
            Velocity *= 19;

            Console.WriteLine($"Velocity after: {Velocity}");
        }

        // Keeps speed at 19 or more even without a target.
        if (Velocity.Length() < 19f)
        {
            Velocity.Normalize();
            Velocity *= 19;
        }

        base.Update(gameTime, world, player);

        // Checked after base physics; squared length 5 means a speed below about 2.24. lifetime
        // counts Updates.
        if (Velocity.LengthSquared() < 5f || lifetime > 900)
        {
            Dispawn();
        }

        // compute rotation

        sprite_angle = (float)Math.Atan2(Velocity.Y, Velocity.X);
    }

    /// <summary>
    /// Queues removal and, if give_juice is set, spawns juice opposite to the flight direction.
    /// </summary>
    private void Dispawn(int quantity = 3)
    {
        ObjectRoom.RemovedStuff.Add(this);
        if (give_juice)
            SpawnJuice(quantity, -Velocity);
    }

    public override void Draw(SpriteBatch spriteBatch)
    {
        // Drawn a texture height above the feet, rotated around origin (7,16).
        CurrentSprite.Draw(spriteBatch, this.FeetPosition - new Vector2(0, CurrentSprite.Texture.Height), sprite_angle, new Vector2(7, 16));
    }
    /// <summary>
    /// Perpendicular targets pass, since only a negative dot product rejects; distance is measured
    /// between hurtbox centers.
    /// </summary>
    private bool CheckIfAimable(PhysicalObject o)
    {
        if (Vector2.Dot(Velocity, o.Hurtbox.Center.ToVector2() - this.Hurtbox.Center.ToVector2()) < 0)
            return false;
        if ((o.Hurtbox.Center.ToVector2() - this.Hurtbox.Center.ToVector2()).Length() > 300) // too far
            return false;

        return true;
    }
}
