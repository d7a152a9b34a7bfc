/*
 * Implements a collectible mask object that falls under gravity and is handed to the player on
 * touch. Each update first checks for pickup, then lowers the shared special-music volume as the
 * player nears, swaps mask 12 for mask 48 once the player has wings, and merges two overlapping
 * masks into a new one. Removal and spawning are queued through the room's RemovedStuff and
 * NewStuff lists. The counted flag, which one mask sets on another during its scan, keeps a
 * touching pair from being merged twice in one frame.
 */
namespace MaskUp.Shared
{
    using System;
    using System.Linq;

    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;


    using MaskGame;

    public class SecretMask : PhysicalObject
    {
        public int ID;

        private bool counted;

        #region Public Constructors

        /// <summary>
        /// The sprite comes from a Mask built from the same ID, and the body is 30 by 40.
        /// </summary>
        public SecretMask(int ID, Vector2 SpawnPosition, Room SpawnRoom) : base(SpawnRoom, new Vector2(30, 40), SpawnPosition, false)
        {
            this.CurrentSprite = new Mask(ID).sprite;
            this.ID = ID;
            this.Gravity = 1f;
        }

        #endregion Public Constructors

        #region Public Methods and Operators

        public override void Update(GameTime gameTime, World world, Player player)
        {
            if (player.Hurtbox.Intersects(this.Hurtbox))
            {
                player.ChangeMask(this.ID, true);
                this.ObjectRoom.RemovedStuff.Add(this);
                Mask.UnlockMask(this.ID);
                return;
            }
            else if ((player.FeetPosition - FeetPosition).Length() < 800)
            {
                // The volume is max((distance - 300) / 500, 0), and this code only ever lowers the
                // current value. For example, at 550 units it gives 0.5, and at 300 or closer it
                // gives 0.
                if (Math.Max((((player.FeetPosition - FeetPosition).Length()) - 300) / 500, 0) < MusicManager.special_music_volume)
                {
                    
                    MusicManager.special_music_volume = Math.Max((((player.FeetPosition - FeetPosition).Length()) - 300) / 500, 0);
                }
            }

            if (this.ID == 12 && player.has_wings)
            {
                this.ObjectRoom.RemovedStuff.Add(this);
                this.ObjectRoom.NewStuff.Add(new SecretMask(48, this.FeetPosition, this.ObjectRoom));
            }
            // Merging waits until the mask has lived more than 60 updates. Every uncounted
            // overlapping mask found is flagged counted, but only the last one found is merged
            // with this one.
            if (!this.counted && this.lifetime > 60)
            {
                SecretMask other = null;
                foreach (Room r in world.Rooms)
                {
                    foreach (PhysicalObject o in r.Stuff)
                    {
                        SecretMask s = o as SecretMask;
                        if (s != null && o.Hurtbox.Intersects(Hurtbox) && o != this && !s.counted)
                        {
                            other = s;
                            s.counted = true;
                        }
                    }
                }
                if (other != null)
                {
                    SecretMask s;
                    // Two masks make mask 63 at their midpoint, unless either one is already 63,
                    // in which case they make mask 57.
                    if (ID == 63 || other.ID == 63)
                    {
                        s = new SecretMask(57, (.5f * this.FeetPosition) + (.5f * other.FeetPosition), this.ObjectRoom);
                    }
                    else
                    {
                        s = new SecretMask(63, (.5f * this.FeetPosition) + (.5f * other.FeetPosition), this.ObjectRoom);
                    }
                    this.ObjectRoom.RemovedStuff.Add(this);
                    other.ObjectRoom.RemovedStuff.Add(other);
                    this.ObjectRoom.NewStuff.Add(s);
                }
            }
            // Cleared on each update, so a flag set by another mask's scan lasts only until this
            // mask's own next update.
            counted = false;
            base.Update(gameTime, world, player);
        }
        #endregion Public Methods and Operators
    }
}
