/*
 * A chain of numbered tags that the player touches in order; sprites exist for numbers 1 to 3. A
 * tag built with a previous tag links itself as that tag's nextTag, takes the previous number plus
 * one and starts untriggerable. Touching a triggerable tag lights it, bursts ten particles in a
 * ring and enables the next tag. Tag 3 can also advance the tutorial unlock. It splices a new
 * DarkShop between this room and its next room, reruns SetEntrance from the shop onward and adds
 * the shop's ground to the loaded world hitboxes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MaskUp.Shared
{
    public class Tag : PhysicalObject
    {
        public int number;
        bool triggered;

        bool triggerable; //if the tag requires to be activated (e.g tag n2 is not triggerbale until tag n1 is triggered)
        /// <summary>
        /// Set by the next tag's constructor, and stays null on the last tag.
        /// </summary>
        Tag nextTag;
        public Tag(Room SpawnRoom, Vector2 Spawn, Tag previousTag = null) : base(SpawnRoom, new Vector2(60, 60), Spawn)
        {
            is_movable = false;
            is_boxable = false;
            triggered= false;
            if (previousTag == null)
            {
                triggerable = true;
                number = 1;
            }
            else
            {
                triggerable = false;
                previousTag.nextTag = this;
                number= previousTag.number + 1;
            }
            if(number == 1)
            {
                CurrentSprite = new Sprite(one_tag);
            }
            else if(number == 2)
            {
                CurrentSprite = new Sprite(two_tag);
            }
            else  if(number== 3)
            {
                CurrentSprite = new Sprite(three_tag);
            }
            // Half opacity until triggered.
            CurrentSprite.opacity = 0.5f;
        }

        public override void Update(GameTime gameTime, World world, Player player)
        {
            // A tag triggers at most once. This Update does not call base.Update.
            if(!triggered && triggerable)
            {
                if (player.Hurtbox.Intersects(Hurtbox))
                {
                    Trigger(world, player);
                }
            }
            
        }

        void Trigger(World world, Player player)
        {
            foreach(Rectangle r in world.LoadedWorldHitbox)
            {
                System.Console.WriteLine("LOADED WH before trigger: " + r.ToString());
            }
            triggered = true;
            CurrentSprite.opacity = 1f;

            // Ten directions 36 degrees apart at speed 3. For example, i = 0 gives (3,0) and i = 1
            // about (2.43,1.76).
            for(int i = 0; i < 10; i++)
            {
                Debris d = new Debris(Hurtbox.Center.ToVector2(), ObjectRoom, tag_particle, 3*new Vector2( (float)(Math.Cos(2 * Math.PI * i * 0.1f)), (float)(Math.Sin(2 * Math.PI * i * 0.1f)) ) ,0,30);
                ObjectRoom.Particles.Add(d);
            }

            if (nextTag != null)
            {
                System.Console.WriteLine(number.ToString() + " allow trigger of next tag");
                nextTag.AllowTrigger();
            }

            SoundEffectPlayer.Play(BombPreExp, 1, 0.5f);

            if (number == 3)
            {
                // The unlock only advances from 3 to 4, so triggering again or a later unlock is
                // unaffected.
                if (MaskGame.Save.Instance.unlocked_tutorial == 3)
                {
                    MaskGame.Save.Instance.unlocked_tutorial = 4;
                    MenuManager.Notifications.Add(new CustomNotification(Translator.Translate("new_tuto"))) ;
                }
                SoundEffectPlayer.Play(Mask.NewMaskSound, 0.4f, 0.5f);
                //we also add the dark room here
                Room NextR = ObjectRoom.NextRoom;
                ObjectRoom.RemoveNextRoomGround(world, false);

                Room DarkShop = new DarkShop();

                // Splices the rooms as this room, then DarkShop, then the old next room, updating
                // both link directions.
                ObjectRoom.NextRoom = DarkShop;
                DarkShop.PreviousRoom = ObjectRoom;
                DarkShop.NextRoom = NextR;
                NextR.PreviousRoom = DarkShop;

                //+ we update the player's room


                if(player.ObjectRoom != ObjectRoom)
                {
                    System.Console.WriteLine("Player's room was different from tag 3 room");
                    foreach (Rectangle r in player.ObjectRoom.NextRoom.Ground)
                    {
                        world.LoadedWorldHitbox.Remove(r);
                        System.Console.WriteLine("Removed forbidden hitbox");
                    }
                    
                }


                Room temp_r= DarkShop;
                // The shop's index is set first. Then every room from the shop to the end of the
                // chain gets SetEntrance(false).
                DarkShop.index = DarkShop.PreviousRoom.index + 1;
                while (temp_r != null)
                {
                    temp_r.SetEntrance(false);
                    System.Console.WriteLine("SetEntrance called on Room " + temp_r.ID.ToString());
                    temp_r = temp_r.NextRoom;
                }



                // The player is moved back into this room.
                if (player.ObjectRoom != ObjectRoom)
                {
                    player.ObjectRoom = ObjectRoom;
                }

                foreach(Rectangle r in DarkShop.Ground)
                {
                    System.Console.WriteLine("Added dark shop ground");
                    world.LoadedWorldHitbox.Add(r);
                }
                

                foreach (Rectangle r in world.LoadedWorldHitbox)
                {
                    System.Console.WriteLine("LOADED WH after trigger: " + r.ToString());
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            base.Draw(spriteBatch);
        }

        /// <summary>
        /// Besides enabling the trigger, this refreshes the hurtbox.
        /// </summary>
        public void AllowTrigger()
        {
            triggerable = true;
            UpdateHurtbox();
        }
    }
}
