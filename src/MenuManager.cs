/*
 * Runs the game's menu screens as a static state machine over MenuState. LoadContent builds the
 * sprites and buttons once and opens the main menu. Update reads touch input to switch State and
 * store settings, and Draw renders whatever State selects. When State changes, GetMenuComponents
 * replaces ButtonList and BGSprite, which both Update and Draw walk, so the active buttons match
 * the screen shown. state_timer counts milliseconds in the current state and paces fades and
 * blinking, while GameOverMenu, TriggerPause, MainMenu and GoBackToTutorialMenu set the state from
 * outside Update.
 */
using System;using System.Collections.Generic;using System.Linq;using Microsoft.Xna.Framework;using Microsoft.Xna.Framework.Content;using Microsoft.Xna.Framework.Graphics;using Microsoft.Xna.Framework.Input;using Microsoft.Xna.Framework.Input.Touch;

using Microsoft.Xna.Framework.Audio;using System.Timers;

namespace MaskUp.Shared
{
	using Save = MaskGame.Save;

	public static class MenuManager
	{
	/// <summary>
	/// Each value names one screen; closed means gameplay is visible with only the pause icon,
	/// notifications and run label drawn over it.
	/// </summary>
	public enum MenuState
    {
		closed, pause, main, settings, gameover, tutoriels, credits, masks, masks2, masks3, generic_masks, help, settings2, credits2
	}

		/// <summary>
		/// Plain texture that Draw crops to 8x23 twice to form the two pause bars while the menu is
		/// closed.
		/// </summary>
		private static Texture2D rectangle;

		public static Game1 game;

		public static SpriteFont ElnevoFont;

		/// <summary>
		/// Milliseconds spent in the current State; the first Update after a change resets it to 0,
		/// and Draw reads it for fades, slides and blinking.
		/// </summary>
		static int state_timer;

		/// <summary>
		/// State is the screen shown now; Update copies it into PreviousState before handling
		/// input, so comparing the two afterwards reveals a change made during that call.
		/// </summary>
		public static MenuState State;
		public static MenuState PreviousState;

		/// <summary>
		/// Score of the last run, stored by GameOverMenu and printed on the game-over screen.
		/// </summary>
		static int score;

		/// <summary>
		/// Full-screen backgrounds; GetMenuComponents copies one of them into BGSprite for most
		/// states, while settingsBG is drawn by Draw itself.
		/// </summary>
		static Sprite pauseBG, settingsBG, gameoverBG, tutoBG, creditsBG1, creditsBG2, helpBG;

		public const float ROULIXL_FACTOR = 2f;

		static Texture2D masks_text;

		/// <summary>
		/// Background drawn behind the buttons whenever State is not closed; null on screens with
		/// no background sprite.
		/// </summary>
		static Sprite BGSprite;

		static Sprite new_sprite;

		/// <summary>
		/// gamesprite and oversprite are the two title pieces that swing in on game over;
		/// tuto_arrow bounces on the main menu while a tutorial is unplayed.
		/// </summary>
		static Sprite gamesprite, oversprite, tuto_arrow;

		static Sprite exit;

		/// <summary>
		/// Set when settings is entered from pause, so back returns to pause instead of the main
		/// menu; both back paths clear it.
		/// </summary>
		static bool settings_opened_from_pause = false;

		public static bool HighFlankScoreThisRun, HighNeutralScoreThisRun, HighPacificScoreThisRun;

		/// <summary>
		/// Set by GameOverMenu when the run raised any stored best; Draw then blinks the highscore
		/// text.
		/// </summary>
		static bool highscore;

		public static bool fullscreen = false;

		static Sprite resume, settings, mainmenu, back, ok, tuto, creditsFR, creditsEN, creditsTU, masks, masks_back,
			masks_next, help, settings_next, settings_back;

		/// <summary>
		/// Built once in LoadContent and shared across screens; only the ones placed in ButtonList
		/// for the current state are updated and drawn.
		/// </summary>
		static Button resume_button, settings_button, mainmenu_button, back_button, ok_button, credits_button, 
			masks_button , next_button, masks_back_button, help_button, settings2B, settings_back_button,
			twitter_button, itch_button, telegram_button, discord_button;

		static TextButton tuto_button;

		/// <summary>
		/// Buttons of the current screen, replaced as a whole by GetMenuComponents. On mask pages
		/// the first 24 entries line up index by index with DisplayedMasks.
		/// </summary>
		private static List<Button> ButtonList = new List<Button>();

		/// <summary>
		/// Queue shown only while closed: Update advances the first entry and drops it once its
		/// frame_timer passes 140, and Draw shows only that first one.
		/// </summary>
		public static List<CustomNotification> Notifications = new List<CustomNotification>();



		/// <summary>
		/// Masks of the current mask page, sorted by DisplayIndex so that position i matches
		/// ButtonList[i].
		/// </summary>
		static List<Mask> DisplayedMasks = new List<Mask>();

		static Sprite settings_bg, slider, toggle_off, toggle_on, tuto_slime, tuto_human, tuto_buff,
			tuto_lock,tuto_corrupt, tuto_bell_box;

		static Button tuto_slime_button, tuto_human_button, tuto_buff_button,
			tuto_corrupt_button, tuto_bell_box_button, ElnevoSecretButton, SytelinSecretButton;

		static LockButton tuto_humanlockB, tuto_bufflockB, tuto_corruptlockB, tuto_bell_boxlockB;
		
		/// <summary>
		/// Settings controls; the settings screen loads their values from the save on entry, and
		/// Update copies them back every frame while it is shown.
		/// </summary>
		public static Slider musicvolumeS, sevolumeS;

		public static Toggle FPSToggle, VibrateToggle, OldPunchToggle;


		public static Keys use_object_key = Keys.A;

		public static SoundEffect goutte_sound, fail_sound;

		/// <summary>
		/// Appended after the fixed label drawn at the top-left of the main menu.
		/// </summary>
		public static string info_string = "";

		/// <summary>
		/// Colours for the pacifist, neutral and flank run types, used for the game-over score and
		/// the best-score lines on the main menu.
		/// </summary>
		public static Color PacificColor = new Color(198, 218, 66);
		public static Color NeutralColor = new Color(65, 221, 203);
		public static Color FlankColor = new Color(245, 167, 39);

		/// <summary>
		/// Run type of the last game over, read by Draw to colour the score.
		/// </summary>
		private static World.RunType GameOverType;

		/// <summary>
		/// Runs one menu frame: advances state_timer, applies per-state side effects, routes the
		/// first touch to the active screen, rebuilds components if State changed and updates every
		/// button in ButtonList. Returns true only when this call moved State to closed from a
		/// state other than pause, which means leaving a menu into play rather than resuming.
		/// </summary>
		public static bool Update(GameTime gameTime, TouchCollection tc)
		{
			// PreviousState still holds the last call's State here, so the timer restarts on the
			// first frame after any change, including changes made outside Update.
			if (State != PreviousState)
                state_timer = 0;
            else
                state_timer += gameTime.ElapsedGameTime.Milliseconds;
			
			// From here on, State != PreviousState means this call changed the screen.
			PreviousState = State;
			// Settings are mirrored into the save every frame, so the music volume applies live;
			// they reach disk only when back is pressed.
			if (State == MenuState.settings)
			{
				Save.Instance.SEVolume = sevolumeS.fullness;
				Save.Instance.MusicVolume = musicvolumeS.fullness;
				Save.Instance.EnableVibrations = VibrateToggle.GetValue();
				Save.Instance.ShowFPS = FPSToggle.GetValue();

				MusicManager.UpdateUserVolume(Save.Instance.MusicVolume);
			}
			else if (State == MenuState.settings2)
            {
                Save.Instance.OldPunch = OldPunchToggle.GetValue();
            }
            else if (State == MenuState.tutoriels)
			{
                if (ButtonList.Contains(tuto_humanlockB) && tuto_humanlockB.secret_unlock)
				{
                    ButtonList.Remove(tuto_humanlockB);
                    ButtonList.Add(tuto_human_button);
				}
                if (ButtonList.Contains(tuto_bufflockB) &&  tuto_bufflockB.secret_unlock)
				{
                    ButtonList.Remove(tuto_bufflockB);
                    ButtonList.Add(tuto_buff_button);
				}
                if (ButtonList.Contains(tuto_corruptlockB) && tuto_corruptlockB.secret_unlock)
                {
                    ButtonList.Remove(tuto_corruptlockB);
                    ButtonList.Add(tuto_corrupt_button);
                }
                if (ButtonList.Contains(tuto_bell_boxlockB) && tuto_bell_boxlockB.secret_unlock)
                {
                    ButtonList.Remove(tuto_bell_boxlockB);
                    ButtonList.Add(tuto_bell_box_button);
                }
            }
            else if (State == MenuState.closed && Notifications.Count > 0)
            {
                // Only the head notification advances; once it is dropped, the next one starts
                // updating on the following frame.
                if (Notifications[0].frame_timer > 140)
                {
                    Notifications.RemoveAt(0);
                }
                else
                {
                    Notifications[0].Update(gameTime);
                }
            }

			

			// Only the first touch point drives the menus; with no touches, only the rebuild and
			// button updates below run.
			if (tc.Count > 0)
			{
				if (State == MenuState.closed)
				{
					if (tc[0].State == TouchLocationState.Pressed)
					{
						// A tap within 80 units of the top-centre point, in 1280x720 coordinates
						// from To720, opens pause; Draw puts the two pause bars there.
						Vector2 mypos = new Vector2(640, 0);

						float distance = (GameInput.To720(tc[0].Position) - mypos).Length();

						if (distance < 80)
						{
                            State = MenuState.pause;
						}
					}

				}

				else if (State == MenuState.pause)
				{
                    // Music is paused on every pause frame, and only the resume button restarts
                    // it.
                    MusicManager.Pause();
					if (resume_button.IsPressed(gameTime, tc))
					{
						State = MenuState.closed;
						MusicManager.Resume();
					}
					else if (settings_button.IsPressed(gameTime, tc))
					{
                        State = MenuState.settings;
						settings_opened_from_pause = true;
					}
					else if (mainmenu_button.IsPressed(gameTime, tc))
					{
						// InitGame runs before the switch to main, so the abandoned run is reset.
						game.InitGame();
						State = MenuState.main;
					}
				}

				else if (State == MenuState.main)
				{
					if (settings_button.IsPressed(gameTime, tc))
					{
						State = MenuState.settings;
					}
					else if (tuto_button.IsPressed(gameTime, tc))
					{
						State = MenuState.tutoriels;
					}
					else if (credits_button.IsPressed(gameTime, tc))
					{
						State = MenuState.credits;
					}
					else if (ButtonList.Contains(masks_button) && masks_button.IsPressed(gameTime, tc))
					{
						State = MenuState.masks;
					}
					else if (ButtonList.Contains(help_button) && help_button.IsPressed(gameTime, tc))
					{
						State = MenuState.help;
					}
					else if (tc[0].State == TouchLocationState.Released)
					{
						State = MenuState.closed;
					}
				}

				else if (State == MenuState.settings)
				{
					// The back target depends on where settings were entered from, and both paths
					// save; going back to main also calls ChangeMusic.
					if (back_button.IsPressed(gameTime, tc) && settings_opened_from_pause)
					{
						State = MenuState.pause;
						settings_opened_from_pause = false;
						Save.SaveGame();
					}
					else if (back_button.IsPressed(gameTime, tc) && !settings_opened_from_pause)
					{
						State = MenuState.main;
						settings_opened_from_pause = false;
						Save.SaveGame();
						MusicManager.ChangeMusic();
					}
                    else if (VibrateToggle.IsPressed(gameTime, tc))
                    {
                        Game1.Vibrator.AntiLogicVibrate(50);
                    }

                    if (settings2B.IsPressed(gameTime, tc))
                    {
                        State = MenuState.settings2;
                    }

                }
                
				else if (State == MenuState.gameover)
				{
					if (ok_button.IsPressed(gameTime, tc))
					{
						State = MenuState.main;
						game.InitGame();
					}					
				}
				else if (State == MenuState.credits)
				{
					if (back_button.IsPressed(gameTime, tc))
					{
						State = MenuState.main;
					}

					else if (next_button.IsPressed(gameTime, tc))
					{
						State = MenuState.credits2;
					}
					else if(ElnevoSecretButton.IsPressed(gameTime, tc) || SytelinSecretButton.IsPressed(gameTime, tc))
					{
                        game.InitGame();
						Mask.UnlockMask(40);
						game.player.ChangeMask(40, true);
                        State = MenuState.closed;
                    }
					else if (twitter_button.IsPressed(gameTime, tc))
					{
						// Each social button passes its link to the platform service.
						Game1.Service.OpenLink("https://twitter.com/example_dev");
                    }
					else if (itch_button.IsPressed(gameTime, tc))
					{
						Game1.Service.OpenLink("https://example-dev.itch.io");
					}
					else if (telegram_button.IsPressed(gameTime, tc))
					{
						Game1.Service.OpenLink("https://t.me/example_channel");
					}
					else if (discord_button.IsPressed(gameTime, tc))
					{
						Game1.Service.OpenLink("https://discord.gg/example");
                    }
				}
				else if (State == MenuState.credits2)
				{
					if (masks_back_button.IsPressed(gameTime, tc))
					{
						State = MenuState.credits;
					}
				}
				else if (State == MenuState.help)
				{
					if (back_button.IsPressed(gameTime, tc))
					{
						State = MenuState.main;
					}
				}
				else if (State == MenuState.masks)
				{
					if (back_button.IsPressed(gameTime, tc))
					{
						State = MenuState.main;
					}
					else if (next_button.IsPressed(gameTime, tc))
					{
						State = MenuState.masks2;
					}
					else if ((ButtonList[2] as LockButton).secret_unlock)
					{
						Mask.UnlockMask(1);
						game.InitGame();
						game.player.ChangeMask(1, true);
						State = MenuState.closed;
					}

					else for (int i = 0; i < 24; i += 1)
						{
							if (ButtonList[i].IsPressed(gameTime, tc) && i != 2 && Save.Instance.MasksUnlock[DisplayedMasks[i].ID])
							{
								game.InitGame();
								if (!Game1.PurgatoryNext)
								{
									game.player.ChangeMask(DisplayedMasks[i].ID, true);
								}
								State = MenuState.closed;
							}
						}
				}
				else if (State == MenuState.masks2)
				{
					if (masks_back_button.IsPressed(gameTime, tc))
					{
						State = MenuState.masks;
					}

					else if (next_button.IsPressed(gameTime, tc))
					{
						State = MenuState.masks3;
					}
					else for (int i = 0; i < 24; i += 1)
						{
							if (ButtonList[i].IsPressed(gameTime, tc) && Save.Instance.MasksUnlock[DisplayedMasks[i].ID])
							{
								game.InitGame();
								if (!Game1.PurgatoryNext)
								{
									game.player.ChangeMask(DisplayedMasks[i].ID, true);
								}
								State = MenuState.closed;
							}
						}
				}
				else if (State == MenuState.masks3)
				{
					if (masks_back_button.IsPressed(gameTime, tc))
					{
						State = MenuState.masks2;
					}
					else for (int i = 0; i < 24; i += 1)
						{
							if (ButtonList[i].IsPressed(gameTime, tc) && Save.Instance.MasksUnlock[DisplayedMasks[i].ID])
							{
								game.InitGame();
								if (!Game1.PurgatoryNext)
								{
									game.player.ChangeMask(DisplayedMasks[i].ID, true);
								}
								State = MenuState.closed;
							}
						}
				}
                else if (State == MenuState.settings2)
                {
                    if (settings_back_button.IsPressed(gameTime, tc))
                    {
						State = MenuState.settings;
                    }
                }
                else if (State == MenuState.tutoriels)
				{
					if (back_button.IsPressed(gameTime, tc))
					{
						State = MenuState.main;
					}
					
					else if (tuto_slime_button.IsPressed(gameTime, tc))
					{
						
							// Tutorial numbers 1 to 5 follow the button order; locked ones only
							// answer once their real button has replaced the lock in ButtonList.
							game.PlayTuto(1);
						
					}
					
					else if (ButtonList.Contains(tuto_human_button) && tuto_human_button.IsPressed(gameTime, tc))
					{
						
							game.PlayTuto(2);
						
					}
					
					else if (ButtonList.Contains(tuto_buff_button) && tuto_buff_button.IsPressed(gameTime, tc))
					{
						
							game.PlayTuto(3);
						
					}

                    else if (ButtonList.Contains(tuto_corrupt_button) && tuto_corrupt_button.IsPressed(gameTime, tc))
                    {
                        game.PlayTuto(4);
                    }

                    else if (ButtonList.Contains(tuto_bell_box_button) && tuto_bell_box_button.IsPressed(gameTime, tc))
                    {
                        game.PlayTuto(5);
                    }

                }				
			}
			// The rebuild comes after input, so a press that changed screens gets the new screen's
			// buttons updated in the same frame.
			if (PreviousState != State)
			{
				GetMenuComponents(State);
			}
			foreach (Button b in ButtonList) //On met à jour la liste des boutons, colissions avec la souris et les fois où ils sont appuyés
			{
				b.Update(gameTime, tc);
			}
			
			if (State != PreviousState && PreviousState != MenuState.pause && State == MenuState.closed)
				return true;
			else
				return false;
		}

		/// <summary>
		/// Opens pause from outside Update and builds its buttons at once, so Draw has them before
		/// the next Update; that Update then resets state_timer because State differs from
		/// PreviousState.
		/// </summary>
		public static void TriggerPause()
		{
			State = MenuState.pause;
			GetMenuComponents(MenuState.pause);
		}

		/// <summary>
		/// Sets BGSprite and a new ButtonList for the given state, and for the settings screens
		/// also loads the saved values into the controls. generic_masks falls to default and leaves
		/// the previous components in place.
		/// </summary>
		public static void GetMenuComponents(MenuState state)
		{
			switch (state)
			{
				case MenuState.pause:
					BGSprite = pauseBG;
					ButtonList = new List<Button> { resume_button, settings_button, mainmenu_button };
                    break;

				case MenuState.main:
					BGSprite = null;
					ButtonList = new List<Button> {settings_button, tuto_button, credits_button};
					// The masks button appears once any mask after index 0 is unlocked; the loop
					// stops at the first one found.
					for (int i = 1; i < Save.Instance.MasksUnlock.Count; i += 1)
					{
                        if (Save.Instance.MasksUnlock[i])
						{
							ButtonList.Add(masks_button);
							break;
						}
					}
                    // Help appears only after a best score above 10.
                    if (Save.Instance.HighScore > 10)
                    {
                        ButtonList.Add(help_button);
                    }
					break;

				case MenuState.masks:
					BGSprite = null;
					ButtonList = new List<Button>();
					// Layout cursors: X grows by 50 before each button and by the button width
					// plus 50 after it, and Y steps 195 per row of eight. The first mask lands at
					// (100, 55).
					int XDecayage = 50;
					int YDecayage = -95;

					DisplayedMasks.Clear();
					for (int i = 0; i < 24; i += 1)
					{
						DisplayedMasks.Add(Mask.GetMask(i));
					}
					// Sorting by DisplayIndex sets both the screen order and the index mapping
					// that Update relies on.
					DisplayedMasks = DisplayedMasks.OrderBy(a => a.DisplayIndex).ToList();

					foreach (Mask m in DisplayedMasks)
					{
						XDecayage += 50;
						m.sprite.direction = 1;
						// DisplayIndex 2 gets a LockButton at fixed height 70 instead of a mask
						// button, and it never ends a row.
						if (m.DisplayIndex != 2)
						{
							if (Save.Instance.MasksUnlock[m.ID])
							{
								ButtonList.Add(new Button(m.sprite, new Vector2(XDecayage, 150 + YDecayage), 2.8f));
							}
							else
							{
								ButtonList.Add(new Button(Mask.unknown_mask, new Vector2(XDecayage, 150 + YDecayage), 2.8f));
							}

							// DisplayIndex 7, 15 and 23 end a row: X resets to -30 if that mask is
							// locked or -120 if unlocked, still gets the width-plus-50 step below,
							// and Y moves down 195, so the rows sit at Y 55, 250 and 445.
							if (m.DisplayIndex % 8 == 7)
							{
								
								bool nothing = true;
								for (int i = m.DisplayIndex; i < m.DisplayIndex + 8; i += 1)
								{
									if (Save.Instance.MasksUnlock[m.ID])
									{
										nothing = false;
									}
								}

								if (nothing)
                                    XDecayage = -30;
								else
									XDecayage = -120;

								YDecayage += 195;
							}
						}
						else
						{
							ButtonList.Add(new LockButton(Mask.unknown_mask, new Vector2(XDecayage, 70), 3f, 10));
						}
						// Uses the width of the button just added, so locked and unlocked sprites
						// of different widths shift the rest of the row.
						XDecayage += ButtonList[ButtonList.Count - 1].button_sprite.frameWidth + 50;
					}
					// Back and next come after the 24 mask buttons, keeping indices 0 to 23 for
					// masks.
					ButtonList.Add(back_button);
					ButtonList.Add(next_button);

					break;

				case MenuState.masks2:
					BGSprite = null;
					ButtonList = new List<Button>();
					DisplayedMasks = new List<Mask>(); 

					// Page two holds GetMask(24) to GetMask(47), and page three GetMask(48) to
					// GetMask(71).
					for (int i = 24; i < 48; i += 1)
					{
						DisplayedMasks.Add(Mask.GetMask(i));
					}
					DisplayedMasks = DisplayedMasks.OrderBy(a => a.DisplayIndex).ToList(); //Je sais pas trop comment ça se fait que cette ligne marche mais du coup ça met bien dans le bon ordre

					
					AddMasksButtons(DisplayedMasks);
					ButtonList.Add(masks_back_button);
					ButtonList.Add(next_button);

					break;

				case MenuState.masks3:
					BGSprite = null;
					ButtonList = new List<Button>();
					DisplayedMasks = new List<Mask>();

					for (int i = 48; i < 72; i += 1) 
					{
						DisplayedMasks.Add(Mask.GetMask(i));
					}
					DisplayedMasks = DisplayedMasks.OrderBy(a => a.DisplayIndex).ToList();
					
					AddMasksButtons(DisplayedMasks);
					ButtonList.Add(masks_back_button);

					break;


				case MenuState.settings:
					BGSprite = settings_bg;
					// The controls take the saved values on entry; Update writes them back while
					// the screen is open.
					musicvolumeS.fullness = Save.Instance.MusicVolume;
					sevolumeS.fullness = Save.Instance.SEVolume;
					FPSToggle.SetValue(Save.Instance.ShowFPS);
					VibrateToggle.SetValue(Save.Instance.EnableVibrations);
					ButtonList = new List<Button> { back_button, musicvolumeS, sevolumeS, VibrateToggle, FPSToggle, settings2B};
					break;
					//Le texte statique et l'optimisation des boutons se fera au moment du Draw

				case MenuState.settings2:
					BGSprite = settings_bg;
					ButtonList = new List<Button> { settings_back_button, OldPunchToggle };
					OldPunchToggle.SetValue(Save.Instance.OldPunch);
					break;

				case MenuState.closed:
					BGSprite = null;
					ButtonList = new List<Button> { };

					break;

				case MenuState.gameover:

					BGSprite = gameoverBG;
					ButtonList = new List<Button> { ok_button };
					break;

				case MenuState.credits:
					BGSprite = creditsBG1;
					ButtonList = new List<Button> {back_button, next_button, ElnevoSecretButton, SytelinSecretButton, twitter_button, telegram_button, discord_button, itch_button };
                    // The social buttons are moved on each entry to credits, and each move is
                    // followed by UpdateHitbox.
                    twitter_button.Position = new Vector2(900, 60);
                    discord_button.Position = new Vector2(1000, 60);
                    telegram_button.Position = new Vector2(1200, 60);
                    itch_button.Position = new Vector2(1100, 60);
                    twitter_button.UpdateHitbox();
                    telegram_button.UpdateHitbox();
                    discord_button.UpdateHitbox();
                    itch_button.UpdateHitbox();
					
					break;

				case MenuState.credits2:
					BGSprite = creditsBG2;
					ButtonList = new List<Button> { masks_back_button};
					break;

				case MenuState.help:
					BGSprite = helpBG;
					ButtonList = new List<Button> { back_button };
					break;

				case MenuState.tutoriels:
					BGSprite = tutoBG;
					ButtonList = new List<Button> { back_button, tuto_slime_button};
					if (Save.Instance.unlocked_tutorial > 1)
					{
						ButtonList.Add(tuto_human_button);
					}
					else
					{
						ButtonList.Add(tuto_humanlockB);
					}

					if (Save.Instance.unlocked_tutorial > 2)
					{
						ButtonList.Add(tuto_buff_button);
					}
					else
					{
						ButtonList.Add(tuto_bufflockB);
					}

					if (Save.Instance.unlocked_tutorial > 3)
					{
						ButtonList.Add(tuto_corrupt_button);
					}
					else
					{
						ButtonList.Add(tuto_corruptlockB);
					}

					if (Save.Instance.unlocked_tutorial > 4)
					{
						ButtonList.Add(tuto_bell_box_button);
					}
					else
					{
						ButtonList.Add(tuto_bell_boxlockB);
					}
					
					break;

				default:
					break;
			}
		}


		/// <summary>
		/// Appends one button per mask on the same grid as the first page but with no lock slot;
		/// the row reset is -30 when the row-ending mask is locked and -110 when it is unlocked.
		/// Callers clear ButtonList first and add navigation after, so mask buttons keep indices 0
		/// to 23.
		/// </summary>
		private static void AddMasksButtons(List<Mask> MaskList) //Rajoute des boutons à ButtonList
		{
			int XDecayage = 50; int YDecayage = -95;

			foreach (Mask m in MaskList)
			{
				m.sprite.direction = 1;
				XDecayage += 50;
				if (Save.Instance.MasksUnlock[m.ID])
				{
					ButtonList.Add(new Button(m.sprite, new Vector2(XDecayage, 150 + YDecayage), 2.8f));
				}
				else
				{
					ButtonList.Add(new Button(Mask.unknown_mask, new Vector2(XDecayage, 150 + YDecayage), 2.8f));
				}

				if (m.DisplayIndex % 8 == 7)
				{
					

					bool nothing = true;
					if (Save.Instance.MasksUnlock[m.ID])
						nothing = false;
					
					if (nothing)
						XDecayage = -30;
					else
						XDecayage = -110;

					YDecayage += 195;
				}

				XDecayage += ButtonList[ButtonList.Count - 1].button_sprite.frameWidth + 50;
			}
		}

		/// <summary>
		/// Returns from a tutorial: restores menu music, rebuilds the tutorial list with current
		/// unlocks and resets the game.
		/// </summary>
		public static void GoBackToTutorialMenu()
		{
			MusicManager.PlaySong(MusicManager.menu);
			State = MenuState.tutoriels;
			GetMenuComponents(State);
			game.InitGame();
		}

		/// <summary>
		/// PreviousState is forced to closed so the next Update sees a change and resets
		/// state_timer, which restarts the main menu's bounce and blink.
		/// </summary>
		public static void MainMenu()
		{
			MusicManager.PlaySong(MusicManager.menu);
			PreviousState = MenuState.closed;
			State = MenuState.main;
			GetMenuComponents(State);
			game.InitGame();
		}

		/// <summary>
		/// Records the result and opens game over directly. The score is submitted first, then each
		/// run type's best is raised only for a positive score that beats it, and HighScore is
		/// checked for any run type. The flank best is kept in SaveVersion offset by 2: a flank
		/// score of 15 beats a stored 16 (best 14) and stores 17.
		/// </summary>
		public static void GameOverMenu(int score, World.RunType run_type)
		{
			GameOverType = run_type;
			highscore = false;
			
			Game1.Service.SubmitScore(score, run_type);

			if (run_type == World.RunType.pacifist && score > 0)
			{
				if (Save.Instance.HighPacificScore < score)
				{
					Save.Instance.HighPacificScore = score;
					highscore = true;
				}
			}
			else if (run_type == World.RunType.neutral && score > 0)
			{
				if (Save.Instance.HighNeutralScore < score)
				{
					Save.Instance.HighNeutralScore = score;
					highscore = true;
				}
			}
			else if (run_type == World.RunType.flank && score > 0)
			{
				if (Save.Instance.SaveVersion - 2f < score)
				{
					Save.Instance.SaveVersion = score + 2;
					highscore = true;
				}
			}

			if (Save.Instance.HighScore < score)
			{
				Save.Instance.HighScore = score;
                highscore = true;
			}


			// Saved once, after every best has been updated.
			Save.SaveGame();

			MenuManager.score = score;

			State = MenuState.gameover;

			BGSprite = gameoverBG;


			// Built here instead of through GetMenuComponents; resetting state_timer and the
			// background opacity starts the fade from zero.
			ButtonList = new List<Button> { ok_button };

			state_timer = 0;
			BGSprite.opacity = 0f;
		}

		/// <summary>
		/// Draws the current screen over the game: the in-play overlay when closed and otherwise
		/// BGSprite, then state-specific content, then every button in ButtonList, then text that
		/// sits on top of the buttons.
		/// </summary>
		public static void Draw(SpriteBatch spritebatch, World world, Player player)
		{
			if (State == MenuState.closed)
			{
				spritebatch.Draw(rectangle, new Vector2(630, 18), new Rectangle(0, 0, 8, 23), Color.White * 0.7f);
				spritebatch.Draw(rectangle, new Vector2(645, 18), new Rectangle(0, 0, 8, 23), Color.White * 0.7f);
                

                if (Notifications.Count > 0)
                {
                    Notifications[0].Draw(spritebatch);
                }

                // The run label shows once current_best_score exceeds 2, choosing pacifist (no
                // kills) first, then neutral (no innocent hits), then flank. Using the measured
                // text size as origin right-aligns it at x 1260, or 1230 when FPS is shown.
                if (player.current_best_score > 2)
                {
					if (world.KillCount == 0)
					{
						spritebatch.DrawString(ElnevoFont, Translator.Translate("Pacifique"), new Vector2(1260 - (Save.Instance.ShowFPS ? 30 : 0), 40), Color.Black * 0.5f, 0, ElnevoFont.MeasureString(Translator.Translate("Pacifique")), 0.4f, SpriteEffects.None, 0);
					}
					else if (world.InnocentHitCount == 0)
					{
						spritebatch.DrawString(ElnevoFont, Translator.Translate("Neutre"), new Vector2(1260 - (Save.Instance.ShowFPS ? 30 : 0), 40), Color.Black * 0.5f, 0, ElnevoFont.MeasureString(Translator.Translate("Neutre")), 0.4f, SpriteEffects.None, 0);
					}
					else if (player.flanking)
					{
						spritebatch.DrawString(ElnevoFont, Translator.Translate("Flank"), new Vector2(1260 - (Save.Instance.ShowFPS ? 30 : 0), 40), Color.Black * 0.5f, 0, ElnevoFont.MeasureString(Translator.Translate("Flank")), 0.4f, SpriteEffects.None, 0);
					}
				}

			}
			else if (BGSprite != null)
			{
				BGSprite.ScreenDraw(spritebatch, new Vector2(0, 0)); 
			}

			if (State == MenuState.pause)
			{
				// The pause label is hidden in tutorial rooms and until the first room's index
				// passes 1.
				if (!(player.ObjectRoom is Tutorial) && world.Rooms[0].index > 1)
				{
					if (world.KillCount == 0)
					{
						Game1.StringCenterDraw(spritebatch, Translator.Translate("Pacifique"), ElnevoFont, 35, Color.White, 0.6f);
					}
					else if (world.InnocentHitCount == 0)
					{
						Game1.StringCenterDraw(spritebatch, Translator.Translate("Neutre"), ElnevoFont, 35, Color.White, 0.6f);
					}
					else if (player.flanking)
					{
						Game1.StringCenterDraw(spritebatch, Translator.Translate("Flank"), ElnevoFont, 35, Color.White, 0.6f);
					}
				}
			}
			else if (State == MenuState.gameover)
			{
				// The background fades in from 500 ms at 1.0 per second and stops at 0.7, reached
				// at 1200 ms.
				float opacity = 0;
				if (state_timer >= 500)
					opacity = (state_timer - 500f) / 1000f;
				

                if (opacity > 0.7f)
					opacity = 0.7f;

				BGSprite.opacity = opacity;
				int p = state_timer - 500;
				if (p < 0)
					p = 0;
				// Damped swing: at p 100, x is about 54; at p 1000, about -8.4; past 1800 it is
				// fixed at 0. The two title halves move by x in opposite directions.
				float x = (float)Math.Cos((p / 100f)) / (0.0001f * p);
                if (p > 1800)
					x = 0;
                gamesprite.ScreenDraw(spritebatch, new Vector2(0 - x, 0));
				oversprite.ScreenDraw(spritebatch, new Vector2(620 + x, 220));


                // The OK button fades in between 2000 and 2500 ms, and the score fades in from
                // 1100 to 1600 ms in the run type's colour.
                ok_button.button_sprite.opacity = (state_timer - 2000f) / 500f;
				Color c = Color.White;
				if (GameOverType == World.RunType.pacifist)
					c = PacificColor;
				else if (GameOverType == World.RunType.neutral)
					c = NeutralColor;
				else if (GameOverType == World.RunType.flank)
					c = FlankColor;

				spritebatch.DrawString(ElnevoFont, Translator.Translate("Score : ") + Convert.ToString(score), new Vector2(200, 400), c * Math.Min(((state_timer - 1100) / 500f), 1), 0, Vector2.Zero, 2, SpriteEffects.None, 0);

				// The highscore line shows during the last 700 ms of each second, so it blinks.
				if (highscore && (state_timer % 1000) > 300)
					spritebatch.DrawString(ElnevoFont, Translator.Translate("highscore"), new Vector2(250,590), Color.White * ((state_timer - 1100) / 500f), 0, Vector2.Zero, 0.8f, SpriteEffects.None, 0);

            }
			else if (State == MenuState.settings)
			{
				settingsBG.ScreenDraw(spritebatch, Vector2.Zero);
			}
			else if (State == MenuState.masks || State == MenuState.masks2 || State == MenuState.masks3)
			{
				int p;
				Point direction;

				if (State == MenuState.masks)
				{
					p = 1;
					direction = new Point(1, 1); //Le fond se déplace avec l'animation

				}
				else if (State == MenuState.masks2)
				{
					p = 2;
					direction = new Point(-1, 1);
				}
				else
				{
					p = 3;
					direction = new Point(1, -1);
				}
				
				// The tiled mask texture scrolls one unit per 25 ms of state_timer, in its own
				// diagonal direction on each page, and the page number is drawn below as p/3.
				Game1.DrawRectangleScreen(spritebatch, new Rectangle(0,0, 1280, 720), Color.White, new Rectangle(direction.X * state_timer / 25, direction.Y * state_timer / 25, 200,200), masks_text);
				Game1.StringCenterDraw(spritebatch, p + "/3", ElnevoFont, 675, new Color(100, 128,93) , 0.8f);
			}
			
			foreach (Button b in ButtonList) 
			{
				b.Draw(spritebatch);
			}

			if (State == MenuState.main)
			{
				// The bouncing arrow marks an unlocked tutorial not yet done; otherwise the tap
				// prompt shows for 1000 ms of every 1400.
				if (Save.Instance.tutorials_done < Save.Instance.unlocked_tutorial)
				{
					tuto_arrow.ScreenCenterDraw(spritebatch, new Vector2(640, 350 + 100 * (float)Math.Abs(Math.Cos(state_timer / 200f))));
				}
				else if (state_timer % 1400 < 1000)
				{
					Game1.StringCenterDraw(spritebatch, Translator.Translate("tap_screen"), ElnevoFont, 250, Color.White, 1);
				}

				spritebatch.DrawString(ElnevoFont, "V5.02" + info_string, new Vector2(5, 2), Color.Black * 0.4f, 0, Vector2.Zero, 0.5f, SpriteEffects.None, 0);

				Game1.StringCenterDraw(spritebatch, Translator.Translate("Meilleur score : ") + Save.Instance.HighScore.ToString(), ElnevoFont, 430, Color.White, 0.6f);
				if (Save.Instance.HighPacificScore > 0)
					Game1.StringCenterDraw(spritebatch, Translator.Translate("Meilleur score pacifique : ") + Save.Instance.HighPacificScore.ToString(), ElnevoFont, 480, PacificColor, 0.6f);

				if (Save.Instance.HighNeutralScore > 0)
					Game1.StringCenterDraw(spritebatch, Translator.Translate("Meilleur score neutre : ") + Save.Instance.HighNeutralScore.ToString(), ElnevoFont, 530, NeutralColor, 0.6f);

				// The flank best is read back as SaveVersion minus 2, matching how GameOverMenu
				// stores it.
				if (Save.Instance.SaveVersion - 2 > 0)
					Game1.StringCenterDraw(spritebatch, Translator.Translate("Meilleur score flank : ") + ((int)(Save.Instance.SaveVersion - 2)).ToString(), ElnevoFont, 580, FlankColor, 0.6f);
			}
            else if (State == MenuState.tutoriels)
            {
				// A new badge goes above each tutorial that is unlocked but not yet done, judged
				// by comparing tutorials_done with unlocked_tutorial.
				if (Save.Instance.tutorials_done == 0)
				{
                    new_sprite.ScreenCenterDraw(spritebatch, tuto_slime_button.Position + new Vector2(120, -100));
				}

				if (Save.Instance.tutorials_done <= 1 && Save.Instance.unlocked_tutorial > 1)
				{
                    new_sprite.ScreenCenterDraw(spritebatch, tuto_human_button.Position + new Vector2(120, -100));
				}

				if (Save.Instance.tutorials_done < 3 && Save.Instance.unlocked_tutorial > 2)
				{
                    new_sprite.ScreenCenterDraw(spritebatch, tuto_buff_button.Position + new Vector2(120, -100));
				}

				if (Save.Instance.tutorials_done < 4 && Save.Instance.unlocked_tutorial >= 4)
				{
					new_sprite.ScreenCenterDraw(spritebatch, tuto_corrupt_button.Position + new Vector2(120, -100));
				}

				if (Save.Instance.tutorials_done < 5 && Save.Instance.unlocked_tutorial == 5)
				{
					new_sprite.ScreenCenterDraw(spritebatch, tuto_bell_box_button.Position + new Vector2(120, -100));
				}

			}
			if (State == MenuState.settings)
            {
				spritebatch.DrawString(ElnevoFont, Translator.Translate("optimisation"), new Vector2(585, 30), Color.Black * 0.5f, 0, default(Vector2), 0.42f, SpriteEffects.None, 0);
				spritebatch.DrawString(ElnevoFont, Translator.Translate("vibrations"),  new Vector2(420, 417), Color.Black, 0, default(Vector2), 0.5f, SpriteEffects.None, 0);
				
            }
			if (State == MenuState.settings2)
			{
				spritebatch.DrawString(ElnevoFont, Translator.Translate("old punch"), new Vector2(200, 460), Color.Black, 0, default(Vector2), 0.54f, SpriteEffects.None, 0);
			}
		}

		/// <summary>
		/// Runs once before Update or Draw: stores the game, takes the social buttons from it,
		/// loads the font, sounds and backgrounds, cuts button sprites from one atlas and ends on
		/// the main menu. The settings background, credits button and help background follow
		/// Translator.Game_Language, and any language not matched gets the English assets.
		/// </summary>
		public static void LoadContent(ContentManager Content, Game1 gamearg)
		{
			game = gamearg;
			twitter_button = gamearg.twitter;
			discord_button = gamearg.discord;
			itch_button = gamearg.itch;
			telegram_button = gamearg.telegram;

			// Times the font load and writes the duration to the console.
			DateTime now = DateTime.Now;

			rectangle = Content.Load<Texture2D>("rectangle");

			ElnevoFont = Content.Load<SpriteFont>("ElnevoXL");

			Console.WriteLine("Menu Elnevo XL font load lasted " + (DateTime.Now.Subtract(now)));

			goutte_sound = Content.Load<SoundEffect>("menu/goutte");
			fail_sound = Content.Load<SoundEffect>("menu/fail");

			pauseBG = new Sprite(Content.Load<Texture2D>("menu/pause_bg"), 1f, 1);
			gameoverBG = new Sprite(Content.Load<Texture2D>("menu/gameover_bg"), 1, 1);

			masks_text = Content.Load<Texture2D>("textures/masks");

            Texture2D buttontext = Content.Load<Texture2D>("buttons_atlas");

            // Each Rectangle cuts one sprite out of the shared atlas texture.
            settings_bg = new Sprite(buttontext, new Rectangle(1, 1, 1280, 720));
            gamesprite = new Sprite(buttontext, new Rectangle(1, 723, 651, 279));
			oversprite = new Sprite(buttontext, new Rectangle(1, 1004, 641, 256));
			tuto_corrupt = new Sprite(buttontext, new Rectangle(644, 1004, 351, 242));
			tuto_slime = new Sprite(buttontext, new Rectangle(654, 723, 351, 242));
			tuto_buff = new Sprite(buttontext, new Rectangle(1, 1262, 351, 242));
			tuto_lock = new Sprite(buttontext, new Rectangle(354, 1262, 351, 242));
			tuto_human = new Sprite(buttontext, new Rectangle(707, 1248, 351, 242));
			tuto_bell_box = new Sprite(buttontext, new Rectangle(1283, 1, 351, 242));
			resume = new Sprite(buttontext, new Rectangle(1283, 245, 322, 304));
			ok = new Sprite(buttontext, new Rectangle(1283, 551, 255, 120));
			tuto = new Sprite(buttontext, new Rectangle(1283, 673, 247, 99));
			tuto_arrow = new Sprite(buttontext, new Rectangle(997, 967, 151, 223));
			settings = new Sprite(buttontext, new Rectangle(1355, 774, 194, 173));
			masks = new Sprite(buttontext, new Rectangle(1355, 949, 194, 173));
			mainmenu = new Sprite(buttontext, new Rectangle(1267, 1319, 165, 183));
			back = new Sprite(buttontext, new Rectangle(1434, 1319, 181, 158));
			creditsFR = new Sprite(buttontext, new Rectangle(1060, 1402, 151, 58));
			creditsEN = new Sprite(buttontext, new Rectangle(1, 1506, 151, 58));
			creditsTU = new Sprite(buttontext, new Rectangle(154, 1506, 151, 58));
			masks_next = new Sprite(buttontext, new Rectangle(1060, 1462, 134, 98));
            masks_back = new Sprite(buttontext, new Rectangle(1214,774,134,98));
            settings_back = new Sprite(buttontext, new Rectangle(1,1566,134,98));
			help = new Sprite(buttontext, new Rectangle(307, 1506, 111, 105));
			slider = new Sprite(buttontext, new Rectangle(420, 1562, 100, 100));
			new_sprite = new Sprite(buttontext, new Rectangle(1550, 1124, 84, 37));
			toggle_off = new Sprite(buttontext, new Rectangle(1551, 551, 78, 71));
            toggle_on = new Sprite(buttontext, new Rectangle(1551, 624, 78, 71));
            exit = new Sprite(buttontext, new Rectangle(1532, 697, 56, 73));
			
			settings_button = new Button(settings, new Vector2(1100, 0), 1f);
			resume_button = new Button(resume, new Vector2(500, 250), 1f);
			mainmenu_button = new Button(mainmenu, new Vector2(0, 0), 1f);
			ok_button = new Button(ok, new Vector2(800, 550), 1f);
			back_button = new Button(back, new Vector2(40, 530), 1f);
			next_button = new Button(masks_next, new Vector2(1100, 600), 1f);
			masks_back_button = new Button(masks_back, new Vector2(40,600), 1f);
			help_button = new Button(help, new Vector2(1190, 620), 1f);
			tuto_button = new TextButton(tuto, new Vector2(516.5f, 621), Translator.Translate("Tutos"), 1f, 0.8f);
			tuto_slime_button = new Button(tuto_slime, new Vector2(60, 100), 1f);
			tuto_human_button = new Button(tuto_human, new Vector2(460, 100), 1f);
            tuto_buff_button = new Button(tuto_buff, new Vector2(860, 100), 1f);
            tuto_corrupt_button = new Button(tuto_corrupt, new Vector2(860, 400), 1f);
			tuto_bell_box_button = new Button(tuto_bell_box, new Vector2(460, 400), 1f);
            tuto_humanlockB = new LockButton(tuto_lock, new Vector2(460, 100), 1f, 10);
            tuto_bufflockB = new LockButton(tuto_lock, new Vector2(860, 100), 1f, 10);
            tuto_corruptlockB = new LockButton(tuto_lock, new Vector2(860, 400), 1f, 10);
            tuto_bell_boxlockB = new LockButton(tuto_lock, new Vector2(460, 400), 1f, 10);
            masks_button = new Button(masks, new Vector2(0, 0), 1f);
            // Invisible hit areas over the credits background, built with a second Vector2 where
            // the other buttons take a scale.
            ElnevoSecretButton = new Button(new Sprite(Content.Load<Texture2D>("menu/invi1"), 1f, 1), new Vector2(500,70), new Vector2(280,80));
			SytelinSecretButton = new Button(new Sprite(Content.Load<Texture2D>("menu/invi1"), 1f, 1), new Vector2(465, 315), new Vector2(150, 50));


			musicvolumeS = new Slider(slider, new Vector2(680, 235), new Vector2(450, 0));
			sevolumeS = new Slider(slider, new Vector2(680, 335), new Vector2(450, 0));
			FPSToggle = new Toggle(new Sprite(toggle_on), new Sprite(toggle_off), new Vector2(680, 505));
			VibrateToggle = new Toggle(new Sprite(toggle_on), new Sprite(toggle_off), new Vector2(680, 405));
			OldPunchToggle = new Toggle(new Sprite(toggle_on), new Sprite(toggle_off), new Vector2(970, 490));

			// The forward button of settings is built from settings_back with direction set to -1.
			settings_next = new Sprite(settings_back);
			settings_next.direction = -1;
			settings2B = new Button(settings_next, new Vector2(1100, 600), 1f);
			settings_back_button = new Button(settings_back, new Vector2(40, 600), 1f);

			if (Translator.Game_Language == "français")
			{
				settingsBG = new Sprite(Content.Load<Texture2D>("menu/settings_text_FR"), 1f, 1);
				credits_button = new Button(creditsFR, new Vector2(570, 15), 1f);
				helpBG = new Sprite(Content.Load<Texture2D>("menu/help_bg"), 1f, 1);
			}
			else if(Translator.Game_Language == "Türkçe")
			{
				settingsBG = new Sprite(Content.Load<Texture2D>("menu/settings_text_TU"), 1f, 1);
				credits_button = new Button(creditsTU, new Vector2(575, 15), 1f);
				helpBG = new Sprite(Content.Load<Texture2D>("menu/help_bg_TU"), 1f, 1);
			}
			else
			{
				settingsBG = new Sprite(Content.Load<Texture2D>("menu/settings_text_EN"), 1f, 1);
				credits_button = new Button(creditsEN, new Vector2(575, 15), 1f);
				helpBG = new Sprite(Content.Load<Texture2D>("menu/help_bg_EN"), 1f, 1);
			}

			// Game over resets this opacity to 0 and Draw raises it each frame, so 0.5 only holds
			// before the first game over.
			gameoverBG.opacity = 0.5f;
			tutoBG = new Sprite(Content.Load<Texture2D>("menu/tutos_bg"), 1f, 1);
			creditsBG1 = new Sprite(Content.Load<Texture2D>("menu/credits_BG1"), 1f, 1);
			creditsBG2 = new Sprite(Content.Load<Texture2D>("menu/credits_BG2"), 1f, 1);


            // PreviousState still holds its default of closed, so the first Update resets
            // state_timer.
            State = MenuState.main;
            GetMenuComponents(MenuState.main);

		}



	}

}
