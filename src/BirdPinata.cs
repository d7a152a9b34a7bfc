/*
 * A hanging piñata broken by a Cat. Each frame it scans every room for a Cat overlapping it; a hit
 * swaps in the smashed sprite, removes the cat and resets lifetime. Once the smashed sprite has
 * shown for more than 240 frames, the piñata removes itself and releases a new Cat plus SecretMask
 * 39, with juice and an explosion sound. Meanwhile it pushes the player away on contact and lowers
 * the special music volume as the player approaches.
 */
using System;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MaskUp.Shared
{
    public class BirdPinata : PhysicalObject
    {
        public BirdPinata(Vector2 Spawn, Room SpawnRoom) : base(SpawnRoom, new Vector2(120, 60), Spawn, false)
        {
            CurrentSprite = bird_pinata;
        }

        public override void Update(GameTime gameTime, World world, Player player)
        {
            // Deal with broken pinata
            foreach (Room obj in world.Rooms)
            {
                // Every room is scanned, not only ObjectRoom, so a Cat anywhere in the world that
                // overlaps the piñata counts.
                foreach (PhysicalObject stuff in obj.Stuff)
                {
                    if(stuff is Cat && stuff.Hurtbox.Intersects(Hurtbox))
                    {
                        Cat cat = (Cat)stuff;
                        CurrentSprite = PinataSmashedSprite;
                        cat.ObjectRoom.RemovedStuff.Add(cat);
                        // Resetting lifetime makes the 240-frame delay count from the smash, and
                        // any further overlap restarts it.
                        lifetime = 0;
                    }
                }
            }
            
            CurrentSprite.UpdateFrame(gameTime);
            if(CurrentSprite == PinataSmashedSprite && lifetime > 240)
            {
                ObjectRoom.RemovedStuff.Add(this);
                ObjectRoom.NewStuff.Add(new Cat(ObjectRoom, Hurtbox.Center.ToVector2(), false));
                SecretMask newsecretmask = new SecretMask(39, Hurtbox.Center.ToVector2(), ObjectRoom);
                newsecretmask.ApplyForce(new Vector2(-2, -8));
                ObjectRoom.NewStuff.Add(newsecretmask);

                SpawnJuice(30f, new Vector2(0f, -5f));
                SoundEffectPlayer.Play(explosion1, 1f, 0f);
            }

            if (player.Hurtbox.Intersects(Hurtbox))
            {
                Vector2 projection = Vector2.Normalize(player.Hurtbox.Center.ToVector2() - Hurtbox.Center.ToVector2());
                // The player is pushed 14 units directly away from the piñata's centre.
                player.Bump(projection * 14);

                // A buff player running into it also gets a 5-unit upward kick.
                if(player.CurrentState == Player.PlayerState.run && player.CurrentForm == Player.PlayerForm.buff)
                {
                    player.ApplyForce(new Vector2(0f, -5f));
                }
            }
            if((player.FeetPosition - FeetPosition).Length() < 800f)
            {
                // The volume target is max((d − 300) / 500, 0), so it is 0 within 300 units and 1
                // at 800. For example, d = 550 gives 0.5. It is only ever lowered here, never
                // raised.
                if (Math.Max(((player.FeetPosition - FeetPosition).Length() - 300) /500, 0) < MusicManager.special_music_volume)
                    MusicManager.special_music_volume = Math.Max(((player.FeetPosition - FeetPosition).Length() - 300) / 500, 0);
            }

            lifetime += 1;
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // The sway is 5 px each side along X, with a period of about 63 frames (2π / 0.1).
            CurrentSprite.DrawFromFeet(spriteBatch, FeetPosition + new Vector2((float)(5 * Math.Cos(lifetime * 0.1f)), 0), 0, 1);
            // Twenty rope segments stack upward 200 apart, starting 80 above the feet, and share
            // the body's sway.
            for(int i = 0; i < 20; ++i)
            {
                rope.DrawFromFeet(spriteBatch, new Vector2(FeetPosition.X + (float)(5 * Math.Cos(lifetime * 0.1f)), FeetPosition.Y - 80 - 200 * i), 0f, 1f);
            }
        }
    }
    
}
