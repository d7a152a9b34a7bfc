/*
 * Tutorial finish marker: when the player's hurtbox touches it, it plays victory_sound and sends
 * tutorial 1 to the main menu and other tutorials to the tutorial menu. It then blocks input,
 * raises the saved tutorials_done and saves.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace MaskUp.Shared
{
    public class Flag : PhysicalObject
    {
        /// <summary>
        /// Decides the exit menu and the progress value saved.
        /// </summary>
        int TutorialID;
        public Flag(Room SpawnRoom, Vector2 Spawn, int TutorialID) : base(SpawnRoom, new Vector2(50f, 80f), Spawn, false)
        {
            this.TutorialID = TutorialID;
            CurrentSprite = new Sprite(FlagSprite);
        }
        public override void Update(GameTime gameTime, World world, Player player)
        {
            CurrentSprite.UpdateFrame(gameTime);
            if (player.Hurtbox.Intersects(this.Hurtbox))
            {
                SoundEffectPlayer.Play(victory_sound, 1f, 0f);
                Console.WriteLine("END OF TUTORIAL");
                if(TutorialID == 1)
                {
                    MenuManager.MainMenu();
                }
                else
                {
                    MenuManager.GoBackToTutorialMenu();
                }
                Console.WriteLine("END OF TUTORIAL 2");
                GameInput.ignore_input = true;
                // Progress only rises: finishing tutorial 1 after tutorial 2 leaves tutorials_done
                // at 2.
                if(MaskGame.Save.Instance.tutorials_done < TutorialID)
                {
                    MaskGame.Save.Instance.tutorials_done = TutorialID;
                }
                Console.WriteLine("END OF TUTORIAL 3");
                MaskGame.Save.SaveGame();
                Console.WriteLine("END OF TUTORIAL 4");
            }
        }
    }
}
