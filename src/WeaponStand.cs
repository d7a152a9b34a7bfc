/*
 * A pickup stand whose WeaponID selects both its sprite and the item it grants. While it still
 * holds its item, Update checks each frame for overlap with the player and runs the first branch
 * whose ID matches and whose item the player lacks. That branch sets the player or HUD flag,
 * enables a HUD icon where there is one, and plays a sound. Saber and shotgun stands stay in the
 * room showing an empty-stand sprite; stands for IDs 10 to 14 are queued on the room's
 * RemovedStuff list.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace MaskUp.Shared
{
    class WeaponStand : PhysicalObject
    {
        /// <summary>
        /// True until the item is taken; once it is false the pickup check is skipped, so a stand
        /// grants its item at most once.
        /// </summary>
        bool hold_weapon;


        public int WeaponID;
        public WeaponStand(Vector2 SpawnPoint, Room SpawnRoom, int WeaponId) : base(SpawnRoom, new Vector2(90, 47), SpawnPoint, false)
        {
            Gravity = 1.1f;

            WeaponID = WeaponId;

            // Only IDs 0, 1 and 10 to 14 select a sprite here.
            if (WeaponId == 0)
                CurrentSprite = saberStand;
            else if (WeaponId == 1)
                CurrentSprite = shotgunStand;

            else if (WeaponId == 10)
                CurrentSprite = Player.WingsSprite;
            else if (WeaponId == 11)
                CurrentSprite = catfood;
            else if (WeaponId == 12)
                CurrentSprite = calice;
            else if (WeaponId == 13)
                CurrentSprite = box;
            else if (WeaponId == 14)
                CurrentSprite = origami;

            hold_weapon = true;
            CurrentSprite.opacity = 1;
        }

        public override void Update(GameTime gameTime, World world, Player player)
        {
            
            // If the player already owns the matching item, no branch runs and hold_weapon stays
            // true, so the stand remains full and can still be taken later.
            if (player.Hurtbox.Intersects(Hurtbox) && hold_weapon)
            {
                if (!player.has_saber && WeaponID == 0)
                {
                    player.has_saber = true;
                    HUD.SabreIcon.enabled = true;
                    hold_weapon = false;
                    SoundEffectPlayer.Play(PhysicalObject.SaberStandSound);

                    // Swapping to the empty sprite keeps the stand visible after pickup, unlike
                    // the items below, which are removed.
                    CurrentSprite = PhysicalObject.saberStandEmpty;

                }

                else if (!player.has_shotgun && WeaponID == 1)
                {
                    player.has_shotgun = true;
                    HUD.ShotgunIcon.enabled = true;
                    hold_weapon = false;

                    SoundEffectPlayer.Play(PhysicalObject.ShotgunStandSound);


                    CurrentSprite = PhysicalObject.shotgunStandEmpty;
                }
                else if (!player.has_wings && WeaponID == 10)
                {
                    player.has_wings = true;
                    hold_weapon = false;

                    SoundEffectPlayer.Play(PhysicalObject.SaberStandSound, 1, 1);
                    ObjectRoom.RemovedStuff.Add(this);
                }
                else if (!player.has_catfood && WeaponID == 11)
                {
                    player.has_catfood = true;
                    hold_weapon = false;

                    HUD.CatfoodIcon.enabled = true;

                    SoundEffectPlayer.Play(PhysicalObject.SaberStandSound, 1, 1);
                    ObjectRoom.RemovedStuff.Add(this);
                }

                else if (!HUD.display_calice && WeaponID == 12)
                {
                    // The chalice is tracked by HUD.display_calice rather than by a player flag,
                    // so its guard checks that field.
                    HUD.display_calice = true;
                    hold_weapon = false;


                    SoundEffectPlayer.Play(Mask.NewMaskSound, 0.4f, 0.5f);
                    ObjectRoom.RemovedStuff.Add(this);
                }

                else if (!player.has_box && WeaponID == 13)
                {
                    // Advances tutorial progress only from 4 to 5, so a box picked up at any other
                    // progress value unlocks nothing and shows no notification.
                    if (MaskGame.Save.Instance.unlocked_tutorial == 4)
                    {
                        MaskGame.Save.Instance.unlocked_tutorial = 5;
                        MenuManager.Notifications.Add(new CustomNotification(Translator.Translate("new_tuto")));

                    }

                    player.has_box = true;
                    hold_weapon = false;

                    HUD.BoxIcon.enabled = true;

                    SoundEffectPlayer.Play(Mask.NewMaskSound, 0.4f, 0.5f);
                    ObjectRoom.RemovedStuff.Add(this);
                }

                else if (!player.has_origami && WeaponID == 14)
                {
                    HUD.OrigamiIcon.enabled = true;

                    player.has_origami = true;
                    hold_weapon = false;

                    SoundEffectPlayer.Play(PhysicalObject.SaberStandSound, 0.4f, 0.5f);
                    ObjectRoom.RemovedStuff.Add(this);

                }

            }
            // Runs after the pickup check, so the base object's update happens every frame whether
            // or not anything was taken.
            base.Update(gameTime, world, player);
        }

    }
}
