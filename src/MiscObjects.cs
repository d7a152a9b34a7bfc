/*
 * Two room objects that act on the player and the world on each update. The purgatory entrance
 * queues every other object it overlaps, in any room, for removal. On contact it drains the player
 * and flags the switch to purgatory. It also lowers the special music volume as the player gets
 * close. The respawn block sends an overlapping player back to a fixed point.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MaskUp.Shared;

public class PurgatoryEntrance: PhysicalObject
{
    public PurgatoryEntrance(Vector2 Spawn, Room SpawnRoom) : base(SpawnRoom, new Vector2(210, 100), Spawn, false)
    {
        CurrentSprite = void_sprite;
    }

    public override void Update(GameTime gameTime, World world, Player player)
    {
        foreach (Room room in world.Rooms)
        {
            foreach (PhysicalObject stuff in room.Stuff)
            {
                // Overlapping objects go into their own room's RemovedStuff list instead of being
                // removed here, so room.Stuff is not changed while it is being enumerated.
                if (stuff != (PhysicalObject)this && stuff.Hurtbox.Intersects(Hurtbox))
                {
                    stuff.ObjectRoom.RemovedStuff.Add(stuff);
                }
            }
        }
        CurrentSprite.UpdateFrame(gameTime);
        
        if(player.Hurtbox.Intersects(Hurtbox)){
            player.LoseJuicePublic(999);
            Game1.PurgatoryNext = true;
            
        }
        // Only while the player is within 800 units of a point 700 above the entrance, the volume
        // becomes (distance - 300) / 500, clamped at 0. It is only ever lowered here; for example,
        // a player 550 away gives 0.5.
        if ((player.FeetPosition - (FeetPosition + new Vector2(0, -700))).Length() < 800)
        {
            if (Math.Max(((player.FeetPosition-FeetPosition).Length() - 300) / 500, 0)<MusicManager.special_music_volume)
            {
                MusicManager.special_music_volume = Math.Max(((player.FeetPosition - FeetPosition).Length() - 300) / 500, 0);
            }
        }
        lifetime++;
    }

    public override void Draw(SpriteBatch spriteBatch)
    {
        CurrentSprite.DrawFromFeet(spriteBatch, FeetPosition, 0f, 1f);

        // Ten black sprites, spaced 300 apart and starting 320 below the feet, extend the entrance
        // downward.
        for(int i = 0; i < 10; i++)
        {
            black.DrawFromFeet(spriteBatch, new(FeetPosition.X, FeetPosition.Y + 320 + 300 * i), 0f, 1f);
        }
    }
}

public class RespawnBloc : PhysicalObject
{
    Vector2 RespawnPosition;
    
    /// <summary>
    /// Rect is turned into its size and its bottom-centre point.
    /// </summary>
    public RespawnBloc(Rectangle Rect, Room SpawnRoom, Vector2 RespawnPosition) : base(SpawnRoom, new Vector2(Rect.Width, Rect.Height), new Vector2(Rect.X+0.5f*Rect.Width, Rect.Y+Rect.Height), false)
    {
        Gravity = 0;
        this.RespawnPosition = RespawnPosition;
    }
    
    
    public override void Update(GameTime gameTime, World world, Player player)
    {
        // Velocity and state are reset along with position, so no motion or action carries through
        // the teleport.
        if(player.Hurtbox.Intersects(Hurtbox)){
            player.FeetPosition = RespawnPosition;
            player.Velocity = Vector2.Zero;
            player.CurrentState = Player.PlayerState.idle;
            SoundEffectPlayer.Play(RespawnSound, 0.5f, 0);
        }
    }

    public override void Draw(SpriteBatch spriteBatch)
    {
        Game1.DrawRectangle(spriteBatch, Hurtbox, Color.White, Room.dontgohere.Texture);
    }
    
    
}
