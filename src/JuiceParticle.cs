/*
 * A juice droplet with physics. The launch constructor can mark it as Loss, while the aspirator
 * constructor starts it as Aspired. Each Update picks a ground or airborne sprite from the room's
 * particle type and, in the air, rotates it along the velocity. Loss droplets fade, skip base
 * physics and are removed once lifetime passes 30. Other droplets older than 30 Updates that are
 * not Aspired this frame and lie within 650 px of the player are pulled toward the player. Aspired
 * is cleared at the end of every Update, so it must be set again for each frame it should hold.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

namespace MaskUp.Shared;

public class JuiceParticle : PhysicalObject
{
    internal float Angle;

    internal float DisplayOpacity;

    /// <summary>
    /// Starts at half opacity, fades, and moves without base physics or collision.
    /// </summary>
    public bool Loss;

    public bool Aspired;

    /// <summary>
    /// Stays true until the first Update that finds Aspired unset.
    /// </summary>
    public bool NativeAspired;

    public JuiceParticle(Vector2 Spawn, Vector2 Launch, Room SpawnRoom, int Size, bool Loss = false) : base(SpawnRoom, new Vector2(8, 10), Spawn)
    {
        XTreshold = 0.001f;
        this.Loss = Loss;
        Aspired = false;
        is_boxable = false;
        FeetPosition = Spawn;
        Gravity = 1.3f;
        GroundFactor = 0.8f;
        WallBounceFactor = 0.5f;

        if (!Loss)
            DisplayOpacity = 1f;
        else
            DisplayOpacity = 0.5f;

        Velocity = Launch;
        CurrentSprite = juice1A;
    }

    /// <summary>
    /// Placed in the aspirator's room with zero velocity.
    /// </summary>
    public JuiceParticle(Vector2 Spawn, PhysicalObject Aspirator) : base(Aspirator.ObjectRoom, new Vector2(10, 10), Spawn)
    {
        DisplayOpacity = 1f;
        XTreshold = 0.001f;
        Gravity = 1.3f;
        Velocity = Vector2.Zero;
        Aspired = true;
        NativeAspired = true;
        CurrentSprite = juice1A;
        GroundFactor = 0.8f;
        WallBounceFactor = 0.5f;

        Loss = false;
    }

    public override void Update(GameTime gameTime, World world, Player player)
    {
        if (NativeAspired && !Aspired)
            NativeAspired = false;
        if (IsOnGround(world))
        {
            // Types 0 and 1 map to their own sets and any other value to the third; B variants on
            // the ground, A in the air.
            if (ObjectRoom.GetParticleType() == 0)
                CurrentSprite = juice1B;
            else if (ObjectRoom.GetParticleType() == 1)
                CurrentSprite = juice2B;
            else
                CurrentSprite = juice3B;
            Angle = 0;
        }
        else
        {
            if (ObjectRoom.GetParticleType() == 0)
                CurrentSprite = juice1A;
            else if (ObjectRoom.GetParticleType() == 1)
                CurrentSprite = juice2A;
            else
                CurrentSprite = juice3A;
            Angle = (float)Math.Atan2(Velocity.Y, Velocity.X);
        }

        Vector2 relative_position = player.Hurtbox.Center.ToVector2() - FeetPosition;
        if (Loss)
        {
            if (lifetime > 30)
                ObjectRoom.RemovedParticles.Add(this);
            // Fades from 0.5 at lifetime 0 to 0 at lifetime 30.
            DisplayOpacity = (60 - lifetime) / 60f - 0.5f;
        }
        else if (!Aspired && relative_position.Length() < 650 && lifetime > 30)
        {
            float distance = relative_position.Length();
            relative_position.Normalize();
            // -> applied forces
            if (player.CurrentForm == Player.PlayerForm.buff || player.CurrentForm == Player.PlayerForm.shoot)
            {
                // Pull grows with distance here (400 px gives 4), but for human it shrinks
                // (140/400 = 0.35), and slug gets half the human pull.
                ApplyForce(0.01f * distance * relative_position);
            }
            else if (player.CurrentForm == Player.PlayerForm.human)
            {
                ApplyForce(relative_position * (140 / distance));
            }
            else if (player.CurrentForm == Player.PlayerForm.slug)
            {
                ApplyForce(relative_position * (70 / distance));
            }
        }
        if (!Loss)
            base.Update(gameTime, world, player);
        else
        {
            // Loss droplets advance lifetime and apply gravity by hand, with no collision.
            lifetime += 1;
            ApplyForce(new Vector2(0, Gravity));
            FeetPosition += Velocity;
        }

        Aspired = false; // reset flag for next frame
    }

    public override void Draw(SpriteBatch spriteBatch)
    {
        CurrentSprite.DrawFromFeet(spriteBatch, FeetPosition, Angle, DisplayOpacity);
    }
}
