/*
 * A breakable box that holds a Quantity of juice, or of corruption particles when corrupted is
 * set. Each Update advances the sprite, breaks the box when the player touches it, runs base
 * physics with a fixed gravity and then stops the box if it rests on another JuiceBox. Both Break
 * overloads count a kill, spawn debris, queue this box for removal and a Corpse for addition
 * through the room's RemovedStuff and NewStuff lists, release the content and play a sound. Only
 * the player overload also knocks the player back.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

namespace MaskUp.Shared;

internal class JuiceBox : PhysicalObject
{
    /// <summary>
    /// Amount released on break; above 1 the full sprite is shown, at 1 or below the empty one.
    /// </summary>
    public float Quantity;
    public bool corrupted;
    public JuiceBox(Vector2 Spawn, Room SpawnRoom, float Quantity = 20, bool corrupted = false) : base(SpawnRoom, new Vector2(50, 70), Spawn)
    {
        push_force = 10;
        push_player = true;

        this.corrupted = corrupted;
        this.Quantity = Quantity;
        // Must run after corrupted and Quantity are assigned, since the sprite choice reads both.
        UpdateSprite();

        Gravity = 1.4f;
    }

    public void UpdateSprite()
    {
        if (Quantity > 1f)
        {
            if (corrupted)
            {
                CurrentSprite = new Sprite(corrupted_caisse);
            }
            else
            {
                CurrentSprite = new Sprite(JuiceBoxSprite);
            }
        }
        else
        {
            CurrentSprite = caisse_vide;
        }
    }

    public override void Update(GameTime gameTime, World world, Player player)
    {
        CurrentSprite.UpdateFrame(gameTime);

        // Any overlap with the player's Hitbox breaks the box, yet base physics still runs later
        // in this same Update.
        if (player.Hitbox.Intersects(Hurtbox))
        {
            Break(player, world);
        }
        Gravity = 1.4f;
        base.Update(gameTime, world, player);

        // Probe 2 px below the box: if it overlaps another JuiceBox, this frame's move is undone
        // and velocity zeroed, so boxes stack instead of sinking into each other.
        Rectangle WallInbox = Hurtbox;
        WallInbox.Offset(new Vector2(0, 2));
        foreach (Room r in world.Rooms)
        {
            foreach (PhysicalObject p in r.Stuff)
            {
                if (p is JuiceBox && p != this)
                    if (p.Hurtbox.Intersects(WallInbox))
                    {
                        FeetPosition -= Velocity;
                        Velocity = Vector2.Zero;
                    }
            }
        }
    }

    public void Break(Player player, World world)
    {
        world.EnnemiesKilled[6]++;
        // Y is min(box, player) minus player, so it is zero when the box is lower and negative
        // when higher. Example: box (100,50), player (80,60) gives (20,-10), normalized and scaled
        // to about (13.4,-6.7); the player is bumped by about (-1.49,0.75).
        Vector2 relative_position = new Vector2(Hurtbox.Center.X - player.Hurtbox.Center.X, Math.Min(Hurtbox.Center.Y, player.Hurtbox.Center.Y) - player.Hurtbox.Center.Y);
        // A zero offset cannot be normalized into a direction, so it is replaced by straight up.
        if (relative_position == new Vector2(0, 0))
            relative_position = new Vector2(0, -1);
        relative_position.Normalize();
        relative_position *= 15; // knock power
        SpawnDebris(verre_debris, new Vector2(player.Velocity.X, -15f), 3);
        player.Bump(-relative_position / 9);
        ObjectRoom.RemovedStuff.Add(this);
        ObjectRoom.NewStuff.Add(new Corpse(this, broken_caisse));
        // Juice goes up and against the player's horizontal motion; the corrupt direction has X =
        // PlayerDirection, which selects the fanned spread.
        ReleaseContent(new Vector2(-player.Velocity.X / 1.5f, -20), new Vector2(player.PlayerDirection, 1));

        SoundEffectPlayer.Play(BrokenGlass1);
    }

    /// <summary>
    /// Used by JuiceBullet; no knockback, and a zero X in the corrupt direction selects the
    /// full-circle spread.
    /// </summary>
    public void Break(World world) // external break
    {
        world.EnnemiesKilled[6]++;
        SpawnDebris(verre_debris, new Vector2(0, -15f), 3);
        ObjectRoom.RemovedStuff.Add(this);
        ObjectRoom.NewStuff.Add(new Corpse(this, broken_caisse));
        ReleaseContent(new Vector2(0, -20), new Vector2(0, -1));

        SoundEffectPlayer.Play(BrokenGlass1);
    }

    /// <summary>
    /// Corrupted boxes spawn one particle per loop pass while i &lt; Quantity, so Quantity 20 gives
    /// 20 particles and 2.5 gives 3.
    /// </summary>
    void ReleaseContent(Vector2 JuiceDirection, Vector2 CorruptDirection)
    {
        if (!corrupted)
        {
            SpawnJuice(Quantity, JuiceDirection);
        }
        else
        {
            for (int i = 0; i < Quantity; i++)
            {
                CorruptionParticle p = new CorruptionParticle(ObjectRoom, Hurtbox.Center.ToVector2(), 0.005f, false);
                if (CorruptDirection.X == 0)
                {
                    // NextDouble() times 2π picks any direction, pushed with magnitude 14.
                    double angle_deg = r.NextDouble() * Math.PI * 2;
                    Vector2 direction = new Vector2((float)Math.Cos(angle_deg), (float)Math.Sin(angle_deg));
                    direction *= 14;
                    p.ApplyForce(direction);
                }
                else
                {
                    // Angle falls in [-π/4, π/4); multiplying component-wise by CorruptDirection
                    // mirrors the fan, e.g. X = -1 sends it left.
                    double angle_deg = r.NextDouble() * Math.PI * 0.5;
                    angle_deg -= Math.PI * 0.25;
                    Vector2 direction = new Vector2((float)Math.Cos(angle_deg), (float)Math.Sin(angle_deg));
                    direction *= 14;
                    p.ApplyForce(CorruptDirection * direction);
                }
                // Queued in NewStuff rather than Stuff, which JuiceBullet.Update and this Update
                // enumerate with foreach.
                ObjectRoom.NewStuff.Add(p);
            }
        }
    }
}
