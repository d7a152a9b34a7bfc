/*
 * Drives the player as a state machine over a form and a state inside that form, with one juice
 * value serving as both health and the cost of moves. Each Update runs the form and state logic,
 * which reads GameInput, applies forces and spends juice through LoseJuice. It then checks the
 * juice bar to call Death, Upgrade or Downgrade, picks the sprite for the resulting state,
 * resolves contact with enemies, pickups and bullets, and runs the base update last.
 * CheckCollisions moves the body one axis at a time, and DrawBody and DrawMask render it.
 * LoadContent fills the shared statics and must run before any Player is built.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
namespace MaskUp.Shared
{
	/// <summary>
	/// A Player instance owns its form, state, juice and inventory flags, while every sprite, sound
	/// and hurtbox size is static. Animation state such as a sprite's current frame or
	/// WingsSprite.reverse is therefore shared by all Player instances.
	/// </summary>
	public class Player : PhysicalObject
	{
		/// <summary>
		/// Counts returns to human idle and is also raised by shoot-form hop loops. Its remainder
		/// picks the idle variant: without a box, values 2, 5, 8… show the bell; with a box, 1, 6,
		/// 11… show the bell and 3, 8, 13… start catching.
		/// </summary>
		public int human_idle_count;
		/// <summary>
		/// Counts returns to buff idle. Any value with remainder 4 modulo 5 plays the gong idle,
		/// and finishing the gong resets the count to 0.
		/// </summary>
		public int buff_idle_count;
		private Random random = new Random();
		/// <summary>
		/// Counts updates spent in the same form and resets to 0 on the first Update after a form
		/// change. It times the buff and shoot passive drain, the attack juice leak and the Jam
		/// texture scroll.
		/// </summary>
		public int form_frames { get; private set; }
		/// <summary>
		/// Compared across Update calls, so a state change made partway through an Update shows up
		/// as 0 on the next call.
		/// </summary>
		public int state_frames { get; private set; }
		/// <summary>
		/// Health and fuel in one value. Reaching 0 outside the tutorial kills the player, JuiceBar
		/// thresholds trigger form changes, and it is capped at JuiceBar.BuffRange.Y on each
		/// Update.
		/// </summary>
		public float juice { get; private set; }
		/// <summary>
		/// Changed only through ChangeCorruption, or set to 0 when the neutral mask is awarded.
		/// Petting lowers it and the gong peace-mask path raises it.
		/// </summary>
		public float corruption { get; private set; }
		/// <summary>
		/// Animation sheets per form, loaded once in LoadContent. Update swaps CurrentSprite
		/// between these references, and the code tells which animation is playing by comparing
		/// references.
		/// </summary>
		private static Sprite slug_idle;
		private static Sprite slug_walk;
		private static Sprite slug_charge;
		private static Sprite slug_hold;
		private static Sprite slug_rise;
		private static Sprite slug_top;
		private static Sprite slug_fall;
		private static Sprite slug_land;
		private static Sprite slug_charge_attack;
		private static Sprite slug_attack;
		private static Sprite slug_punch_down;
		private static Sprite human_walk;
		private static Sprite human_bell;
		private static Sprite human_to_bell;
		private static Sprite human_idle2;
		private static Sprite human_pet;
		private static Sprite human_charge;
		private static Sprite human_hold;
		private static Sprite human_rise;
		private static Sprite human_top;
		private static Sprite human_fall;
		private static Sprite human_air_attack;
		private static Sprite human_punch;
		private static Sprite human_charge_punch;
		private static Sprite human_saber;
		private static Sprite human_charge_saber;
		private static Sprite human_after_saber;
		private static Sprite slime_to_human;
		private static Sprite human_to_slime;
		private static Sprite human_to_buff;
		private static Sprite buff_to_human;
		private static Sprite unhabited;
		private static Sprite human_catch1;
		private static Sprite human_catch2;
		private static Sprite human_release;
		private static Sprite buff_idle;
		private static Sprite buff_walk;
		private static Sprite buff_charge;
		private static Sprite buff_hold;
		private static Sprite buff_roll;
		private static Sprite buff_raise;
		private static Sprite buff_top;
		private static Sprite buff_fall;
		private static Sprite buff_hard_land;
		private static Sprite buff_recover;
		private static Sprite buff_kick;
		private static Sprite buff_punch;
		private static Sprite buff_punch_recover;
		private static Sprite buff_punch_before;
		private static Sprite buff_punch_smear;
		private static Sprite buff_shotgun;
		private static Sprite buff_before_kick;
		private static Sprite buff_before_crouch;
		private static Sprite buff_crouch;
		private static Sprite buff_gong;
		private static Sprite shoot_idle;
		private static Sprite shoot_walk;
		private static Sprite shoot_charge_jump;
		private static Sprite shoot_hold;
		private static Sprite human_to_shoot;
		private static Sprite shoot_shoot;
		private static Sprite shoot_rise;
		private static Sprite shoot_fall;
		private static Sprite shoot_roll1;
		private static Sprite shoot_roll2;
		private static Sprite shoot_air_shoot;
		private static Sprite shoot_walk2;
		/// <summary>
		/// Public so other code can read or replace them. ChangeMask replaces MaskSprite, and
		/// WingsSprite plays forward on each launch and is reversed once it finishes.
		/// </summary>
		public static Sprite MaskSprite;
		public static Sprite WingsSprite;
		private static SoundEffect slime_slide;
		private static SoundEffect slime_land;
		private static SoundEffect slime_small_sound;
		private static SoundEffect woosh;
		private static SoundEffect bell;
		private static SoundEffect clap;
		private static SoundEffect jumplight;
		private static SoundEffect jumpheavy;
		private static SoundEffect fallheavy;
		private static SoundEffect bounce;
		private static SoundEffect game_over;
		private static SoundEffect lose_saber;
		private static SoundEffect shoot_sound;
		private static SoundEffect saber;
		private static SoundEffect shotgun;
		private static SoundEffect gong;
		public static SoundEffect getbit;
		/// <summary>
		/// Spritesheet effect used by DrawBody. It receives jam_texture plus the current frame's
		/// position and the grid size of the sheet.
		/// </summary>
		private static Effect Jam;
		public static Texture2D jam_texture;
		public static Texture2D corrupted_jam_texture;
		/// <summary>
		/// Hurtbox sizes per form as width and height. Upgrade and Downgrade test the target size
		/// at the feet before switching, so a blocked form change is retried on later updates.
		/// </summary>
		public static Vector2 slime_hurtboxSize;
		public static Vector2 human_hurtboxSize;
		public static Vector2 buff_hurtboxSize;
		public static Vector2 shoot_hurtboxSize;
		/// <summary>
		/// Top-left draw position of the mask. DrawMask eases it toward its anchor, and while the
		/// body is unhabited Update pulls it down onto the feet.
		/// </summary>
		public Vector2 MaskPosition;
		public Vector2 MaskSpriteOffset;
		/// <summary>
		/// The anchor for the current frame, picked from CurrentMaskPositionList by the sprite's
		/// frame index.
		/// </summary>
		public Vector2 CurrentMaskPosition;
		public Vector2 LastTrailGenerated;
		/// <summary>
		/// Refers to the MaskRelativePosition list of the sprite chosen in Update. DrawMask reads
		/// it.
		/// </summary>
		List<Vector2> CurrentMaskPositionList;
		/// <summary>
		/// State values are shared by all forms, so the same state behaves differently depending on
		/// CurrentForm. The Previous fields hold the values from the last Update and feed the frame
		/// counters.
		/// </summary>
		public PlayerState CurrentState;
		public PlayerState PreviousState;
		public PlayerForm CurrentForm;
		public PlayerForm PreviousForm;
		/// <summary>
		/// Set at the start of each Update. Damage, Upgrade, Downgrade, Death, CheckForRoomChange
		/// and the future-collision helpers read this field, so they depend on Update having run at
		/// least once.
		/// </summary>
		World world;
		/// <summary>
		/// Size and offset of the attack area. Both are zeroed at the top of each Update, so a
		/// hitbox exists only on updates where the active state sets it again.
		/// </summary>
		public Vector2 HitboxSize;
		public Vector2 HitboxOffset;
		/// <summary>
		/// World-space attack rectangle, rebuilt from HitboxSize and HitboxOffset after movement.
		/// In the next update's contact pass, an enemy whose hurtbox overlaps it neither pushes nor
		/// damages the player.
		/// </summary>
		public Rectangle Hitbox;
		/// <summary>
		/// Facing direction, used as +1 for right and -1 for left. It mirrors the sprite, the mask
		/// offset and any offset hitbox.
		/// </summary>
		public int PlayerDirection;
		public int HowMuchTimeThePlayerWasHurt;
		/// <summary>
		/// Reset to 0 at each saber dash, at the end of a human attack and on form changes.
		/// </summary>
		public int KatanaEnemiesHit;
		/// <summary>
		/// The highest room index reached. CheckForRoomChange raises it, and Death reports it for
		/// regular runs.
		/// </summary>
		public int current_best_score;
		/// <summary>
		/// Counts updates since a juice particle was collected. Passive drain on human and slug
		/// stays off until it exceeds 240.
		/// </summary>
		public int frames_since_last_juice_bit_get;
		/// <summary>
		/// Holds -1 while no glide has been used this jump and counts down from 26 while the
		/// origami glide holds the player up. It returns to -1 whenever the state is not jump,
		/// which allows one glide per jump.
		/// </summary>
		public int origami_frames;
		/// <summary>
		/// A countdown reduced by one on each Update. While it is above 0, a full juice bar turns
		/// the human into the shoot form instead of the buff form.
		/// </summary>
		public int shoot_upgrade;
		/// <summary>
		/// Counts updates the jump input has been held during charge_jump. It feeds the logarithmic
		/// jump force and the choice between the charge and hold sprites, and is reset to 0 on
		/// launch.
		/// </summary>
		private int jumpcharge;
		/// <summary>
		/// Counted up by Invulnerability, which ends protection once it passes 80. Setting it to 40
		/// when a transformation ends therefore leaves about 40 more protected updates.
		/// </summary>
		private int invulnerability_frames;
		/// <summary>
		/// Counts grounded updates during a slug attack. Once it passes 15 the attack ends.
		/// </summary>
		private int punch_ground_counter;
		/// <summary>
		/// Delay after a charge is released: the human launches on the third update and the buff on
		/// the fourth.
		/// </summary>
		private int wait_before_jump;
		/// <summary>
		/// Counts updates since a buff punch or shotgun blast started. The punch lunges on update
		/// 5, and its sprite and its end depend on this count.
		/// </summary>
		private int punch_frames;
		/// <summary>
		/// Counts finished pets. The first pet (with no kills, outside the tutorial) and the third
		/// each unlock a mask.
		/// </summary>
		private int dog_pet_count;
		/// <summary>
		/// While true, DrawBody blinks the body and enemy contact deals no damage. Update calls
		/// Invulnerability once per update so the counter advances.
		/// </summary>
		public bool invulnerability;
		public bool allow_air_control;
		public bool death;
		/// <summary>
		/// Set by transformation states and by Upgrade and Downgrade, and cleared at the top of
		/// each Update. While set it blocks the passive drain, keeps invulnerability from expiring
		/// and stops the blink.
		/// </summary>
		public bool transition;
		/// <summary>
		/// Starts true. CheckForRoomChange and Death use it to award the flank mask and to choose
		/// the flank run type.
		/// </summary>
		public bool flanking;
		public bool peace_mask_obtained;
		public bool arrow_mask_obtained;
		public bool neutral_mask_obtained;
		public bool flanking_mask_obtained;
		public bool last_set_normal_jam;
		public bool has_saber;
		public bool has_shotgun;
		public bool wings_used;
		public bool has_wings;
		public bool has_catfood;
		public bool has_box;
		public bool has_origami;
		public bool upgraded_once;
		/// <summary>
		/// The object carried in the box. It is removed from its room when caught and put back into
		/// a room on release or death; null means the box is empty.
		/// </summary>
		public PhysicalObject BoxedObject;
		/// <summary>
		/// Upgrade and Downgrade move between slug, human, buff and shoot. Unhabited covers the
		/// opening mask drop, and dead is where Death leaves the player.
		/// </summary>
		public enum PlayerForm
		{
			unhabited,
			dead,
			slug,
			human,
			buff,
			shoot
		}
		/// <summary>
		/// catch_box covers both picking up and releasing; which one runs depends on whether
		/// BoxedObject is null when the state starts.
		/// </summary>
		public enum PlayerState
		{
			unhabited,
			idle,
			run,
			charge_jump,
			jump,
			land,
			attack,
			slime_to_human,
			human_to_slime,
			air_attack,
			human_to_buff,
			buff_to_human,
			roll,
			recover,
			crouch,
			pet,
			human_to_shoot,
			catch_box,
		}
		/// <summary>
		/// Starts as an empty body with its feet at (200, -1) and the mask parked 10000 px up. The
		/// unhabited branch of Update leaves the mask there until MaskFall brings it within 800 px.
		/// Item flags are cleared and mirrored into the HUD icons, and the player registers itself
		/// with GameInput.
		/// </summary>
		public Player(Room SpawnRoom) : base(SpawnRoom, slime_hurtboxSize, SpawnRoom.Entrance - new Vector2(0, 1), false)
		{
			ObjectRoom = SpawnRoom;
			FeetPosition = new Vector2(200, -1);
			CurrentState = PlayerState.unhabited;
			CurrentForm = PlayerForm.unhabited;
			human_idle_count = 0;
			buff_idle_count = 0;
			juice = 20;
			corruption = 0;
			MaskPosition = FeetPosition;
			WallBounceFactor = 0;
			GroundBounceFactor = 0;
			GroundFactor = 0.95f;
			Gravity = 1.1f;
			CurrentSprite = unhabited;
			MaskSprite = Mask.GetMask(0).sprite;
			MaskSpriteOffset = Mask.GetMask(0).MaskOffset;
			MaskPosition = new Vector2(FeetPosition.Y, -10000);
			HurtboxSize = slime_hurtboxSize;
			Velocity = new Vector2(0, 0);
			PlayerDirection = 1;
			HowMuchTimeThePlayerWasHurt = 0;
			dog_pet_count = 0;
			KatanaEnemiesHit = 0;
			flanking = true;
			peace_mask_obtained = false;
			arrow_mask_obtained = false;
			neutral_mask_obtained = false;
			flanking_mask_obtained = false;
			has_saber = false;
			has_shotgun = false;
			has_wings = false;
			has_catfood = false;
			has_box = false;
			HUD.display_calice = false;
			has_origami = false;
			HUD.SabreIcon.enabled = has_saber;
			HUD.ShotgunIcon.enabled = has_shotgun;
			HUD.CatfoodIcon.enabled = has_catfood;
			HUD.BoxIcon.enabled = has_box;
			HUD.BoxIcon.Sprite = HUD.box_empty_icon;
			HUD.OrigamiIcon.enabled = has_origami;
			current_best_score = 0;

			GameInput.QuitDoubleTapWaiting();
			GameInput.UpdatePlayer(this);
			MusicManager.special_music_volume = 1f;
		}
		/// <summary>
		/// One player step, and the order matters. The counters compare against last update's form
		/// and state, the form switch may change state or form, juice thresholds apply, and the
		/// sprite is chosen from the final state. Contact and base physics run last, and Hitbox is
		/// then rebuilt for the next update's contact checks.
		/// </summary>
		public override void Update(GameTime gameTime, World world, Player player)
		{
			this.world = world;
			if (PreviousForm == CurrentForm)
			{
				form_frames++;
			}
			else
			{
				form_frames = 0;
			}
			PreviousForm = CurrentForm;
			if (PreviousState == CurrentState)
			{
				state_frames++;
			}
			else
			{
				state_frames = 0;
			}
			frames_since_last_juice_bit_get++;
			PreviousState = CurrentState;
			// A fall of more than 20000 px below the entrance puts the player back at the entrance
			// with no velocity.
			if (FeetPosition.Y > (ObjectRoom.Entrance.Y + 20000))
			{
				FeetPosition = ObjectRoom.Entrance + new Vector2(0, -1);
				Velocity = new Vector2(0, 0);
			}
			// Per-update defaults. States below override them only on the updates that need it,
			// such as the buff roll's 0.8 bounce.
			HitboxSize = new Vector2(0, 0);
			HitboxOffset = new Vector2(0, 0);
			WallBounceFactor = 0;
			GroundBounceFactor = 0;
			GroundFactor = 0.95f;
			transition = false;
			// Wings double the charge rate: this increment plus the state's own adds 2 per held
			// update, so 30 held updates count as 60.
			if (has_wings)
			{
				if (CurrentState == PlayerState.charge_jump)
				{
					jumpcharge++;
				}
				// Once the wing animation has played forward it is switched to reverse. Each
				// launch sets reverse back to false.
				if (!WingsSprite.reverse && WingsSprite.isOver)
				{
					WingsSprite.reverse = true;
				}
			}
			if (has_origami)
			{
				if (CurrentState != PlayerState.jump)
				{
					origami_frames = -1;
				}
				if (CurrentState == PlayerState.jump)
				{
					// Detects the apex, where vertical speed is zero or upward and gravity would
					// turn it into falling. For example, Velocity.Y of -0.5 with Gravity 1.1 gives
					// 0.6. The -1 check allows only one glide per jump.
					if (Velocity.Y <= 0 && Velocity.Y + Gravity > 0 && origami_frames == -1)
					{
						origami_frames = 26;
						SoundEffectPlayer.Play(origami_sound, 1f, (float)r.NextDouble() * 0.4f);
						origami.ResetAnimation();
					}
					// For 26 updates the vertical speed is held at no more than -5 before physics
					// runs, keeping the player aloft while the origami animation plays.
					if (origami_frames > 0)
					{
						origami.UpdateFrame(gameTime);
						if (Velocity.Y > -5)
						{
							Velocity.Y = -5;
						}
						origami_frames--;
					}
				}
			}

			switch (CurrentForm)
			{
				// The mask drops onto the empty body. Once it is within 50 px of the feet, the
				// body becomes a slug in idle.
				case PlayerForm.unhabited:
					MaskPosition.X = FeetPosition.X - MaskSpriteOffset.X;
					// Movement starts only once the mask is within 800 px above the feet (see
					// MaskFall). Each step is 1 - 0.05 * (gap - 500): a 500 px gap moves 1 px, 300
					// px moves 11 px and 100 px moves 21 px, so the drop speeds up as it closes.
					if (MaskPosition.Y + MaskSpriteOffset.Y >= (FeetPosition.Y - 800f))
					{
						MaskPosition.Y += 1f - 0.05f * (-MaskPosition.Y + FeetPosition.Y - 500f) ;
					}
					if (MaskPosition.Y + MaskSpriteOffset.Y > (FeetPosition.Y - 50))
					{
						CurrentForm = PlayerForm.slug;
						HurtboxSize = slime_hurtboxSize;
						CurrentState = PlayerState.idle;
					}
					break;
				// A dead body is pinned far off-screen with no hitbox.
				case PlayerForm.dead:
					FeetPosition = new Vector2(FeetPosition.X, -1000000);
					HitboxSize = new Vector2(0, 0);
					HitboxOffset = new Vector2(0, 0);
					break;
				case PlayerForm.slug:
					switch (CurrentState)
					{
						// Slug movement is a chain of slides. Each time the slide animation ends
						// with a direction held, it restarts and pushes again, with force 12 on
						// the ground or 4 in the air, for 0.5 juice.
						case PlayerState.run:
							if (GameInput.holdboth)
							{
								CurrentState = PlayerState.charge_jump;
							}
							else if (GameInput.double_tap)
							{
								SlimePunch();
							}
							else if (CurrentSprite.isOver)
							{
								if (GameInput.movement_direction == 0)
								{
									CurrentState = PlayerState.idle;
									GroundFactor = 0.5f;
								}
								else
								{
									CurrentSprite.ResetAnimation();
									if (IsOnGround(world))
									{
										ApplyForce(new Vector2(GameInput.movement_direction * 12, 0));
									}
									else
									{
										ApplyForce(new Vector2(GameInput.movement_direction * 4, 0));
									}
									SoundEffectPlayer.Play(slime_slide, 0.65f, PhysicalObject.r.Next(0, 4) * 0.1f);
									LoseJuice(0.5f, -Velocity, false, 0.5f, 0.5f, false);
									PlayerDirection = GameInput.direction;
								}
							}
							break;
						// Input precedence: holding both buttons starts a charge, otherwise a
						// double tap punches, otherwise a direction starts a slide.
						case PlayerState.idle:
							GroundFactor = 0.9f;
							if (GameInput.holdboth)
							{
								CurrentState = PlayerState.charge_jump;
							}
							else if (GameInput.double_tap)
							{
								SlimePunch();
							}
							else if (GameInput.movement_direction != 0)
							{
								CurrentSprite.ResetAnimation();
								if (IsOnGround(world))
								{
									ApplyForce(new Vector2(GameInput.movement_direction * 12, 0));
								}
								else
								{
									ApplyForce(new Vector2(GameInput.movement_direction * 4, 0));
								}
								SoundEffectPlayer.Play(slime_slide, 0.65f, PhysicalObject.r.Next(0, 4) * 0.1f);
								PlayerDirection = GameInput.direction;
								CurrentState = PlayerState.run;
							}
							else if (CurrentSprite.frame_event == 1)
							{
								// Frame event 1 of the idle animation emits juice drops without
								// spending juice, because LoseJuice with 0 only emits particles.
								LoseJuice(0, new Vector2(0, -5), false, 0.5f, 0.5f, false);
							}
							else if (state_frames == 2000)
							{
								// 2000 consecutive idle updates unlock and equip mask 7.
								Mask.UnlockMask(7);
								ChangeMask(7);
							}
							break;
						case PlayerState.charge_jump:
							GroundFactor = 0.7f;
							if (GameInput.holdboth)
							{
								jumpcharge++;
							}
							else
							{
								// Vertical speed is cleared first, so the force alone sets the
								// jump. The force is 4.9 * ln(4 * charge + 1): charge 0 gives no
								// lift and 30 gives about 23.5. The juice cost is 0.03 per unit,
								// 0.9 for 30.
								Velocity.Y = 0;
								ApplyForce(new Vector2(0, 4.9f * (float)Math.Log(4 * jumpcharge + 1) * (-1)));
								LoseJuice(jumpcharge * 0.03f, new Vector2(0, 1), false, 0.5f, 0.5f, false);
								jumpcharge = 0;
								CurrentState = PlayerState.jump;
								SoundEffectPlayer.Play(slime_small_sound, 1f, 0f);
								if (has_wings)
								{
									SoundEffectPlayer.Play(jumplight, 1f, 0.5f);
									WingsSprite.reverse = false;
								}
							}
							break;
						case PlayerState.jump:
							// Landing goes to land. A landing with no control input gets a lower
							// GroundFactor. In the air, steering against the drift works until
							// |vx| reaches about 7.07 (vx² < 50); otherwise pushing stops at |vx|
							// about 4.69 (vx² < 22).
							if (IsOnGround(world))
							{
								PlayerDirection = GameInput.direction;
								CurrentState = PlayerState.land;
								if (GameInput.instant_control_direction == 0)
								{
									GroundFactor = 0.4f;
								}
								SoundEffectPlayer.Play(slime_land, 0.85f, 0);
							}
							else if(GameInput.double_tap)
							{
								SlimePunch();
							}
							else if (Velocity.X * GameInput.instant_control_direction < 0 && Velocity.X * Velocity.X < 50)
							{
								ApplyForce(new Vector2(GameInput.instant_control_direction * 1.8f, 0));
							}
							else if (Velocity.X * Velocity.X < 22)
							{
								ApplyForce(new Vector2(GameInput.instant_control_direction * 1.8f, 0));
							}
							break;
						// A pending double tap skips the rest of the landing animation.
						case PlayerState.land:
							if (CurrentSprite.isOver || GameInput.double_tap_waiting)
							{
								CurrentState = PlayerState.idle;
							}
							break;
						// The slug's whole body is its attack area. While moving against its
						// facing, the slug uses a lower GroundFactor.
						case PlayerState.attack:
							HitboxSize = HurtboxSize;
							if (PlayerDirection * Velocity.X < 0)
							{
								GroundFactor = 0.87f;
							}
							// On the ground the punch ends after more than 15 grounded updates or
							// once |vx| drops below 1. The counter is raised before the check on
							// the same update.
							if (IsOnGround(world))
							{
								punch_ground_counter++;
							}
							if (IsOnGround(world))
							{
								if(punch_ground_counter > 15 || Velocity.X * Velocity.X < 1)
								{
									CurrentState = PlayerState.idle;
									punch_ground_counter = 0;
									SoundEffectPlayer.Play(slime_land, 0.7f, 1);
								}
							}
							else if (CurrentSprite == slug_attack)
							{
								// In the air with the dash sprite, a rising slug that has almost
								// stopped sideways is thrown forward again at 14. One stopped by a
								// wall is pushed down by 10.
								if(Velocity.Y < 0 && Velocity.X * Velocity.X < 1)
								{
									Velocity.X = 14 * PlayerDirection;
								}
								else if (wallcollision && Velocity.X == 0)
								{
									ApplyForce(new Vector2(0, 10));
								}
							}
							break;
						// When the shrink animation ends, the slug gets about 40 more updates of
						// invulnerability.
						case PlayerState.human_to_slime:
							transition = true;
							if (CurrentSprite.isOver)
							{
								CurrentState = PlayerState.idle;
								invulnerability_frames = 40;
							}
							break;
					}
					break;
				case PlayerForm.human:
					// An airborne double tap becomes an air kick. Otherwise GameInput may charge a
					// held double tap only while standing with no left or right input, outside
					// transitions and attacks.
					if(!IsOnGround(world) && GameInput.double_tap && CurrentState != PlayerState.air_attack)
					{
						AirKick();
					}
					else if(!transition && !GameInput.left && !GameInput.right && !transition && CurrentState != PlayerState.attack && CurrentState != PlayerState.air_attack)
					{
						GameInput.special_double_tap_waiting_allowed = true;
					}
					else
					{
						GameInput.special_double_tap_waiting_allowed = false;
					}
					// The double-tap hold counter stops at 180; reaching 180 triggers the attack
					// in idle.
					if(GameInput.double_tap_waiting_frames > 180)
					{
						GameInput.double_tap_waiting_frames = 180;
					}
					switch (CurrentState)
					{
						// Pending double taps are cleared on every update of a transformation, so
						// none can be queued through it.
						case PlayerState.slime_to_human:
							transition = true;
							GameInput.QuitDoubleTapWaiting();
							if (CurrentSprite.isOver)
							{
								CurrentState = PlayerState.idle;
								human_idle_count = 0;
								invulnerability_frames = 40;
							}
							break;
						// During buff_to_human the player stays invulnerable and can steer weakly
						// in the air, with force 1 up to |vx| about 4.69. The clap plays on frame
						// event 2.
						case PlayerState.buff_to_human:
							transition = true;
							invulnerability_frames = 40;
							GameInput.QuitDoubleTapWaiting();
							if (!IsOnGround(world))
							{
								if (GameInput.right || GameInput.left)
								{
									if (Velocity.X * GameInput.instant_direction < 0)
									{
										ApplyForce(new Vector2(GameInput.instant_direction * 1f, 0));
									}
									else if (Velocity.X * Velocity.X < 22)
									{
										ApplyForce(new Vector2(GameInput.movement_direction * 1f, 0));
									}
								}
								else
								{
									if (Velocity.X * Velocity.X < 22)
									{
										ApplyForce(new Vector2(GameInput.movement_direction * 1f, 0));
									}
								}
							}
							if (CurrentSprite.frame_event == 2)
							{
								SoundEffectPlayer.Play(clap, 1, 0);
							}
							if (CurrentSprite.isOver)
							{
								CurrentState = PlayerState.idle;
								human_idle_count = 0;
							}
							break;
						case PlayerState.run:
							// Running costs 0.3 juice once every 60 updates, on state_frames 30,
							// 90, 150 and so on.
							if (state_frames % 60 == 30)
							{
								LoseJuice(0.3f, new Vector2(-PlayerDirection * 3, -5), false, 0.5f, 0.5f, false);
							}
							if (GameInput.movement_direction == 0)
							{
								CurrentState = PlayerState.idle;
								human_idle_count++;
							}
							else
							{
								// Accelerates by 2 per update until speed reaches 6 in the held
								// direction.
								if (GameInput.movement_direction == 1 && Velocity.X < GameInput.movement_direction * 6)
								{
									ApplyForce(new Vector2(GameInput.movement_direction * 2, 0));

									PlayerDirection = GameInput.direction;
								}
								if (GameInput.movement_direction == -1 && Velocity.X > GameInput.movement_direction * 6)
								{
									ApplyForce(new Vector2(GameInput.movement_direction * 2, 0));
									PlayerDirection = GameInput.direction;
								}
							}
							break;
						case PlayerState.idle:
							GroundFactor = 0.87f;
							if (CurrentSprite.frame_event == 3)
							{
								LoseJuice(0, new Vector2(0, -5), false, 0.5f, 0.5f, false);
							}
							// With a box, cycle values 3, 8, 13… switch idle into catching.
							if(human_idle_count % 5 == 3 && has_box && PreviousState != PlayerState.catch_box)
							{
								CurrentState = PlayerState.catch_box;
							}
							// While a double tap is held the player turns toward it, and on the
							// ground the left and right waiting flags are cleared.
							if (GameInput.double_tap_waiting_frames > 0)
							{
								PlayerDirection = GameInput.instant_direction;
								if (IsOnGround(world))
								{
									GameInput.right_double_tap_waiting = false;
									GameInput.left_double_tap_waiting = false;
								}
							}
							// Fires the dash when a special double tap reads between 1 and 179 or
							// the hold counter has reached 180. The largest of the three counters
							// sets the dash strength.
							if ((GameInput.special_double_tap_left > 0 && GameInput.special_double_tap_left < 180) || (GameInput.special_double_tap_right > 0 && GameInput.special_double_tap_right < 180) || GameInput.double_tap_waiting_frames == 180)
							{
								int katana_double_tap_value = Math.Max(Math.Max(GameInput.special_double_tap_left, GameInput.special_double_tap_right), GameInput.double_tap_waiting_frames);
								GameInput.double_tap_waiting_frames = 0;
								GameInput.ignore_left_fordoubletap = true;
								GameInput.ignore_right_fordoubletap = true;
								CurrentState = PlayerState.attack;
								PlayerDirection = GameInput.instant_direction;
								Velocity.Y = 0;
								Velocity.X = 0;
								if (has_saber)
								{
									KatanaEnemiesHit = 0;
									// The strength uses a truncated log. For 180, ln(180 * 180 / 2
									// + 5) ≈ 9.69 truncates to 9, giving 55 * 9 = 495 and a force
									// of 148.5. For 20, ln(205) ≈ 5.32 gives 5, so 275. Velocity
									// was zeroed just before, so the dash starts from rest.
									katana_double_tap_value = 55 * (int)Math.Log(katana_double_tap_value * katana_double_tap_value * 0.5 + 5);
									ApplyForce(new Vector2(0.3f * PlayerDirection * katana_double_tap_value, -1));
									// Anchors the afterimage trail that the attack state extends
									// as the dash travels.
									LastTrailGenerated = FeetPosition; 
									ObjectRoom.Particles.Add(new Debris(FeetPosition, ObjectRoom, CurrentSprite, 20));
									// After the force is applied the value becomes 1, so a saber
									// dash costs a flat 0.025 juice below.
									katana_double_tap_value = 1;
									SoundEffectPlayer.Play(saber, 1, 0);
									HitboxSize = new Vector2(135, 150);
									HitboxOffset = new Vector2(-25, -200);

								}
								else
								{
									// An unarmed full hold gives 15 * 9 = 135, a force of 40.5 and
									// a juice cost of 135 * 0.025 ≈ 3.4.
									katana_double_tap_value = 15 * (int)Math.Log(katana_double_tap_value * katana_double_tap_value * 0.5 + 5);
									ApplyForce(new Vector2(0.3f * PlayerDirection * katana_double_tap_value, -1));
									SoundEffectPlayer.Play(woosh, 1, 0);
									HitboxSize = new Vector2(70, 40);
									HitboxOffset = new Vector2(0, -100);
								}
								LoseJuice(katana_double_tap_value * 0.025f, new Vector2(GameInput.instant_direction * 10, 0), false, 0.5f, 0.5f, false);
							}
							else if (GameInput.holdboth)
							{
								CurrentState = PlayerState.charge_jump;
							}
							else if (GameInput.movement_direction != 0)
							{
								CurrentState = PlayerState.run;
							}
							else if (PreviousSprite == human_bell && PreviousSprite.frame_event == 3)
							{
								SoundEffectPlayer.Play(bell, 0.7f, 0);
							}
							else if (state_frames == 2000 && PreviousSprite != human_bell)
							{
								Mask.UnlockMask(7);
								ChangeMask(7);
							}
							break;
						// A release makes the human wait before launching, on the third update
						// after letting go. The direction comes from held input, or from the
						// current facing when none is held.
						case PlayerState.charge_jump:
							GameInput.QuitDoubleTapWaiting();
							Velocity.X *= 0.9f;
							if (GameInput.holdboth)
							{
								jumpcharge++;
							}
							else
							{
								wait_before_jump++;
								if (wait_before_jump > 2)
								{
									SoundEffectPlayer.Play(jumplight, 0.8f, Math.Min(jumpcharge / 100f, 1));
									SoundEffectPlayer.Play(woosh, 0.8f, 0);
									if (has_wings)
									{
										SoundEffectPlayer.Play(jumplight, 1f, 0.5f);
										WingsSprite.reverse = false;
									}
									wait_before_jump = 0;
									int direction;
									if (!GameInput.right && !GameInput.left)
									{
										direction = PlayerDirection;
									}
									else
									{
										direction = GameInput.direction;
									}
									Velocity.Y = 0;
									// The force is 5.5 * ln(3 * charge + 1): 30 units give about
									// 24.8 upward, plus a fixed 8 sideways. The cost is 0.06 per
									// unit, 1.8 for 30.
									ApplyForce(new Vector2(0, 5.5f * (float)Math.Log(3 * jumpcharge + 1) * (-1)));
									ApplyForce(new Vector2(direction * 8, 0));
									PlayerDirection = direction;
									LoseJuice(jumpcharge * 0.06f, new Vector2(0, 1), false, 0.5f, 0.5f, false);
									jumpcharge = 0;
									CurrentState = PlayerState.jump;
								}
							}
							break;
						case PlayerState.jump:
							// Juice drips on frame event 1 while the player is rising faster than
							// 5.
							if (CurrentSprite.frame_event == 1 && Velocity.Y < -5)
							{
								LoseJuice(0.03f, -Velocity, false, 0.5f, 0.5f, false);
							}
							// Landing returns to idle. In the air there is a free push of 2 while
							// |vx| is below about 5.66. Above that, the push applies only against
							// the drift and only while |vx| is below 8.
							if (IsOnGround(world))
							{
								PlayerDirection = GameInput.direction;
								CurrentState = PlayerState.idle;
								human_idle_count++;
							}
							else if (Velocity.X * Velocity.X < 32)
							{
								ApplyForce(new Vector2(GameInput.movement_direction * 2, 0));
							}
							else if (Math.Sign(GameInput.instant_control_direction * Velocity.X) < 0 && Velocity.X * Velocity.X < 64)
							{
								ApplyForce(new Vector2(GameInput.instant_control_direction * 2, 0));
							}
							break;
						case PlayerState.air_attack:
							// The kick dives on frame event 2 with force (10 * direction, 13). The
							// hitbox exists only while the player is falling or level.
							if (CurrentSprite.frame_event == 2)
							{
								ApplyForce(new Vector2(GameInput.direction * 10, 13));
								PlayerDirection = GameInput.direction;
								SoundEffectPlayer.Play(woosh, 1, 0);
							}
							if (Velocity.Y >= 0.0f)
							{
								HitboxSize = human_hurtboxSize;
							}
							// The state ends only after the air-kick animation is over. Still
							// rising in the air returns to jump; on the ground with Velocity.Y
							// below 1 it returns to idle.
							if (PreviousSprite == human_air_attack)
							{
								if (PreviousSprite.isOver && Velocity.Y < 0 && !IsOnGround(world))
								{
									CurrentState = PlayerState.jump;
								}
								if (PreviousSprite.isOver && Velocity.Y < 1 && IsOnGround(world))
								{
									CurrentState = PlayerState.idle;
									human_idle_count++;
								}
							}
							// A kick stalled sideways gets a push of 3 in the facing direction.
							if (Velocity.X == 0)
							{
								ApplyForce(new Vector2(PlayerDirection * 3, 0));
							}
							break;
						case PlayerState.attack:
							if (PlayerDirection * Velocity.X < 0)
							{
								GroundFactor = 0.87f;
							}
							// With a saber, both the charge and slash sprites use the 135x150
							// hitbox shifted back and up, matching the dash start.
							if (has_saber)
							{
								if ((CurrentSprite == human_charge_saber) || (CurrentSprite == human_saber))
								{
									HitboxSize = new Vector2(135, 150);
									HitboxOffset = new Vector2(-25, -200);
								}
								// The slash damps speed by 0.82 per update. While |vx| exceeds 5,
								// it leaves afterimages every 75 px from LastTrailGenerated up to
								// the feet.
								if (CurrentSprite == human_saber)
								{
									Velocity.X *= 0.82f;
									if (Velocity.X * Math.Sign(Velocity.X) > 5f)
									{
										// For example, facing right with the trail at 0 and feet
										// at 200, debris lands at 0, 75 and 150.
										// LastTrailGenerated becomes 150, because 150 + 75 reaches
										// 200.
										for (float i = LastTrailGenerated.X; (PlayerDirection * i < PlayerDirection * (FeetPosition.X)); i += PlayerDirection * 75)
										{
											ObjectRoom.Particles.Add(new Debris(new Vector2(i, FeetPosition.Y), ObjectRoom, CurrentSprite, 20));
											if (i + 75 >= FeetPosition.X)
											{
												LastTrailGenerated = new Vector2(i, FeetPosition.Y);
											}
										}
									}
								}
							}
							else
							{
								HitboxSize = new Vector2(70, 40);
								HitboxOffset = new Vector2(0, -100);
							}
							// Fast movement leaks 0.1 juice every 8 form updates (1, 9, 17 and so
							// on). Otherwise the punch or after-slash ends once its animation is
							// over and forward speed is below 10.
							if (Velocity.X * Velocity.X > 8 && form_frames % 8 == 1)
							{
								LoseJuice(0.1f, -Velocity, false, 0.5f, 0.5f, false);
							}
							else if (CurrentSprite == human_punch || CurrentSprite == human_after_saber)
							{
								if (CurrentSprite.isOver && Velocity.X * PlayerDirection < 10)
								{
									CurrentState = PlayerState.idle;
									human_idle_count++;
									KatanaEnemiesHit = 0;
								}
							}
							break;
						// Each finished pet lowers corruption by 0.0231. The first pet with no
						// kills outside the tutorial unlocks mask 14 and removes 1 more
						// corruption; the third pet unlocks mask 4.
						case PlayerState.pet:
							GameInput.QuitDoubleTapWaiting();
							if (CurrentSprite == human_pet && CurrentSprite.isOver)
							{
								CurrentState = PlayerState.idle;
								human_idle_count++;
								dog_pet_count++;
								ChangeCorruption(-0.0231f);
								if(dog_pet_count == 1 && world.KillCount == 0 && !(ObjectRoom is Tutorial))
								{
									Mask.UnlockMask(14);
									ChangeCorruption(-1f);
									ChangeMask(14);
								}
								else if (dog_pet_count == 3)
								{
									Mask.UnlockMask(4);
									ChangeMask(4);
								}
							}
							break;
						case PlayerState.catch_box:
							GroundFactor = 0.9f;
							if (CurrentSprite == human_catch1)
							{
								if (CurrentSprite.isOver)
								{
									// Searches every room for a boxable object overlapping the
									// hurtbox moved 90 px forward, keeping the one nearest in X.
									// Objects 666 px or more away in X are never picked.
									Rectangle TempHurtbox = Hurtbox;
									TempHurtbox.Offset(new Vector2(PlayerDirection * 90, 0));
									PhysicalObject ObjectToBox = null;
									float MinDistance = 666;
									foreach (Room r in world.Rooms)
									{
										foreach (PhysicalObject obj in r.Stuff)
										{
											if(obj.is_boxable && obj.Hurtbox.Intersects(TempHurtbox) && Math.Abs(obj.FeetPosition.X - FeetPosition.X) < MinDistance)
											{
												ObjectToBox = obj;
												MinDistance = Math.Abs(obj.FeetPosition.X - FeetPosition.X);
											}
										}
									}
									if(ObjectToBox != null)
									{
										// A BigDog is removed, and a SecretMask with ID 60 goes
										// into the box instead. Any other object is removed from
										// its room and stored as it is.
										if (ObjectToBox is BigDog Rib)
										{
											Rib.ObjectRoom.RemovedStuff.Add(Rib);
											BoxedObject = new SecretMask(60, Vector2.Zero, ObjectRoom);
										}
										else
										{
											BoxedObject = ObjectToBox;
											ObjectToBox.ObjectRoom.RemovedStuff.Add(ObjectToBox);
										}
										// Dispensers carried out in the box are flagged as outside
										// the shop.
										if (BoxedObject is Dispenser Disp)
										{
											Disp.outside_of_shop = true;
										}
										else if (BoxedObject is CorruptedDispenser cDisp)
										{
											cDisp.outside_of_shop = true;
										}
										HUD.BoxIcon.Sprite = HUD.box_full_icon;
										CurrentSprite = human_catch2;
										CurrentSprite.ResetAnimation();
									}
									else
									{
										CurrentState = PlayerState.idle;
									}
								}
							}
							else if (CurrentSprite == human_release && CurrentSprite.frame_event == 2)
							{
								// Release happens on frame event 2. The object is placed max(75,
								// half its width + 15 + 30) px ahead and 40 px up, so a 100 px
								// wide object goes 95 px out. It leaves the box only if that spot
								// is free; otherwise a red cross marks the spot and the object
								// stays boxed.
								Vector2 newPosition = FeetPosition + new Vector2(PlayerDirection * Math.Max(75, BoxedObject.Hurtbox.Width / 2 + 15 + human_hurtboxSize.X / 2), -40);
								BoxedObject.FeetPosition = newPosition;
								BoxedObject.UpdateHurtbox();
								if (!world.CheckCollision(BoxedObject.Hurtbox, Vector2.Zero, true))
								{
										Velocity = Vector2.Zero;
										Console.WriteLine("unboxed object " + BoxedObject.ID.ToString());
										ObjectRoom.NewStuff.Add(BoxedObject);
										BoxedObject.ObjectRoom = ObjectRoom;
										BoxedObject.Velocity = new Vector2(5f * PlayerDirection, -6);
										HUD.BoxIcon.Sprite = HUD.box_empty_icon;
										BoxedObject.is_movable = true;
									// Near-weightless objects get gravity 1, so they fall after
									// being thrown at (5 * direction, -6).
									if (BoxedObject.Gravity < 0.2f)
									{
										BoxedObject.Gravity = 1;

									}
									if (BoxedObject is Ennemy en)
									{
										en.direction = PlayerDirection;
									}
									BoxedObject = null;
								}
								else
								{
									Debris d = new Debris(FeetPosition + new Vector2((PlayerDirection * 75),-50), ObjectRoom, PhysicalObject.redcross, 20, true);
									ObjectRoom.Particles.Add(d);
								}
							}
							// Any horizontal input cancels catching or releasing.
							if (CurrentSprite.isOver || GameInput.left || GameInput.right)
							{
								CurrentState = PlayerState.idle;
								human_idle_count++;
							}
							break;
					}
					break;
				case PlayerForm.buff:
					// After 350 updates in buff form, juice drains every 5 updates by 0.075 *
					// sqrt(12 * fullness + 1): 0.075 on an empty bar and about 0.27 on a full one.
					if (form_frames % 5 == 0 && form_frames > 350)
					{
						LoseJuice(0.075f * (float)Math.Sqrt(JuiceBar.fullness * 12 + 1), new Vector2(0, 1), false, 0.5f, 0.5f, false);
					}
					switch (CurrentState)
					{
						case PlayerState.human_to_buff:
							transition = true;
							if (CurrentSprite.isOver)
							{
								CurrentState = PlayerState.idle;
								invulnerability_frames = 40;
								buff_idle_count = 0;
							}
							break;
						// Grounded idle damps horizontal speed by 0.73 per update.
						case PlayerState.idle:
							if (IsOnGround(world))
							{
								Velocity.X *= 0.73f;
							}
							if (GameInput.double_tap)
							{
								CurrentState = PlayerState.attack;
								PlayerDirection = GameInput.instant_direction;
								// With the shotgun: recoil (-12 * direction, -5), 1 juice, and
								// three bullets at speed 50 with vertical speeds of -4, 0 and 4.
								// Unarmed: backward motion is cancelled and a wind-up push of 3
								// goes opposite the punch; the lunge comes on punch_frames 5.
								if (has_shotgun)
								{
									ApplyForce(new Vector2(-GameInput.instant_direction * 12, -5));
									SoundEffectPlayer.Play(shotgun, 1, 0);
									LoseJuice(1, new Vector2(-PlayerDirection * 5, -2), false, 0.5f, 0.5f, false);
									ObjectRoom.Stuff.Add(new ShotgunBullet(Hurtbox.Center.ToVector2() + new Vector2(PlayerDirection * 30, -30), new Vector2(PlayerDirection * 50, -4), ObjectRoom));
									ObjectRoom.Stuff.Add(new ShotgunBullet(Hurtbox.Center.ToVector2() + new Vector2(PlayerDirection * 30, -30), new Vector2(PlayerDirection * 50, 0), ObjectRoom));
									ObjectRoom.Stuff.Add(new ShotgunBullet(Hurtbox.Center.ToVector2() + new Vector2(PlayerDirection * 30, -30), new Vector2(PlayerDirection * 50, 4), ObjectRoom));

								}
								else
								{
									if (Velocity.X * PlayerDirection < 0)
									{
										Velocity = new Vector2(0, 0);
									}
									ApplyForce(new Vector2(-GameInput.instant_direction * 3, 0));
									punch_frames = 0;
								}
							}
							else if (GameInput.movement_direction != 0)
							{
								CurrentState = PlayerState.run;
							}
							else if (GameInput.holdboth)
							{
								CurrentState = PlayerState.charge_jump;
							}
							else if (state_frames == 2000 && PreviousSprite != human_bell)
							{
								Mask.UnlockMask(7);
								ChangeMask(7);
							}
							// When the gong idle ends, the idle cycle restarts and a gong
							// furniture piece is left 128 px in front.
							if (CurrentSprite == buff_gong && CurrentSprite.isOver)
							{
								buff_idle_count = 0;
								ObjectRoom.furniture.Add(new Furniture(PhysicalObject.gong, FeetPosition + new Vector2(128 * PlayerDirection, 0)));
							}
							else if (PreviousSprite == buff_gong && PreviousSprite.frame_event == 30)
							{
								// On gong frame event 30, every enemy overlapping the 90x90 hitbox
								// is killed and bombs are removed. A bomb hit drops mask 49;
								// otherwise, killing any non-Bear enemy drops mask 38 and adds 0.6
								// corruption. The drop is thrown at (3 * direction, -8).
								SoundEffectPlayer.Play(gong, 1, 0);
								Camera.ScreenShake = new Vector2(PlayerDirection * 3, 3);
								HitboxSize = new Vector2(90, 90);
								HitboxOffset = new Vector2(85, -120);
								bool give_peace_mask = false;
								bool give_neutral_mask = false;
								foreach (Room r in world.Rooms)
								{
									foreach (PhysicalObject obj in r.Stuff)
									{
										if (obj is Ennemy en)
										{
											if (obj.Hurtbox.Intersects(UpdateHitbox(FeetPosition)))
											{
												if (!(en is Bear))
												{
													give_peace_mask = true;
												}
												en.Die(world, player, 1, true);
											}
										}
										else if(obj is Bomb bm)
										{
											if (obj.Hurtbox.Intersects(UpdateHitbox(FeetPosition)))
											{
												give_neutral_mask = true;
												bm.ObjectRoom.RemovedStuff.Add(bm);
											}
										}
									}
								}
								if (give_neutral_mask)
								{
									SecretMask sc = new SecretMask(49, Hurtbox.Center.ToVector2() + new Vector2(PlayerDirection * 120, 0), ObjectRoom);
									sc.ApplyForce(new Vector2(PlayerDirection * 3, -8));
									ObjectRoom.NewStuff.Add(sc);
								}
								else if (give_peace_mask)
								{
									SecretMask sc = new SecretMask(38, Hurtbox.Center.ToVector2() + new Vector2(PlayerDirection * 120, 0), ObjectRoom);
									sc.ApplyForce(new Vector2(PlayerDirection * 3, -8));
									ObjectRoom.NewStuff.Add(sc);
									ChangeCorruption(0.6f);
								}
							}
							break;
						case PlayerState.charge_jump:
							if (GameInput.holdboth)
							{
								jumpcharge++;
							}
							else
							{
								wait_before_jump++;
								// The buff launches on the fourth update after release. With no
								// direction held it jumps 5.5 * ln(3.3 * charge + 1), about 25.3
								// for 30 units. With a direction held it rolls with (3 * ln(1.5 *
								// charge + 1) + 3, -10 - 2 * ln(1.7 * charge + 1)), about (14.5,
								// -17.9), for 1 extra juice. Both cost 0.05 per unit.
								if (wait_before_jump > 3)
								{
									Velocity.Y = 0;
									SoundEffectPlayer.Play(jumpheavy, (float)r.NextDouble(), 0);
									SoundEffectPlayer.Play(woosh, 1, 0);
									if (has_wings)
									{
										SoundEffectPlayer.Play(jumplight, 1f, 0.5f);
										WingsSprite.reverse = false;
									}
									wait_before_jump = 0;
									if (!GameInput.right && !GameInput.left)
									{
										ApplyForce(new Vector2(0, 5.5f * (float)Math.Log(3.3f * jumpcharge + 1) * (-1)));
										CurrentState = PlayerState.jump;
									}
									else
									{
										PlayerDirection = GameInput.instant_direction;
										ApplyForce(new Vector2((3 * (float)Math.Log(1.5f * jumpcharge + 1) + 3) * PlayerDirection, -10 - 2 * (float)Math.Log(1.7f * jumpcharge + 1)));
										CurrentState = PlayerState.roll;
										LoseJuice(1, new Vector2(-PlayerDirection, -3), false, 0.5f, 0.5f, false);
									}
									LoseJuice(jumpcharge * 0.05f, new Vector2(0, 1), false, 0.5f, 0.5f, false);
									jumpcharge = 0;
								}
							}
							break;
						case PlayerState.jump:
							// Air steering as in buff_to_human, but with force 2.
							if (GameInput.right || GameInput.left)
							{
								if (Velocity.X * GameInput.instant_direction < 0)
								{
									ApplyForce(new Vector2(GameInput.instant_direction * 2f, 0));
								}
								else if (Velocity.X * Velocity.X < 22)
								{
									ApplyForce(new Vector2(GameInput.movement_direction * 2f, 0));
								}
							}
							else
							{
								if (Velocity.X * Velocity.X < 22)
								{
									ApplyForce(new Vector2(GameInput.movement_direction * 2f, 0));
								}
							}
							// Landing from the top or fall sprite is a hard landing. Landing while
							// the rising sprite still shows goes straight to idle.
							if (IsOnGround(world))
							{
								if(CurrentSprite == buff_fall || CurrentSprite == buff_top)
								{
									Game1.Vibrator.Vibrate(70);
									CurrentState = PlayerState.land;
									SoundEffectPlayer.Play(fallheavy, 1f, 0f);
									Camera.Shake(new Vector2(0, 85));
									// Shockwave: every grounded, non-solid, non-Statue object in
									// every room gets an upward force of 8. Two juice sprays fly
									// left and right, and a 270x20 hitbox centred on the feet
									// exists for this update.
									foreach (Room r in world.Rooms)
									{
										foreach (PhysicalObject obj in r.Stuff)
										{
											if (obj.IsOnGround(world) && !obj.is_solid && !(obj is Statue))
											{
												obj.ApplyForce(new Vector2(0, -8));
											}
										}
									}
									LoseJuice(0.35f, new Vector2(-10, 0), false, 0f, 1f, false);
									LoseJuice(0.35f, new Vector2(10, 0), false, 1f, 1f, false);
									HitboxSize = new Vector2(270, 20);
								}
								else
								{
									CurrentState = PlayerState.idle;
									buff_idle_count++;
								}
							}
							break;
						case PlayerState.roll:
							// Each wall or ground contact while rolling plays the bounce and costs
							// speed² / 450 juice, which is 0.5 at speed 15. The 0.8 bounce factors
							// are set again on every update because the defaults at the top reset
							// them.
							if(wallcollision || groundcollision)
							{
								Console.WriteLine("Bounce");
								SoundEffectPlayer.Play(bounce, 1f, Math.Min(Velocity.LengthSquared() / 100f, 1f));
								Game1.Vibrator.Vibrate((int)(2 * Math.Sqrt(Velocity.LengthSquared())));
								LoseJuice(Velocity.LengthSquared() / 450f, Velocity / 5f, false, 0.5f, 0.5f, false);
							}
							WallBounceFactor = 0.8f;
							GroundBounceFactor = 0.8f;
							HitboxSize = HurtboxSize;
							// A roll stopped sideways restarts at speed 5 toward the input if the
							// space 5 px that way is free.
							if(Velocity.X == 0 && !world.CheckCollision(Hurtbox, new Vector2(5 * GameInput.instant_direction, -Gravity)))
							{
								Velocity.X = 5 * GameInput.instant_direction;
							}
							// On world ground the roll ends in recover unless the held direction
							// matches the motion. Recover clears the hitbox and both bounce
							// factors.
							if (IsOnWorldGround(world))
							{
								if (GameInput.instant_direction != Math.Sign(Velocity.X) || (!GameInput.left && !GameInput.right))
								{
									CurrentState = PlayerState.recover;
									HitboxSize = Vector2.Zero;
									GroundBounceFactor = 0;
									WallBounceFactor = 0;
								}
							}
							break;
						// Footsteps shake the camera on frame events 3 and 8 and spend 0.3 juice
						// on event 5. Running sets a fixed speed of 9.5 to the right or -8 to the
						// left.
						case PlayerState.run:
							if (CurrentSprite.frame_event == 3 || CurrentSprite.frame_event == 8)
							{
								Camera.Shake(new Vector2(0, 5));
							}
							if (GameInput.movement_direction == 0)
							{
								CurrentState = PlayerState.idle;
								buff_idle_count++;
								Velocity.X *= 0.5f;
							}
							else
							{
								if (GameInput.movement_direction == 1 && Velocity.X < GameInput.movement_direction * 10)
								{
									Velocity.X = 9.5f;
									PlayerDirection = GameInput.direction;
								}
								else if (GameInput.movement_direction == -1 && Velocity.X > GameInput.movement_direction * 10)
								{
									Velocity.X = -8;
									PlayerDirection = GameInput.direction;
								}
								if(CurrentSprite.frame_event == 5)
								{
									LoseJuice(0.3f, new Vector2(-PlayerDirection * 3, -5), false, 0.5f, 0.5f, false);
								}
							}
							break;
						case PlayerState.land:
							Velocity.X *= 0.8f;
							if (CurrentSprite.isOver)
							{
								CurrentState = PlayerState.idle;
								buff_idle_count++;
							}
							break;
						// The kick, reached from Bump while rolling, uses the whole body as
						// hitbox. It ends in recover once grounded after the sprite's time passes
						// 150.
						case PlayerState.air_attack:
							HitboxSize = HurtboxSize;
							if(IsOnGround(world) && CurrentSprite.time > 150)
							{
								CurrentState = PlayerState.recover;
							}
							break;
						// crouch shares the air_attack logic after setting its own GroundFactor.
						case PlayerState.crouch:
							GroundFactor = 0.83f;
							goto case PlayerState.air_attack;
						case PlayerState.recover:
							GroundFactor = 0.83f;
							if (IsOnGround(world) && CurrentSprite.time > 150)
							{
								CurrentState = PlayerState.idle;
								buff_idle_count++;
							}
							break;
						// A shotgun blast ends after more than 15 updates once forward speed is
						// below 3.
						case PlayerState.attack:
							if (has_shotgun)
							{
								GroundFactor = 0.9f;
								punch_frames++;
								if (Velocity.X * PlayerDirection < 3 && punch_frames > 15)
								{
									CurrentState = PlayerState.idle;
									buff_idle_count++;
									punch_frames = 0;
									GroundFactor = 0.95f;
								}
							}
							else
							{
								GroundFactor = 0.9f;
								punch_frames++;
								// Unarmed punch: a lunge of 15 on update 5, then a 90x53 hitbox
								// 130 px up until the recover sprite shows. Recover ends the punch
								// once its time passes 65.
								if (punch_frames == 5)
								{
									ApplyForce(new Vector2(PlayerDirection * 15, 0));
									SoundEffectPlayer.Play(woosh, 1, 0);
								}
								if (CurrentSprite != buff_punch_recover && punch_frames >= 5)
								{
									HitboxOffset = new Vector2(0, -130);
									HitboxSize = new Vector2(90, 53);
								}
								else if (buff_punch_recover.time > 65 && CurrentSprite == buff_punch_recover)
								{
									CurrentState = PlayerState.idle;
									buff_idle_count++;
									punch_frames = 0;
									GroundFactor = 0.95f;
								}
							}
							break;
					}
					break;
				case PlayerForm.shoot:
					// Shoot form drains like buff form, but every 10 updates and at 0.08 per tick.
					if (form_frames % 10 == 0 && form_frames > 350)
					{
						LoseJuice(0.080000006f * (float)Math.Sqrt(JuiceBar.fullness * 12 + 1), new Vector2(0, 1), false, 0.5f, 0.5f, false);
					}
					switch (CurrentState)
					{
						case PlayerState.human_to_shoot:
							if (CurrentSprite.isOver)
							{
								CurrentState = PlayerState.idle;
							}
							break;
						// A double tap shoots, a direction starts running, and holding both
						// buttons starts a charge.
						case PlayerState.idle:
							if (GameInput.double_tap)
							{
								ShootJuice();
							}
							else if (GameInput.movement_direction != 0)
							{
								CurrentState = PlayerState.run;
								PlayerDirection = GameInput.direction;
							}
							else if (GameInput.holdboth)
							{
								CurrentState = PlayerState.charge_jump;
							}
							break;
						case PlayerState.run:
							if (GameInput.double_tap)
							{
								ShootJuice();
							}
							else if (GameInput.movement_direction == 0)
							{
								CurrentState = PlayerState.idle;
							}
							else
							{
								// Running is a chain of hops. On frame event 1 on the ground the
								// player pushes 7 and sprays particles at no juice cost. Each
								// restart of the hop animation raises human_idle_count, which
								// alternates the two walk sprites.
								if (CurrentSprite.frame_event == 1 && IsOnGround(world))
								{
									PlayerDirection = GameInput.direction;
									ApplyForce(new Vector2(GameInput.movement_direction * 7, 0));
									SoundEffectPlayer.Play(slime_small_sound, 0.35f, 0.2f * (float)r.NextDouble());
									LoseJuice(0, new Vector2(-PlayerDirection * 10, 0), false, 0.5f, 0.5f, false);
								}
								else if (CurrentSprite.isOver)
								{
									CurrentSprite.ResetAnimation();
									human_idle_count++;
								}
								else if (GameInput.holdboth)
								{
									CurrentState = PlayerState.charge_jump;
								}
								else
								{
									GroundFactor = 0.98f;
								}
							}
							break;
						case PlayerState.charge_jump:
							// Launches on the release update itself, using the buff jump formula
							// and never rolling.
							Velocity.X *= 0.97f;
							if (GameInput.holdboth)
							{
								jumpcharge++;
							}
							else
							{
								Velocity.Y = 0;
								SoundEffectPlayer.Play(jumpheavy, (float)r.NextDouble(), 0);
								SoundEffectPlayer.Play(woosh, 1, 0);
								if (has_wings)
								{
									SoundEffectPlayer.Play(jumplight, 1f, 0.5f);
									WingsSprite.reverse = false;
								}
								CurrentState = PlayerState.jump;
								wait_before_jump = 0;
								ApplyForce(new Vector2(0, 5.5f * (float)Math.Log(3.3f * jumpcharge + 1) * (-1))); 
								LoseJuice(jumpcharge * 0.05f, new Vector2(0, 1), false, 0.5f, 0.5f, false);
								jumpcharge = 0;
							}
							break;
						case PlayerState.jump:
							// Landing keeps 80% of sideways speed.
							if (IsOnGround(world))
							{
								CurrentState = PlayerState.idle;
								Velocity.X *= 0.8f;
							}
							else if(CurrentSprite == shoot_air_shoot)
							{

							}
							else if (GameInput.double_tap)
							{
								// An air shot sets velocity to (-7 * direction, -14), fires a
								// downward-angled bullet and costs 7 juice. Above 0.9 fullness,
								// two more bullets go out. While the air-shot sprite plays, no
								// further shot or steering is taken.
								CurrentSprite = shoot_air_shoot;
								CurrentSprite.ResetAnimation();
								SoundEffectPlayer.Play(shoot_sound, 1, (float)r.NextDouble()*0.5f);
								PlayerDirection = GameInput.instant_direction;
								JuiceBullet b = new JuiceBullet(ObjectRoom, FeetPosition + new Vector2(PlayerDirection * 30, -104), PlayerDirection, new Vector2(PlayerDirection * 10, 10), true);
								ObjectRoom.NewStuff.Add(b);
								LoseJuice(7, new Vector2(4, 0), false, 0, 0.7f, false);
								Velocity = new Vector2(-PlayerDirection * 7, -14);
								if(JuiceBar.fullness > 0.9f)
								{
									ObjectRoom.NewStuff.Add(new JuiceBullet(ObjectRoom, FeetPosition + new Vector2(PlayerDirection * 30, -104), PlayerDirection, new Vector2(GameInput.instant_direction * 17, 4)));
									ObjectRoom.NewStuff.Add(new JuiceBullet(ObjectRoom, FeetPosition + new Vector2(PlayerDirection * 30, -104), PlayerDirection, new Vector2(GameInput.instant_direction * 4, 17)));

								}
							}
							else if (GameInput.instant_control_direction != 0 && GameInput.instant_control_direction * Velocity.X < 10)
							{
								// Steering force 1 while speed toward the input is below 10.
								ApplyForce(new Vector2(GameInput.instant_control_direction, 0));
							}
							break;
						case PlayerState.attack:
							if (CurrentSprite.isOver)
							{
								CurrentState = PlayerState.idle;
							}
							break;
					}
					break;
			}
			// Advances the invulnerability counter once per update while it is active.
			if (invulnerability)
			{
				Invulnerability();
			}
			// Juice rules are skipped in the tutorial: no death, no form change and no cap.
			if (!(player.ObjectRoom is Tutorial))
			{
				if (juice <= 0)
				{
					Death();
				}
				// Upgrade and Downgrade are called on every update while the bar reads full or
				// empty, so a change blocked by collision is retried until the body fits.
				if (JuiceBar.IsFull)
				{
					Upgrade();
				}
				if (JuiceBar.IsEmpty)
				{
					Downgrade();
				}
				if (juice > JuiceBar.BuffRange.Y)
				{
					juice = JuiceBar.BuffRange.Y;
				}
			}
			// Passive drain applies to human and slug only, when juice is more than 8 above
			// JuiceBar.JuiceRange.X, outside transitions and charges, and more than 240 updates
			// after the last pickup.
			if (juice - JuiceBar.JuiceRange.X > 8 && !transition && frames_since_last_juice_bit_get > 240 && CurrentState != PlayerState.charge_jump)
			{
				if (CurrentForm == PlayerForm.human || CurrentForm == PlayerForm.slug)
				{
					// The per-update amount is 0.001 + max(0, 0.012 * ln(1 + index / 15) - 0.01),
					// using integer room division. Rooms 0 to 29 give 0.001, room 30 about 0.0042
					// and room 60 about 0.0103.
					juice -= 0.001f + Math.Max(0, (float)Math.Log(1 + ObjectRoom.index / 15) * 0.012f - 0.01f);
				}
			}
			// Keeps the sprite from before this choice so that a change can restart the new
			// animation below.
			PreviousSprite = CurrentSprite;
			switch (CurrentForm)
			{
				case PlayerForm.slug:
					if (CurrentState == PlayerState.run)
					{
						CurrentSprite = slug_walk;
					}
					else if (CurrentState == PlayerState.idle)
					{
						CurrentSprite = slug_idle;
					}
					else if (CurrentState == PlayerState.charge_jump)
					{
						// The charge animation plays until the held time reaches its length.
						// jumpcharge * 1000 / 60 turns updates into milliseconds at 60 per second
						// (30 updates give 500), which is compared with frame count times frame
						// time; after that the hold loop takes over.
						if (jumpcharge * 1000 / 60f < (slug_charge.totalFrames * slug_charge.timeBetweenFrames))
						{
							CurrentSprite = slug_charge;
						}
						else
						{
							CurrentSprite = slug_hold;
						}
					}
					else if (CurrentState == PlayerState.jump)
					{
						// With origami, the rise pose is kept for any non-positive vertical speed,
						// which covers the glide. Otherwise rise, top and fall split at -3 and 3.
						if(Velocity.Y <= 0 && has_origami)
						{
							CurrentSprite = slug_rise;
						}
						else if (Velocity.Y < -3)
						{
							CurrentSprite = slug_rise;
						}
						else if (Velocity.Y > 3)
						{
							CurrentSprite = slug_fall;
						}
						else
						{
							CurrentSprite = slug_top;
						}
					}
					else if (CurrentState == PlayerState.land)
					{
						CurrentSprite = slug_land;
					}
					else if (CurrentState == PlayerState.attack)
					{
						// A slug attack with no horizontal speed shows the downward punch.
						if(Velocity.X != 0)
						{
							CurrentSprite = slug_attack;
						}
						else
						{
							CurrentSprite = slug_punch_down;
						}
					}
					else if (CurrentState == PlayerState.human_to_slime)
					{
						CurrentSprite = human_to_slime;
					}
					break;
				case PlayerForm.human:
					if (CurrentState == PlayerState.slime_to_human)
					{
						CurrentSprite = slime_to_human;
					}
					else if (CurrentState == PlayerState.buff_to_human)
					{
						CurrentSprite = buff_to_human;
					}
					else if (CurrentState == PlayerState.idle)
					{
						// While a double tap is held with a count from 1 to 179, the charge pose
						// shows, with saber or fist.
						if (GameInput.double_tap_waiting_frames > 0 && GameInput.double_tap_waiting_frames < 180)
						{
							if (has_saber)
							{
								CurrentSprite = human_charge_saber;
							}
							else
							{
								CurrentSprite = human_charge_punch;
							}
						}
						else if(human_idle_count % 3 == 2 && !has_box || (has_box && human_idle_count % 5 == 1))
						{
							// The bell idle shows the transition sprite first and then the bell
							// loop once it is over. The cycle values match IsRingingBell.
							if(CurrentSprite == human_to_bell && CurrentSprite.isOver)
							{
								CurrentSprite = human_bell;
							}
							else if (CurrentSprite != human_bell)
							{
								CurrentSprite = human_to_bell;
							}
						}
						else
						{
							CurrentSprite = human_idle2;
						}
					}
					else if (CurrentState == PlayerState.run)
					{
						CurrentSprite = human_walk;
					}
					else if (CurrentState == PlayerState.charge_jump)
					{
						if (jumpcharge * 1000 / 60f < (human_charge.totalFrames * human_charge.timeBetweenFrames))
						{
							CurrentSprite = human_charge;
						}
						else
						{
							CurrentSprite = human_hold;
						}
					}
					else if (CurrentState == PlayerState.jump)
					{
						if (Velocity.Y <= 0 && has_origami)
						{
							CurrentSprite = human_rise;
						}
						else if (Velocity.Y < -3)
						{
							CurrentSprite = human_rise;
						}
						else if (Velocity.Y > 3)
						{
							CurrentSprite = human_fall;
						}
						else
						{
							CurrentSprite = human_top;
						}
					}
					else if (CurrentState == PlayerState.air_attack)
					{
						CurrentSprite = human_air_attack;
					}
					else if (CurrentState == PlayerState.attack)
					{
						// The slash sprite stays while |vx| exceeds 4 or until its own animation
						// finishes, then the after-slash plays.
						if (has_saber)
						{
							if ((Velocity.X * Math.Sign(Velocity.X) > 4f) || (CurrentSprite == human_saber && !CurrentSprite.isOver))
							{
								CurrentSprite = human_saber;
							}
							else
							{
								CurrentSprite = human_after_saber;
							}
						}
						else
						{
							CurrentSprite = human_punch;
						}
					}
					else if (CurrentState == PlayerState.pet)
					{
						CurrentSprite = human_pet;
					}
					else if (CurrentState == PlayerState.catch_box && CurrentSprite != human_release && CurrentSprite != human_catch1 && CurrentSprite != human_catch2)
					{
						// An empty box means catching and a full one means releasing. The
						// condition above keeps an animation that is already under way.
						if(BoxedObject == null)
						{
							CurrentSprite = human_catch1;
						}
						else
						{
							CurrentSprite = human_release;
						}
					}
					break;
				case PlayerForm.buff:
					if (CurrentState == PlayerState.human_to_buff)
					{
						CurrentSprite = human_to_buff;
					}
					else if (CurrentState == PlayerState.run)
					{
						CurrentSprite = buff_walk;
					}
					else if (CurrentState == PlayerState.idle)
					{
						if (buff_idle_count % 5 == 4)
						{
							CurrentSprite = buff_gong;
						}
						else
						{
							CurrentSprite = buff_idle;
						}
					}
					else if (CurrentState == PlayerState.charge_jump)
					{
						if (jumpcharge * 1000 / 60f < (buff_charge.totalFrames * buff_charge.timeBetweenFrames))
						{
							CurrentSprite = buff_charge;
						}
						else
						{
							CurrentSprite = buff_hold;
						}
					}
					else if (CurrentState == PlayerState.jump)
					{
						// Rising with sideways speed turns the buff to face its motion.
						if(Velocity.Y < 0 && Velocity.X != 0)
						{
							PlayerDirection = Math.Sign(Velocity.X);
						}
						if (Velocity.Y <= 0 && has_origami)
						{
							CurrentSprite = buff_raise;
						}
						else if (Velocity.Y < -3)
						{
							CurrentSprite = buff_raise;
						}
						else if (Velocity.Y > 3)
						{
							CurrentSprite = buff_fall;
						}
						else
						{
							CurrentSprite = buff_top;
						}
					}
					else if (CurrentState == PlayerState.land)
					{
						CurrentSprite = buff_hard_land;
					}
					else if (CurrentState == PlayerState.roll)
					{
						// Looks 18 updates ahead. If the roll or kick would meet an enemy, Tube or
						// JuiceBox, the player turns toward it and shows the pre-kick pose.
						if (ReadFutureEnnemyCollision(18))
						{
							PlayerDirection = ReadFutureEnnemyDirection(18);
							CurrentSprite = buff_before_kick;
						}
						else
						{
							CurrentSprite = buff_roll;
						}
					}
					else if (CurrentState == PlayerState.air_attack)
					{
						if (ReadFutureEnnemyCollision(18))
						{
							PlayerDirection = ReadFutureEnnemyDirection(18);
							CurrentSprite = buff_before_kick;
						}
						else
						{
							CurrentSprite = buff_kick;
						}
					}
					else if (CurrentState == PlayerState.crouch)
					{
						CurrentSprite = buff_crouch;
					}
					else if (CurrentState == PlayerState.recover)
					{
						CurrentSprite = buff_recover;
					}
					else if (CurrentState == PlayerState.attack)
					{
						if (has_shotgun)
						{
							CurrentSprite = buff_shotgun;
						}
						else
						{
							// Punch phases follow punch_frames: wind-up below 5, smear on 5 and 6,
							// punch while speed² exceeds 6 or before update 16, then recover.
							if (punch_frames < 5)
							{
								CurrentSprite = buff_punch_before;
							}
							else if (punch_frames == 5 || punch_frames == 6)
							{
								CurrentSprite = buff_punch_smear;
							}
							else if (Velocity.LengthSquared() > 6 || punch_frames < 16)
							{
								CurrentSprite = buff_punch;
							}
							else
							{
								CurrentSprite = buff_punch_recover;
							}
						}
					}
					break;
				case PlayerForm.shoot:
					if (CurrentState == PlayerState.idle)
					{
						CurrentSprite = shoot_idle;
					}
					else if (CurrentState == PlayerState.run)
					{

						// The two walk sprites alternate hop by hop through the parity of
						// human_idle_count.
						if (human_idle_count % 2 == 0)
						{
							CurrentSprite = shoot_walk;
						}
						else
						{
							CurrentSprite = shoot_walk2;
						}
					}
					else if (CurrentState == PlayerState.charge_jump)
					{
						if (jumpcharge * 1000 / 60f < (shoot_charge_jump.totalFrames * shoot_charge_jump.timeBetweenFrames))
						{
							CurrentSprite = shoot_charge_jump;
						}
						else
						{
							CurrentSprite = shoot_hold;
						}
					}
					else if (CurrentState == PlayerState.jump)
					{
						// Jump poses by vertical speed: rise below -7, first roll below -1 (or at
						// any non-positive speed with origami), second roll below 6, and fall
						// beyond that. An air shot in progress keeps its sprite except in the fall
						// range.
						if (Velocity.Y < -7)
						{
                            if(CurrentSprite != shoot_air_shoot)
                            {
								CurrentSprite = shoot_rise;
							}
						}
						else if (Velocity.Y < -1)
						{
							if (CurrentSprite != shoot_air_shoot)
							{
								CurrentSprite = shoot_roll1;
							}
						}
						else if (Velocity.Y <= 0 && has_origami)
						{
							if (CurrentSprite != shoot_air_shoot)
							{
								CurrentSprite = shoot_roll1;
							}
						}
						else if (Velocity.Y < 6)
						{
							if (CurrentSprite != shoot_air_shoot)
							{
								CurrentSprite = shoot_roll2;
							}
						}
						else
						{
							CurrentSprite = shoot_fall;
						}
					}
					else if (CurrentState == PlayerState.human_to_shoot)
					{
						CurrentSprite = human_to_shoot;
					}
					else if (CurrentState == PlayerState.attack)
					{
						CurrentSprite = shoot_shoot;
					}
					break;
			}
			// Restarting on change makes each newly chosen animation begin at its first frame.
			if (CurrentSprite != PreviousSprite)
			{
				CurrentSprite.ResetAnimation();
			}
			CurrentSprite.direction = PlayerDirection;
			CurrentSprite.UpdateFrame(gameTime);
			if (has_wings)
			{
				WingsSprite.UpdateFrame(gameTime);
			}
			// The mask anchor list follows the sprite just chosen, and DrawMask indexes it by
			// frame.
			CurrentMaskPositionList = CurrentSprite.MaskRelativePosition;
			MaskSprite.direction = PlayerDirection;
			MaskSprite.UpdateFrame(gameTime);
			// Contact pass over every object in every room.
			foreach (Room r in world.Rooms)
			{
				foreach (PhysicalObject obj in r.Stuff)
				{
					if (obj is Ennemy en)
					{
						// Knockback happens when an enemy's hitbox reaches the hurtbox while the
						// player's own hitbox misses that enemy. If the player's hitbox touches
						// the enemy, nothing happens here.
						if(!en.Hurtbox.Intersects(Hitbox) && en.Hitbox.Intersects(Hurtbox))
						{
							Vector2 Force;
							Force = new Vector2();
							// The push runs from the enemy's centre to the player's, and its
							// vertical part, min(player Y, enemy Y) - enemy Y, is never positive,
							// so it never points down. Exact overlap pushes straight up. The
							// length is 9 against knocked enemies and 15 otherwise, and it
							// replaces velocity only if the move is free.
							Force = new Vector2((Hurtbox.Center.X - obj.Hurtbox.Center.X), Math.Min(Hurtbox.Center.Y, obj.Hurtbox.Center.Y) - obj.Hurtbox.Center.Y);
							if(Force == new Vector2(0, 0))
							{
								Force = new Vector2(0, -1);
							}
							Force.Normalize();
							if (en.enemyState == Ennemy.EnemyState.knocked)
							{
								Force *= 9;
							}
							else
							{
								Force *= 15;
							}
							en.player_touched = true;
							if (!world.CheckCollision(Hurtbox, Force))
							{
								Velocity = Force;
							}
							// Damage needs an enemy that is not knocked, positive damage and no
							// active invulnerability. It uses the room-scaled enemy path of
							// LoseJuice and then starts invulnerability.
							if(en.enemyState != Ennemy.EnemyState.knocked && !invulnerability && en.damage > 0)
							{
								LoseJuice(en.damage, Velocity, true, 0.5f, 0.5f, false);
								Invulnerability();
							}
						}
					}
					else if (Hurtbox.Intersects(obj.Hurtbox))
					{
						// Non-enemy objects with push_player shove the player by push_force. A
						// shove with no horizontal part is given one to the left.
						if (obj.push_player)
						{
							Vector2 Force;
							Force = new Vector2();
							Force = new Vector2((Hurtbox.Center.X - obj.Hurtbox.Center.X), Math.Min(Hurtbox.Center.Y, obj.Hurtbox.Center.Y) - obj.Hurtbox.Center.Y);
							if (Force.X == 0)
							{
								Force.X = -1;
							}
							Force.Normalize();
							Force *= (float)obj.push_force;
							if (!world.CheckCollision(Hurtbox, Force))
							{
								Velocity = Force;
							}
						}
						// A collectible particle, one not flagged Loss or NativeAspired, gives 1
						// juice up to BuffRange.Y and restarts the drain delay.
						if (obj is JuiceParticle JP && !JP.Loss && !JP.NativeAspired)
						{
							frames_since_last_juice_bit_get = 0;
							r.RemovedStuff.Add(obj);
							SoundEffectPlayer.Play(getbit, 1, random.Next(0, 11) * 0.1f);
							Game1.Vibrator.Vibrate(15);

							if (juice < JuiceBar.BuffRange.Y)
							{
								juice += 1;
							}
						}
						// Bullets are consumed on contact. Outside attack, charge and roll they
						// push the player by a quarter of their horizontal speed. In the air this
						// happens only while the player's |vx| is under half the bullet's, with a
						// lift of 5. A flat 1 juice is lost either way.
						if(obj is Bullet b)
						{
							b.Owner.player_touched = true;
							obj.ObjectRoom.RemovedStuff.Add(obj);
							if (CurrentState != PlayerState.attack && CurrentState != PlayerState.charge_jump && CurrentState != PlayerState.roll)
							{
								if (IsOnGround(world))
								{
									ApplyForce(new Vector2(obj.Velocity.X / 4f, 0));
								}
								else if (Velocity.X * Velocity.X < (obj.Velocity.X * obj.Velocity.X) / 4f)
								{
									ApplyForce(new Vector2(obj.Velocity.X / 4f, -5));
								}
							}
							LoseJuice(1, obj.Velocity, false, 0.5f, 0.5f, false);
						}
						// Explosions only mark their owner as having touched the player.
						if (obj is Explosion ex)
						{
							if(ex.owner != null)
							{
								ex.owner.player_touched = true;
							}
						}
					}
				}
			}
			// The base update runs after all state logic, with this player passed as the player.
			base.Update(gameTime, world, this);
			if (shoot_upgrade > 0)
			{
				shoot_upgrade--;
			}
			// Hitbox is rebuilt after movement for the next update's contact checks. A dead player
			// keeps the empty one that Death set.
			if (CurrentForm != PlayerForm.dead)
			{
				Hitbox = UpdateHitbox(FeetPosition);
			}
        }
		/// <summary>
		/// True when the human stands in the bell idle cycle, has stayed idle for more than
		/// waiting_frames updates (25 by default) and holds no double tap.
		/// </summary>
		public bool IsRingingBell(int waiting_frames = 25)
		{
			if(CurrentForm == PlayerForm.human && CurrentState == PlayerState.idle && PreviousState == PlayerState.idle)
			{
				if (human_idle_count % 3 == 2 && !has_box || (has_box && human_idle_count % 5 == 1))
				{
					if (state_frames > waiting_frames)
					{
						return GameInput.double_tap_waiting_frames == 0;
					}
				}
			}
			return false;
		}
		/// <summary>
		/// Fires a horizontal juice bullet at speed 23 and recoils by (-5 * direction, -5). It
		/// costs 7 juice while the bar is above 10% and 2.5 below. Above 90%, two extra bullets go
		/// out at vertical speeds of -6 and 6.
		/// </summary>
		private void ShootJuice()
		{
			PlayerDirection = GameInput.instant_direction;
			CurrentState = PlayerState.attack;
			ObjectRoom.NewStuff.Add(new JuiceBullet(ObjectRoom, FeetPosition + new Vector2(PlayerDirection * 30, -104), PlayerDirection, new Vector2(23 * GameInput.instant_direction, 0), true));
			if(JuiceBar.fullness > 0.1f)
            {
				LoseJuice(7, new Vector2(3, 0), false, 0, 0.7f, false);
			}
			else
			{
				LoseJuice(2.5f, new Vector2(3, 0), false, 0, 0.7f, false);
			}

			SoundEffectPlayer.Play(shoot_sound, 1, (float)r.NextDouble() * 0.5f);
			if (JuiceBar.fullness > 0.9f)
			{
				ObjectRoom.NewStuff.Add(new JuiceBullet(ObjectRoom, FeetPosition + new Vector2(PlayerDirection * 30, -104), PlayerDirection, new Vector2(GameInput.instant_direction * 12, -6)));
				ObjectRoom.NewStuff.Add(new JuiceBullet(ObjectRoom, FeetPosition + new Vector2(PlayerDirection * 30, -104), PlayerDirection, new Vector2(GameInput.instant_direction * 12, 6)));
			}
			CurrentState = PlayerState.attack;
			ApplyForce(new Vector2(-GameInput.instant_direction * 5, -5));
		}
		/// <summary>
		/// Knockback as for enemy contact, with a length of 15. Unless the player is invulnerable,
		/// it then costs 35 juice through the ByCar path of LoseJuice, which applies room scaling
		/// and the slug rescue rules.
		/// </summary>
		public void Damage(PhysicalObject o)
		{
			Vector2 Force;
			Force = new Vector2();
			Force = new Vector2((Hurtbox.Center.X - o.Hurtbox.Center.X), Math.Min(Hurtbox.Center.Y, o.Hurtbox.Center.Y) - o.Hurtbox.Center.Y);
			if (Force == new Vector2(0, 0))
			{
				Force = new Vector2(0, -1);
			}
			Force.Normalize();
			Force *= 15;
			if (!world.CheckCollision(Hurtbox, Force))
			{
				Velocity = Force;
			}
			if (!invulnerability)
			{
				LoseJuice(35, Velocity, false, 0.5f, 0.5f, true);
				Invulnerability();
			}
		}
		/// <summary>
		/// Draws the wings and the origami glide first, then the body through the Jam effect. While
		/// invulnerable outside a transition, the body is drawn only on 7 of every 15 lifetime
		/// ticks, so it blinks.
		/// </summary>
		public void DrawBody(SpriteBatch spriteBatch)
		{
			if (death)
			{
				return;
			}
			// Accessory offsets per pose: slug not jumping 50 px down, human charging 15 px down,
			// and buff 60 px up except while landing, charging or rolling.
			if(has_wings || has_origami)
			{
				var add = Vector2.Zero;
				if (CurrentState != PlayerState.jump && CurrentForm == PlayerForm.slug)
				{
					add = new Vector2(0, 50);
				}	
				else if(CurrentForm == PlayerForm.human)
				{
					add = new Vector2(0, 0);
					if(CurrentState == PlayerState.charge_jump)
					{
						add = new Vector2(0, 15);
					}
				}
				else if(CurrentForm == PlayerForm.buff)
				{
					add = new Vector2(0, -60);
					if (CurrentState == PlayerState.land || CurrentState == PlayerState.charge_jump || CurrentState == PlayerState.roll)
					{
						add = new Vector2(0, 0);
					}
				}
				if (has_wings)
				{
					WingsSprite.DrawFromFeet(spriteBatch, FeetPosition + add, 0, 1);
				}
				if (has_origami && origami_frames > 0)
				{
					if (CurrentForm == PlayerForm.human)
					{
						add.Y -= 25;
					}
					origami.DrawFromFeet(spriteBatch, FeetPosition + add - new Vector2(0, 50 ), 0, 1);
				}
			}
			Jam.Parameters["jam_texture"].SetValue(jam_texture);
			// Finds the current frame in the sheet by column and row. With a 600 px wide sheet and
			// 200 px frames there are 3 columns, so frame 4 sits at column 1, row 1, giving x =
			// 200 and y = frameHeight.
			float sprite_offset_x = CurrentSprite.frameIndex % (CurrentSprite.Texture.Width / CurrentSprite.frameWidth) * CurrentSprite.frameWidth;
			float sprite_offset_y = (CurrentSprite.frameIndex - (CurrentSprite.frameIndex % (CurrentSprite.Texture.Width / CurrentSprite.frameWidth))) / (CurrentSprite.Texture.Width / CurrentSprite.frameWidth) * CurrentSprite.frameHeight;
			Jam.Parameters["spritesheet_offset_x"].SetValue(sprite_offset_x);
			Jam.Parameters["spritesheet_offset_y"].SetValue(sprite_offset_y);
			Jam.Parameters["spritesheet_width"].SetValue((float)CurrentSprite.Texture.Width);
			Jam.Parameters["spritesheet_height"].SetValue((float)CurrentSprite.Texture.Height);
			Jam.Parameters["frame_number_x"].SetValue((float)CurrentSprite.Texture.Width / CurrentSprite.frameWidth);
			Jam.Parameters["frame_number_y"].SetValue((float)CurrentSprite.Texture.Height / CurrentSprite.frameHeight);
			// Scroll runs from 0 to 1 once every 180 updates in the form.
			Jam.Parameters["scroll"].SetValue((form_frames / 180f) % 1);
			Jam.CurrentTechnique.Passes[0].Apply();
			if (!invulnerability)
			{
				CurrentSprite.DrawFromFeet(spriteBatch, FeetPosition + new Vector2(0, 1), 0, 1);
			}
			else
            {
				if(transition)
				{
					CurrentSprite.DrawFromFeet(spriteBatch, FeetPosition + new Vector2(0, 1), 0, 1); 
				}
				else
                {
					if (lifetime % 15 < 7)
					{
						CurrentSprite.DrawFromFeet(spriteBatch, FeetPosition + new Vector2(0, 1), 0, 1); 
					}
				}
			}
		}
		/// <summary>
		/// Flips the mask offset to match the facing, then moves the mask halfway from its last
		/// position toward the target on each call; from 0 toward 100 it goes 50, 75, 87.5. The
		/// target is the face anchor plus twice the velocity, so the mask leads the motion.
		/// </summary>
		public void DrawMask(SpriteBatch spriteBatch)
		{
			if(PlayerDirection == 1)
			{
				MaskSpriteOffset.X = 1 * Math.Abs(MaskSpriteOffset.X);
			}
			else
			{
				MaskSpriteOffset.X = -1 * Math.Abs(MaskSpriteOffset.X);
			}
			// State 0 is unhabited, where Update moves the mask instead.
			if ((int)CurrentState != 0)
				{
					if (CurrentSprite.isAnimated)
					{
						if (CurrentSprite.loopAnimation == true)
						{
							CurrentMaskPosition = CurrentMaskPositionList[CurrentSprite.frameIndex];
						}
						else
						{
							CurrentMaskPosition = CurrentMaskPositionList[CurrentSprite.frameIndex];
						}
					}
					else
					{
						// Non-animated sprites use their first anchor, so every sprite needs a
						// MaskRelativePosition list with at least one entry.
						CurrentMaskPosition = CurrentMaskPositionList[0];

					}
					Vector2 FaceCenter = FeetPosition - new Vector2((CurrentSprite.frameWidth / 2), CurrentSprite.frameHeight) - MaskSpriteOffset;
					if (PlayerDirection == 1)
					{
						MaskPosition = (FaceCenter + 2 * Velocity + CurrentMaskPosition + MaskPosition) / 2;
					}
					else
					{
						// Facing left mirrors the anchor inside the frame: frameWidth minus anchor
						// X minus mask width.
						MaskPosition = (FaceCenter + 2 * Velocity + new Vector2(CurrentSprite.frameWidth - CurrentMaskPosition.X - MaskSprite.frameWidth, CurrentMaskPosition.Y) + MaskPosition) / 2;
					}
				}
			if (CurrentForm != PlayerForm.dead)
			{
				MaskSprite.TopLeftDraw(spriteBatch, MaskPosition);
			}
		}
		/// <summary>
		/// Slug lunge: stops the body, costs 0.3 + 1.5 * fullness juice (1.8 on a full bar) and
		/// throws it forward and up with (14 * direction, -13).
		/// </summary>
		private void SlimePunch()
        {
			HitboxSize = HurtboxSize;
			SoundEffectPlayer.Play(woosh, 1, 0);
			CurrentState = PlayerState.attack;
			PlayerDirection = GameInput.direction;
			Velocity.Y = 0;
			Velocity.X = 0;
			LoseJuice(0.3f + JuiceBar.fullness * 1.5f, new Vector2(-GameInput.direction * 10, 0), false, 0.5f, 0.5f, false);
			ApplyForce(new Vector2(14 * GameInput.direction, -13));
		}
		/// <summary>
		/// Stops the body, spends 0.8 juice, hops with (3 * direction, -10) and starts air_attack,
		/// whose frame event 2 performs the dive.
		/// </summary>
		private void AirKick()
        {
			LoseJuice(0.8f, new Vector2(-PlayerDirection, -5), false, 0.5f, 0.5f, false);
			GameInput.QuitDoubleTapWaiting();
			CurrentState = PlayerState.air_attack;
			Velocity = new Vector2(0,0);
			PlayerDirection = GameInput.direction;
			ApplyForce(new Vector2(GameInput.direction * 3, -10));
		}
		/// <summary>
		/// The first call turns invulnerability on and restarts the counter. Later calls count up
		/// and end it after 80, unless a transition is under way. Update calls it once per update
		/// while active, so a plain hit protects for 81 updates.
		/// </summary>
		private void Invulnerability()
		{
			if (invulnerability == false)
			{
				invulnerability = true;
				invulnerability_frames = 0;
			}
			invulnerability_frames++;
			if (invulnerability_frames > 80 && transition == false)
			{
				invulnerability = false;
			}
		}
		/// <summary>
		/// Predicts the position i updates ahead as feet + velocity * i + (0, gravity * i), for i
		/// from 0 to frames - 1, using the current hitbox size. It reports whether that box meets
		/// an enemy, Tube or JuiceBox in any room.
		/// </summary>
		private bool ReadFutureEnnemyCollision(int frames)
        {
			for (int i = 0; i < frames; i++)
            {
				Vector2 FuturePosition = FeetPosition + Velocity * i + new Vector2(0, Gravity*i);
				Rectangle FutureHitbox = UpdateHitbox(FuturePosition);
				foreach (Room r in world.Rooms)
				{
					foreach (PhysicalObject obj in r.Stuff)
					{
						if(obj is Ennemy || obj is Tube || obj is JuiceBox)
                        {
							if (FutureHitbox.Intersects(obj.Hurtbox))
							{
								return true;
							}
						}
					}
				}
			}
			return false;
		}
		/// <summary>
		/// Uses the same prediction and returns the sign of the horizontal offset to the first
		/// target met, or 0 when none is met.
		/// </summary>
		private int ReadFutureEnnemyDirection(int frames)
		{
			for (int i = 0; i < frames; i++)
			{
				Vector2 FuturePosition = FeetPosition + Velocity * i + new Vector2(0, Gravity * i);
				Rectangle FutureHitbox = UpdateHitbox(FuturePosition);
				foreach (Room r in world.Rooms)
				{
					foreach (PhysicalObject obj in r.Stuff)
					{
						if (obj is Ennemy || obj is Tube || obj is JuiceBox)
						{
							if (FutureHitbox.Intersects(obj.Hurtbox))
							{
								return Math.Sign(obj.Hurtbox.Center.X - FutureHitbox.Center.X);
							}
						}
					}
				}
			}
			return 0;
		}
		private Vector2 ReadFutureEnnemyRelativePosition(int frames)
		{
			for (int i = 0; i < frames; i++)
			{
				Vector2 FuturePosition = FeetPosition + Velocity * i + new Vector2(0, Gravity * i);
				Rectangle FutureHitbox = UpdateHitbox(FuturePosition);
				foreach (Room r in world.Rooms)
				{
					foreach (PhysicalObject obj in r.Stuff)
					{
						if (obj is Ennemy || obj is Tube)
						{
							if (FutureHitbox.Intersects(obj.Hurtbox))
							{
								return Hurtbox.Center.ToVector2() - obj.Hurtbox.Center.ToVector2();
							}
						}
					}
				}
			}
			return Vector2.Zero;
		}
		/// <summary>
		/// A zero size yields an empty rectangle at the origin, and a zero offset centres the box
		/// on the feet and grows it upward. Otherwise the box starts at feet + offset and is
		/// mirrored about the feet when facing left: a 135-wide box at offset -25 spans -25 to 110
		/// facing right and -110 to 25 facing left.
		/// </summary>
		private Rectangle UpdateHitbox(Vector2 FPosition)
		{
			Rectangle rect = new Rectangle();
			if (HitboxSize != new Vector2(0, 0))
			{
				if (HitboxOffset == Vector2.Zero)
				{
					rect.X = (int)Math.Floor((FPosition.X - (HitboxSize.X / 2)));
					rect.Y = (int)Math.Floor((FPosition.Y - HitboxSize.Y));
					rect.Width = (int)Math.Ceiling(HitboxSize.X);
					rect.Height = (int)Math.Ceiling(HitboxSize.Y);
				}
				else
				{
					rect.X = (int)Math.Floor((FPosition.X + HitboxOffset.X));
					rect.Y = (int)Math.Floor((FPosition.Y + HitboxOffset.Y));
					rect.Width = (int)Math.Ceiling(HitboxSize.X);
					rect.Height = (int)Math.Ceiling(HitboxSize.Y);
					if (PlayerDirection == -1)
					{
						rect.Offset(new Vector2((-1) * ((HitboxSize.X) + 2 * HitboxOffset.X), 0));
					}
				}
			}
			else
			{
				rect = new Rectangle(0, 0, 0, 0);
			}
			return rect;
		}
		/// <summary>
		/// No bounds are applied here; callers pass signed amounts.
		/// </summary>
		public void ChangeCorruption(float amount)
        {
			corruption += amount;
        }
		/// <summary>
		/// Subtracts juice and sprays particles. Enemy and car hits are scaled by room, capped at
		/// 50, may be absorbed or softened on a slug, and never leave juice between 0 and 4; other
		/// costs are subtracted as given. Quantity clamped to 4..25 sets the particle count, so a
		/// cost of 0 still emits 4 particles.
		/// </summary>
		private void LoseJuice(float Quantity, Vector2 Direction, bool ByEnnemy = false, float x_offset = 0.5f, float y_offset = 0.5f, bool ByCar = false)
		{
			if (ByEnnemy || ByCar)
			{
				HowMuchTimeThePlayerWasHurt++;
				// Room scaling is 0.3 + min(0.7, 0.04 * index): room 0 takes 30% of the hit, room
				// 5 takes 50%, and room 18 and beyond take the full amount.
				float QuantityToLose = Quantity * (0.3f + Math.Min(0.7f, ObjectRoom.index * 0.04f));
				if (QuantityToLose > 50)
				{
					QuantityToLose = 50;
				}
				// A slug hit that would take juice below 0 is absorbed entirely by catfood, which
				// is then used up.
				if (CurrentForm == PlayerForm.slug && juice - QuantityToLose < 0)
				{
					if (has_catfood)
					{
						has_catfood = false;
						HUD.CatfoodIcon.enabled = false;
						SoundEffectPlayer.Play(lose_saber, 1, 0);
						ObjectRoom.Particles.Add(new Debris(Hurtbox.Center.ToVector2(), ObjectRoom, catfood, new Vector2(-12 * PlayerDirection, -10), 1f, 30));
						return;
					}
					else if (QuantityToLose > 30 && juice - (QuantityToLose - 15) > 0)
					{
						// Otherwise, a hit above 30 that would leave juice above 0 if reduced by
						// 15 is cut to leave exactly 4. A weapon is also dropped: the only one
						// owned, or a random one when both are. For example, juice 25 and a scaled
						// hit of 35 give 25 - 20 = 5 > 0, so the hit becomes 21 and juice ends at
						// 4.
						QuantityToLose = juice - 4;
						if (has_saber || has_shotgun)
						{
							int quoi = 0;
							if (has_saber && !has_shotgun)
							{
								quoi = 0;
							}
							else if (!has_saber && has_shotgun)
							{
								quoi = 1;
							}
							else
							{
								quoi = r.Next(0, 2);
							}
							if (quoi == 0)
							{
								has_saber = false;
								HUD.SabreIcon.enabled = false;
								SoundEffectPlayer.Play(lose_saber, 1, 0);
								ObjectRoom.Particles.Add(new Debris(Hurtbox.Center.ToVector2(), ObjectRoom, PhysicalObject.saber, new Vector2(-12 * PlayerDirection, -10), 1f, 30));
							}
							else if (quoi == 1)
							{
								has_shotgun = false;
								HUD.ShotgunIcon.enabled = false;
								SoundEffectPlayer.Play(lose_saber, 1, 0);
								ObjectRoom.Particles.Add(new Debris(Hurtbox.Center.ToVector2(), ObjectRoom, PhysicalObject.shotgun, new Vector2(-12 * PlayerDirection, -10), 1f, 30));

							}

						}
					}
				}
				if (!float.IsNaN(QuantityToLose))
				{
					// Results strictly between 0 and 4 are raised to 4. Reaching 0 or below is
					// left for Update to turn into death.
					if (juice - QuantityToLose > 0 && juice - QuantityToLose < 4)
					{
						juice = 4;
					}
					else
					{
						juice -= QuantityToLose;
					}
				}
			}
			else
			{
				if (!float.IsNaN(Quantity))
				{
					juice -= Quantity;
				}
			}
			if (Quantity < 4)
			{
				Quantity = 4;
			}
			if (Quantity > 25)
			{
				Quantity = 25;
			}
			// Particles start at the hurtbox point given by the offsets, where 0.5 and 0.5 is the
			// centre, and fly along 1.3 * Direction with random jitter.
			for (int i = 0; i < Quantity; i++)
			{
				int vel = PhysicalObject.r.Next(-10, 11);
				ObjectRoom.Particles.Add(new JuiceParticle(Hurtbox.Location.ToVector2() + new Vector2(Hurtbox.Width * x_offset, Hurtbox.Height * y_offset), 1.3f * Direction + new Vector2(PhysicalObject.r.Next(-5, 6), PhysicalObject.r.Next(-10, 0)), ObjectRoom, 1, Loss: true));
			}
		}
		/// <summary>
		/// Plain subtraction with no scaling, rescue, particles or floor at 4.
		/// </summary>
		public void LoseJuicePublic(float Quantity)
        {
			juice -= Quantity;
        }
		/// <summary>
		/// Bump replaces the velocity, and a horizontal part with a square below 0.5 is set to 0.5.
		/// A roll becomes an air kick with vertical speed -8, facing away from the bump. An air
		/// kick is sent up at no less than 16.
		/// </summary>
		public void Bump(Vector2 Bump)
		{
			if (Bump.X * Bump.X < 0.5f)
			{
				Bump.X = 0.5f;
			}
			if (CurrentState == PlayerState.roll)
			{
				CurrentState = PlayerState.air_attack;
				Velocity.Y = -8;
				Velocity.X = Bump.X;
				LoseJuice(0.5f, new Vector2(-PlayerDirection, -3), false, 0.5f, 0.5f, false);
				if (Bump.X > 0)
				{
					PlayerDirection = -1;
				}
				else
				{
					PlayerDirection = 1;
				}
				return;
			}
			else if (CurrentState == PlayerState.air_attack)
			{
				Bump.Y = Math.Min(Bump.Y, -16);
				GameInput.QuitDoubleTapWaiting();
			}
			else if (CurrentState == PlayerState.crouch)
			{
				CurrentState = PlayerState.crouch;
				Velocity.Y = -16;
				Velocity.X = Bump.X / 2;
			}
			Velocity = Bump;
		}
		/// <summary>
		/// Called while the bar is full. Slug becomes human when the human hurtbox fits at the
		/// feet, gaining 5 juice and a 30-particle burst at speed 20. Human becomes shoot while
		/// shoot_upgrade runs, with no fit test; otherwise it becomes buff when the buff hurtbox
		/// fits, gaining 5 juice and a burst at speed 30. A full buff bar unlocks mask 3 if the
		/// worn sprite equals mask 0's.
		/// </summary>
		private void Upgrade()
		{
			if (CurrentForm == PlayerForm.slug)
			{
				GameInput.QuitDoubleTapWaiting();
				if (!world.CheckCollision(FeetPosition, human_hurtboxSize, true))
				{
					// Tutorial progress advances one step on the first transformation of each kind
					// and posts a notification.
					if (MaskGame.Save.Instance.unlocked_tutorial == 1)
					{
						MaskGame.Save.Instance.unlocked_tutorial = 2;
						MenuManager.Notifications.Add(new CustomNotification(Translator.Translate("new_tuto")));

					}
					transition = true;
					Invulnerability();
					juice += 5;
					CurrentForm = PlayerForm.human;
					CurrentState = PlayerState.slime_to_human;
					HurtboxSize = human_hurtboxSize;
					upgraded_once = true;
					for (int i = 0; i < 30; i++)
					{
						Vector2 vel = new Vector2(r.Next(-100, 101), r.Next(-100, 101));
						if (vel == Vector2.Zero)
						{
							vel = new Vector2(0, -1);
						}
						vel.Normalize();
						vel *= 20;
						ObjectRoom.Particles.Add(new JuiceParticle(Hurtbox.Center.ToVector2(), vel, ObjectRoom, 1, Loss: true));
					}
				}
			}
			else if (CurrentForm == PlayerForm.human)
			{
				if(shoot_upgrade > 0)
				{
					CurrentForm = PlayerForm.shoot;
					CurrentState = PlayerState.human_to_shoot;
				}
				else if (!world.CheckCollision(FeetPosition, buff_hurtboxSize, true))
				{
					if (MaskGame.Save.Instance.unlocked_tutorial == 2)
					{
						MaskGame.Save.Instance.unlocked_tutorial = 3;
						MenuManager.Notifications.Add(new CustomNotification(Translator.Translate("new_tuto")));
					}
					KatanaEnemiesHit = 0;
					transition = true;
					Invulnerability();
					juice += 5;
					CurrentForm = PlayerForm.buff;
					// A forward-moving unarmed human attack carries on as a buff attack, skipping
					// the transformation animation.
					if (CurrentState == PlayerState.attack && Velocity.X * PlayerDirection > 0 && !has_shotgun)
					{
						CurrentState = PlayerState.attack;
					}
					else
					{
						CurrentState = PlayerState.human_to_buff;
					}
					HurtboxSize = buff_hurtboxSize;
					GameInput.QuitDoubleTapWaiting();
					for (int i = 0; i < 30; i++)
					{
						Vector2 vel = new Vector2(r.Next(-100, 101), r.Next(-100, 101));
						if (vel == Vector2.Zero)
						{
							vel = new Vector2(0, -1);
						}
						vel.Normalize();
						vel *= 30;
						ObjectRoom.Particles.Add(new JuiceParticle(Hurtbox.Center.ToVector2(), vel, ObjectRoom, 1, Loss: true));
					}
				}
			}
			else if (CurrentForm == PlayerForm.buff)
			{
				GameInput.QuitDoubleTapWaiting();
				if(MaskSprite == new Mask(0).sprite)
				{
					Mask.UnlockMask(3);
					ChangeMask(3);
				}
			}
		}
		/// <summary>
		/// Called while the bar is empty. Human and shoot shrink to slug if the slug hurtbox fits,
		/// losing 2 juice; buff drops to human with no fit test, losing 5. A forward-moving human
		/// or shoot attack carries over as in Upgrade.
		/// </summary>
		private void Downgrade()
		{
			if (CurrentForm == PlayerForm.human)
			{
				if (!world.CheckCollision(FeetPosition, slime_hurtboxSize, true))
				{
					transition = true;
					Invulnerability();
					GameInput.QuitDoubleTapWaiting();
					juice -= 2;
					CurrentForm = PlayerForm.slug;
					if (CurrentState == PlayerState.attack && Velocity.X * PlayerDirection > 0)
					{
						CurrentState = PlayerState.attack;
					}
					else
					{
						CurrentState = PlayerState.human_to_slime;
					}
					HurtboxSize = slime_hurtboxSize;
					KatanaEnemiesHit = 0;
				}
			}
			else if (CurrentForm == PlayerForm.buff)
			{
				transition = true;
				Invulnerability();
				juice -= 5;
				CurrentForm = PlayerForm.human;
				CurrentState = PlayerState.buff_to_human;
				HurtboxSize = human_hurtboxSize;
				GameInput.QuitDoubleTapWaiting();
			}
			else if (CurrentForm == PlayerForm.shoot)
			{
				if (!world.CheckCollision(FeetPosition, slime_hurtboxSize, true))
				{
					transition = true;
					Invulnerability();
					juice -= 2;
					CurrentForm = PlayerForm.slug;
					if (CurrentState == PlayerState.attack && Velocity.X * PlayerDirection > 0)
					{
						CurrentState = PlayerState.attack;
					}
					else
					{
						CurrentState = PlayerState.human_to_slime;
					}
					HurtboxSize = slime_hurtboxSize;
					KatanaEnemiesHit = 0;
				}
			}
		}
		/// <summary>
		/// Puts the mask 500 px above the feet, inside the 800 px window where the unhabited branch
		/// of Update starts pulling it down.
		/// </summary>
		public void MaskFall()
        {
			MaskPosition = FeetPosition - new Vector2(0, 500);
		}
		/// <summary>
		/// Awards masks tied to the room index and returns false. The arrow mask needs a return to
		/// room 1 after reaching the last cumulative biome length. The peace, neutral and flank
		/// masks are checked two rooms past a biome boundary and are not given in purgatoire.
		/// </summary>
		public override bool CheckForRoomChange()
        {
			if(ObjectRoom.index > current_best_score)
            {
				current_best_score = ObjectRoom.index;
            }
			if (ObjectRoom.index == 1 && current_best_score >= world.CumulatedBiomesLength[world.CumulatedBiomesLength.Count - 1] && !arrow_mask_obtained)
			{
				Mask.UnlockMask(15);
				ChangeMask(15);
				arrow_mask_obtained = true;
			}
            // The peace mask also removes 1 corruption; the neutral mask resets corruption to 0.
            if (ObjectRoom.index == world.BiomesLength[0] +2 && world.KillCount == 0 && !peace_mask_obtained && !world.purgatoire)
            {
                Mask.UnlockMask(6);
                ChangeMask(6);
                peace_mask_obtained = true;
                ChangeCorruption(-1);
            }
            if (ObjectRoom.index == world.CumulatedBiomesLength[1] + 2 && world.InnocentHitCount == 0 && !neutral_mask_obtained && !world.purgatoire)
            {
                Mask.UnlockMask(23);
                ChangeMask(23);
                neutral_mask_obtained = true;
                corruption = 0;
            }
            if (ObjectRoom.index == world.CumulatedBiomesLength[1] + 2 && flanking && !flanking_mask_obtained && !world.purgatoire)
            {
                Mask.UnlockMask(43);
                ChangeMask(43);
                flanking_mask_obtained = true;
            }
			return false;
        }
        /// <summary>
        /// Flags the solids in the way of the next attack box with player_hit, then resolves
        /// movement. The vertical move against solid objects and the world comes first, then the
        /// horizontal one, and the hurtbox is updated after each axis.
        /// </summary>
        public override void CheckCollisions(World world)
		{
			// Velocity is rounded away from zero for the probes, so 0.2 tests 1 px and -0.2 tests
			// -1 px. Sub-pixel motion still detects contact.
			Vector2 CurrentVelocity = Velocity;
			if(CurrentVelocity.Y > 0)
            {
				CurrentVelocity.Y = (float)Math.Ceiling(CurrentVelocity.Y);
            }
			if(CurrentVelocity.X > 0)
            {
				CurrentVelocity.X = (float)Math.Ceiling(CurrentVelocity.X);
            }
			if(CurrentVelocity.Y < 0)
            {
				CurrentVelocity.Y = (float)Math.Floor(CurrentVelocity.Y);
            }
			if(CurrentVelocity.X < 0)
            {
				CurrentVelocity.X = (float)Math.Floor(CurrentVelocity.X);
            }
			Rectangle FutureHitBox = UpdateHitbox(FeetPosition + CurrentVelocity);
			// A slug idling or attacking while moving against its facing trims 20 px from the rear
			// and bottom of the probe box.
			if (CurrentForm == PlayerForm.slug)
			{
				if (CurrentState == PlayerState.attack || CurrentState == PlayerState.idle)
				{
					if(Velocity.X * PlayerDirection < 0)
                    {
						if(PlayerDirection == 1)
                        {
							FutureHitBox.X += 20;
							FutureHitBox.Width -= 20;
							FutureHitBox.Height -= 20;
                        }
						else
                        {
							FutureHitBox.Width -= 20;
							FutureHitBox.Height -= 20;
						}
                    }
				}
			}
			// During the first part of the human air kick, while SpriteFrames is at most 11, no
			// solid is flagged.
			if (CurrentForm == PlayerForm.human)
			{
				if(CurrentState == PlayerState.air_attack)
                {
					if(SpriteFrames <= 11)
                    {
						FutureHitBox = Rectangle.Empty;
                    }
                }
			}
			foreach (Room r in world.Rooms)
			{
				foreach(PhysicalObject obj in r.Stuff)
                {
					if(obj.is_solid && obj != this && FutureHitBox.Intersects(obj.Hurtbox))
                    {
						obj.player_hit = true;
                    }
                }
			}
			// Only the first vertical contact counts. The velocity is reflected by
			// GroundBounceFactor once, so 0 stops the body and 0.8 bounces it at 80%.
			groundcollision = false;
			foreach (Room r in world.Rooms)
			{
				foreach (PhysicalObject obj in r.Stuff)
				{
					if (!groundcollision && obj.is_solid && obj != this && obj.CheckCollision(Hurtbox, new Vector2(0, CurrentVelocity.Y)))
					{
						Velocity.Y = -GroundBounceFactor * Velocity.Y;
						groundcollision = true;
					}
				}
			}
			if (!groundcollision && world.CheckCollision(Hurtbox, new Vector2(0, CurrentVelocity.Y)))
			{
				Velocity.Y = -GroundBounceFactor * Velocity.Y;
				groundcollision = true;
			}
			FeetPosition.Y += Velocity.Y;
			Hurtbox.Y = (int)Math.Floor(FeetPosition.Y - HurtboxSize.Y);
			Hurtbox.Height = (int)Math.Floor(HurtboxSize.Y);
			// Horizontal blockers from objects and the world are collected. Moving right snaps to
			// the nearest left edge, otherwise to the nearest right edge, but only when that snap
			// is itself free.
			List<Rectangle> Hurtboxes = new List<Rectangle>();
			wallcollision = false;
			foreach (Room r in world.Rooms)
			{
				foreach (PhysicalObject obj in r.Stuff)
				{
					if (!wallcollision && obj.is_solid && obj != this && obj.CheckCollision(Hurtbox, new Vector2(CurrentVelocity.X, 0)))
					{
						Hurtboxes.Add(obj.Hurtbox);
					}
				}
			}
			Hurtboxes.AddRange(world.CheckCollisionReturnRectangles(Hurtbox, new Vector2(CurrentVelocity.X, 0)));
			if (Hurtboxes.Count > 0)
			{
				wallcollision = true;
				if (CurrentVelocity.X > 0)
				{
					Rectangle Nearest = Hurtboxes[0];
					foreach (Rectangle rec in Hurtboxes)
					{
						if (rec.Left < Nearest.Left)
						{
							Nearest = rec;
						}
					}
					if (!world.CheckCollision(Hurtbox, new Vector2(Nearest.Left - Hurtbox.Right, 0)))
					{
						FeetPosition.X += Nearest.Left - Hurtbox.Right;
					}
				}
				else
				{
					Rectangle Nearest = Hurtboxes[0];
					foreach (Rectangle rec in Hurtboxes)
					{
						if (rec.Right > Nearest.Right)
						{
							Nearest = rec;
						}
					}
					if (!world.CheckCollision(Hurtbox, new Vector2(Nearest.Right - Hurtbox.Left, 0)))
					{
						FeetPosition.X += Nearest.Right - Hurtbox.Left;
					}
				}
				// After a wall hit the speed is reversed, scaled by WallBounceFactor and then
				// still applied, so a factor of 0 leaves the player flush with the wall.
				Velocity.X = -Velocity.X * WallBounceFactor;
			}
			FeetPosition.X += Velocity.X;
			Hurtbox.X = (int)Math.Floor(FeetPosition.X - HurtboxSize.X / 2);
			Hurtbox.Width = (int)Math.Floor(HurtboxSize.X);


		}
		/// <summary>
		/// The first call reports a run type to the game-over menu: pacifist with no kills, neutral
		/// with no innocent hits, flank, or otherwise regular with the best room. It scatters 60
		/// collectible particles, drops any boxed object that fits, drops the mask and parks the
		/// body 10000 px up with no gravity or boxes. Later calls only keep the dead flags.
		/// </summary>
		private void Death()
		{
			if (death == false)
			{
				if (world.KillCount == 0)
				{
					MenuManager.GameOverMenu(ObjectRoom.index, World.RunType.pacifist);

				}
				else if (world.InnocentHitCount == 0)
				{
					MenuManager.GameOverMenu(ObjectRoom.index, World.RunType.neutral);
				}
				else if (flanking)
				{
					MenuManager.GameOverMenu(ObjectRoom.index, World.RunType.flank);
				}
				else
				{
					MenuManager.GameOverMenu(current_best_score, World.RunType.regular);
				}
				SoundEffectPlayer.Play(game_over, 1, 0);
				for (int i = 0; i < 60; i++)
				{
					Vector2 vel = new Vector2(r.Next(-100, 101), r.Next(-100, 101));
					if (vel == Vector2.Zero)
					{
						vel = new Vector2(0, -1);
					}
					vel.Normalize();
					vel *= 30;
					ObjectRoom.NewStuff.Add(new JuiceParticle(Hurtbox.Center.ToVector2(), vel, ObjectRoom, 1, Loss: false));
				}
				// A boxed object that would not fit at the feet stays in the box.
				if (BoxedObject != null)
				{
					BoxedObject.FeetPosition = FeetPosition;
					BoxedObject.UpdateHurtbox();
					if (!world.CheckCollision(BoxedObject.Hurtbox, Vector2.Zero, true))
					{
						Console.WriteLine("unboxed object " + BoxedObject.ID.ToString());
						ObjectRoom.NewStuff.Add(BoxedObject);
						BoxedObject.ObjectRoom = ObjectRoom;
						BoxedObject.Velocity = new Vector2(-3f * PlayerDirection, -10);
						BoxedObject.is_movable = true;
						if (BoxedObject.Gravity < 0.2f)
						{
							BoxedObject.Gravity = 1;

						}
						if (BoxedObject is Ennemy en)
						{
							en.direction = PlayerDirection;
						}
						BoxedObject = null;
					}
				}
				ObjectRoom.NewStuff.Add(new DroppedMask(FeetPosition, new Vector2(r.Next(-10, 10), r.Next(-20, -5)) * 1.2f, MaskSprite, ObjectRoom));

				HurtboxSize = new Vector2(0, 0);
				Hitbox = Rectangle.Empty;
				Hurtbox = Rectangle.Empty;
				FeetPosition.Y -= 10000;
				Gravity = 0;
				UpdateHurtbox();
			}
			death = true;
			CurrentForm = PlayerForm.dead;
		}
		/// <summary>
		/// Swaps the worn mask sprite and its draw offset for those of the given mask ID.
		/// </summary>
		public void ChangeMask(int ID, bool drop_previous = true)
		{
			MaskSprite = new Mask(ID).sprite;
			MaskSpriteOffset = new Mask(ID).MaskOffset;
		}
		/// <summary>
		/// Debug helper that the Conditional attribute removes from builds without DEBUG. It only
		/// sets juice, plus shoot_upgrade and a bar fullness of 2 for shoot, and never touches
		/// CurrentForm.
		/// </summary>
		[Conditional("DEBUG")]
		public void SetForm(PlayerForm form)
        {
            if (form == PlayerForm.slug)
            {
                juice = 30;
            }
            if (form == PlayerForm.human)
            {
                juice = JuiceBar.HumanRange.X + 15f;
            }
            if (form == PlayerForm.buff)
            {
                juice = JuiceBar.BuffRange.X + 15f;
            }
            if (form == PlayerForm.shoot)
            {
				shoot_upgrade = 30;
				juice = JuiceBar.BuffRange.X + 15f;
				JuiceBar.fullness = 2;
            }
        }
		/// <summary>
		/// Loads every shared asset and sets the hurtbox sizes. The constructor reads
		/// slime_hurtboxSize and the unhabited sprite, so this must run first.
		/// </summary>
		public static void LoadContent(ContentManager Content)
		{
            Jam = Content.Load<Effect>("effects/JamSpritesheet");
            jam_texture = Content.Load<Texture2D>("player/slime_texture");

			WingsSprite = new Sprite(3, 137, 140, 60, Content.Load<Texture2D>("player/wings"));

			unhabited = new Sprite(4, 181, 60, 85, Content.Load<Texture2D>("player/unhabited_juice"));
			slug_walk = new Sprite(4, 181, 60, 85, Content.Load<Texture2D>("player/maskrampantslide"));
			slug_idle = new Sprite(4, 181, 60, 150, Content.Load<Texture2D>("player/maskrampant_idle"), 1, true);
			slug_charge = new Sprite(4, 196, 60, 50, Content.Load<Texture2D>("player/maskrampant_charge"));
			slug_hold = new Sprite(2, 187, 60, 220, Content.Load<Texture2D>("player/maskrampant_hold"), 1, true);
			slug_rise = new Sprite(1, 200, 128, 220, Content.Load<Texture2D>("player/maskrampant_rise"), 1, true);
			slug_top = new Sprite(1, 200, 128, 80, Content.Load<Texture2D>("player/maskrampant_top"), 1, true);
			slug_fall = new Sprite(1, 200, 128, 220, Content.Load<Texture2D>("player/maskrampant_fall"), 1, true);
			slug_attack = new Sprite(3, 181, 60, 50, Content.Load<Texture2D>("player/maskramapant_attack"));
			slug_charge_attack = new Sprite(3, 181, 60, 40, Content.Load<Texture2D>("player/maskrampant_charge_attack"));
			slug_land = new Sprite(4, 151, 35, 50, Content.Load<Texture2D>("player/maskrampant_land"));
			slug_punch_down = new Sprite(1, 200, 128, 220, Content.Load<Texture2D>("player/maskrampant_punch_fall"), 1, true);

			slime_to_human = new Sprite(18, 161, 153, 60, Content.Load<Texture2D>("player/slime_to_human"));
			human_to_slime = new Sprite(6, 161, 153, 70, Content.Load<Texture2D>("player/human_to_slim"));

			human_walk = new Sprite(10, 129, 148, 100, Content.Load<Texture2D>("player/human_walk"), 1, true);
			human_bell = new Sprite(8, 129, 148, 125, Content.Load<Texture2D>("player/human_bell"), 1, true);

			human_to_bell = new Sprite(1, 129, 148, 150, Content.Load<Texture2D>("player/human_to_bell"), 1, true);

			human_idle2 = new Sprite(8, 129, 147, 110, Content.Load<Texture2D>("player/human_idle2"), 1, true);
			human_charge = new Sprite(2, 129, 148, 110, Content.Load<Texture2D>("player/human_charge_jump"));
			human_hold = new Sprite(6, 129, 148, 100, Content.Load<Texture2D>("player/human_hold"), 1, true);
			human_rise = new Sprite(1, 129, 198, 50, Content.Load<Texture2D>("player/human_rise"), 1, true);
			human_top = new Sprite(1, 129, 198, 100, Content.Load<Texture2D>("player/human_top"), 1, true);
			human_fall = new Sprite(2, 129, 198, 200, Content.Load<Texture2D>("player/human_fall"), 1, true);
			human_air_attack = new Sprite(3, 129, 198, 90, Content.Load<Texture2D>("player/human_air_attackl"));
			human_punch = new Sprite(2, 151, 113, 200, Content.Load<Texture2D>("player/human_punch"));
			human_charge_punch = new Sprite(16, 151, 120, 180, Content.Load<Texture2D>("player/human_charge_punch"));

			human_pet = new Sprite(12, 229, 148, 140, Content.Load<Texture2D>("player/human_pet"));

			human_saber = new Sprite(1, 269, 204, 100, Content.Load<Texture2D>("player/human_saber"));

			human_charge_saber = new Sprite(5, 270, 206, 250, Content.Load<Texture2D>("player/human_charge_saber"));

			human_after_saber = new Sprite(2, 270, 206, 110, Content.Load<Texture2D>("player/human_after_saber"));

			human_catch1 = new Sprite(3, 310, 156, 170, Content.Load<Texture2D>("player/human_catch1"));
			human_catch2 = new Sprite(3, 310, 156, 170, Content.Load<Texture2D>("player/human_catch2"));
			human_release = new Sprite(4, 164, 156, 250, Content.Load<Texture2D>("player/human_release"));

			human_to_buff = new Sprite(20, 208, 197, 50, Content.Load<Texture2D>("player/human_to_buff"));
			buff_to_human = new Sprite(7, 208, 254, 130, Content.Load<Texture2D>("player/buff_to_human"));

			buff_idle = new Sprite(8, 148, 154, 130, Content.Load<Texture2D>("player/buff_idle"), 1, true);
			buff_walk = new Sprite(10, 193, 172, 90, Content.Load<Texture2D>("player/buff_walk"), 1, true);
			buff_charge = new Sprite(3, 223, 197, 120, Content.Load<Texture2D>("player/buff_charge_jump"));
			buff_hold = new Sprite(2, 223, 197, 120, Content.Load<Texture2D>("player/buff_hold_jump"), 1, true);
			buff_roll = new Sprite(3, 223, 197, 80, Content.Load<Texture2D>("player/buff_roll"), 1, true);
			buff_raise = new Sprite(Content.Load<Texture2D>("player/buff_raise"));
			buff_top = new Sprite(Content.Load<Texture2D>("player/buff_top"));
			buff_fall = new Sprite(Content.Load<Texture2D>("player/buff_fall"));
			buff_kick = new Sprite(Content.Load<Texture2D>("player/buff_kick"));
			buff_recover = new Sprite(Content.Load<Texture2D>("player/buff_recover"));
			buff_hard_land = new Sprite(2, 223, 225, 150, Content.Load<Texture2D>("player/buff_hard_landt"));
			buff_punch = new Sprite(2, 247, 154, 100, Content.Load<Texture2D>("player/buff_punch"));
			buff_punch_recover = new Sprite(Content.Load<Texture2D>("player/buff_punch_recover"));
			buff_punch_before = new Sprite(Content.Load<Texture2D>("player/buff_punch_before"));
			buff_punch_smear = new Sprite(Content.Load<Texture2D>("player/buff_punch_smear"));
			buff_before_crouch = new Sprite(Content.Load<Texture2D>("player/buff_before_crouch"));
			buff_before_kick = new Sprite(Content.Load<Texture2D>("player/buff_kick_before"));
			buff_crouch = new Sprite(Content.Load<Texture2D>("player/buff_crouch"));
			buff_shotgun = new Sprite(2, 208, 154, 65, Content.Load<Texture2D>("player/buff_shotgun"));
			buff_gong = new Sprite(35, 303, 215, 110, Content.Load<Texture2D>("player/buff_gong"), 1, false, false, 0, 0, -137);
			slime_slide = Content.Load<SoundEffect>("player/slime_slide");
			slime_land = Content.Load<SoundEffect>("player/slime_land");
			slime_small_sound = Content.Load<SoundEffect>("player/slime_small_sound");
			woosh = Content.Load<SoundEffect>("player/woosh");
			getbit = Content.Load<SoundEffect>("player/getbit");
			bell = Content.Load<SoundEffect>("player/cloche");
			clap = Content.Load<SoundEffect>("player/clap");
			saber = Content.Load<SoundEffect>("player/saber_sound");
			lose_saber = Content.Load<SoundEffect>("weapons/lose_saber");
			shotgun = Content.Load<SoundEffect>("player/shotgun");
			jumplight = Content.Load<SoundEffect>("player/jump");
			// jumplight and jumpheavy load the same asset.
			jumpheavy = Content.Load<SoundEffect>("player/jump");
			bounce = Content.Load<SoundEffect>("player/bounce");
			fallheavy = Content.Load<SoundEffect>("player/fallheavy");
			gong = Content.Load<SoundEffect>("player/gong");
			game_over = Content.Load<SoundEffect>("music/game over");
			shoot_sound = Content.Load<SoundEffect>("player/4/shoot_sound");

			// Mask anchors in each sprite's pixel space, one per animation frame. DrawMask indexes
			// them by frameIndex, so an animated sprite needs at least as many entries as it has
			// frames.
			slime_to_human.MaskRelativePosition = new List<Vector2>
			{
				new Vector2(92, 97),
				new Vector2(90, 97),
				new Vector2(89, 98),

				new Vector2(87, 71),
				new Vector2(84, 11),
				new Vector2(80, 6),
				new Vector2(75, 1),
				new Vector2(73, 4),
				new Vector2(73, 4),
				new Vector2(73, 4),
				new Vector2(73, 4),
				new Vector2(73, 4),
				new Vector2(73, 4),
				new Vector2(73, 4),
				new Vector2(73, 4),
				new Vector2(73, 4),
				new Vector2(73, 4),
				new Vector2(73, 4),
				new Vector2(73, 4),

			};
			human_to_slime.MaskRelativePosition = new List<Vector2>
			{
				new Vector2(65, 18),
				new Vector2(72, 46),
				new Vector2(86, 69),
				new Vector2(97, 80),
				new Vector2(105, 88),
				new Vector2(117, 93),
			};

			human_charge.MaskRelativePosition = new List<Vector2>
			{
				new Vector2(58, 24),
				new Vector2(59, 31),
			};
			human_hold.MaskRelativePosition = new List<Vector2>
			{
				 new Vector2(58, 38),
				new Vector2(58, 40),
				new Vector2(58, 38),
				new Vector2(58, 40),
				new Vector2(58, 38),
				new Vector2(58, 40),
			};
			human_to_buff.MaskRelativePosition = new List<Vector2>
			{
				new Vector2(87, 14),
				new Vector2(87, 14),
				new Vector2(87, 14),
				new Vector2(87, 14),
				new Vector2(87, 14),
				new Vector2(87, 14),
				new Vector2(87, 14),
				new Vector2(87, 14),
				new Vector2(87, 14),
				new Vector2(87, 14),
				new Vector2(87, 14),
				new Vector2(87, 14),
				new Vector2(87, 14),
				new Vector2(87, 14),
				new Vector2(87, 14),
				new Vector2(87, 14),
				new Vector2(87, 14),
				new Vector2(87, 14),
				new Vector2(87, 14),
				new Vector2(87, 14),
			};

			buff_to_human.MaskRelativePosition = new List<Vector2>
			{
				new Vector2(88, 71),
				new Vector2(88, 74),
				new Vector2(88, 64),
				new Vector2(87, 73),
				new Vector2(90, 95),
				new Vector2(94, 102),
				new Vector2(98, 114),
			};

			slug_walk.MaskRelativePosition = new List<Vector2>
			{
				new Vector2(117, 6),
				new Vector2(117, 5),
				new Vector2(117, 4),
				new Vector2(117, 3),
			};
			slug_idle.MaskRelativePosition = new List<Vector2>
			{
				new Vector2(117, 3),
				new Vector2(117, 3),
				new Vector2(117, 3),
				new Vector2(117, 3),
			};
			slug_charge.MaskRelativePosition = new List<Vector2>
			{
				new Vector2(86, 5),
				new Vector2(84, 7),
				new Vector2(82,  10),
				new Vector2(82,  11),
			};
			slug_hold.MaskRelativePosition = new List<Vector2>
			{
				new Vector2(82, 11),
				new Vector2(83, 12),
			};
			slug_rise.MaskRelativePosition = new List<Vector2>
			{
				new Vector2(88, 19),
			};
			slug_top.MaskRelativePosition = new List<Vector2>
			{
				new Vector2(88, 19),
			};
			slug_fall.MaskRelativePosition = new List<Vector2>
			{
				new Vector2(86, 78),
			};
			slug_land.MaskRelativePosition = new List<Vector2>
			{
				new Vector2(117, -22),
				new Vector2(117, -22),
				new Vector2(117, -20),
				new Vector2(117, -15),
			};
			slug_attack.MaskRelativePosition = new List<Vector2>
			{
				new Vector2(40, 8),
				new Vector2(43, 8),
				new Vector2(45, 8),
			};
			slug_charge_attack.MaskRelativePosition = new List<Vector2>
			{
				new Vector2(98, 4),
				new Vector2(71, 4),
				new Vector2(42, 4),
			};
			slug_punch_down.MaskRelativePosition = new List<Vector2>
			{
				new Vector2(90, 2),
			};

			human_walk.MaskRelativePosition = new List<Vector2>
			{
				new Vector2(53, 7),
				new Vector2(55, 6),
				new Vector2(56, 2),
				new Vector2(57, 3),
				new Vector2(60, 6),
				new Vector2(63, 10),
				new Vector2(66, 12),
				new Vector2(67, 12),
				new Vector2(63, 8),
				new Vector2(58, 6),
			};
			human_to_bell.MaskRelativePosition = new List<Vector2>
			{
				new Vector2(59, 15),
			};
			human_bell.MaskRelativePosition = new List<Vector2>
			{
				 new Vector2(58, 10),
				new Vector2(55, 6),
				new Vector2(55, 5),
				new Vector2(67, 12),
				new Vector2(61, 5),
				new Vector2(60, 8),
				new Vector2(59, 8),
				new Vector2(58, 8),
			};
			human_idle2.MaskRelativePosition = new List<Vector2>
			{
				new Vector2(55, 7),
				new Vector2(55, 7),
				new Vector2(55, 7),
				new Vector2(55, 7),
				new Vector2(55, 7),
				new Vector2(55, 7),
				new Vector2(55, 7),
				new Vector2(55, 7),
			};
			human_rise.MaskRelativePosition = new List<Vector2>
			{
				new Vector2(63, 36),
			};
			human_top.MaskRelativePosition = new List<Vector2>
			{
				new Vector2(57, 39),
			};
			human_fall.MaskRelativePosition = new List<Vector2>
			{
				 new Vector2(50, 42),
				new Vector2(50, 41),
			};
			human_air_attack.MaskRelativePosition = new List<Vector2>
			{
				new Vector2(50, 41),
				new Vector2(50, 41),
				new Vector2(50, 41),
			};
			human_charge_punch.MaskRelativePosition = new List<Vector2>
			{
				new Vector2(74, -13),
				new Vector2(72, -13),
				new Vector2(67, -13),
				new Vector2(64, -14),
				new Vector2(58, -12),
				new Vector2(52, -11),
				new Vector2(50, -10),
				new Vector2(49, -9),
				new Vector2(49, -9),
				new Vector2(49, -9),
				new Vector2(49, -9),
				new Vector2(49, -9),
				new Vector2(49, -9),
				new Vector2(49, -9),
				new Vector2(49, -9),
				new Vector2(49, -9),
			};
			human_punch.MaskRelativePosition = new List<Vector2>
			{
				new Vector2(110, -21),
				new Vector2(94, -20),
			};
			human_pet.MaskRelativePosition = new List<Vector2>
			{
				 new Vector2(111, 8),
				new Vector2(114, 9),
				new Vector2(133, 18),
				new Vector2(153, 25),
				new Vector2(156, 29),
				new Vector2(148, 24),
				new Vector2(144, 23),
				new Vector2(148, 24),
				new Vector2(152, 26),
				new Vector2(123, 16),
				new Vector2(117, 12),
				new Vector2(113, 9),
			};
			human_saber.MaskRelativePosition = new List<Vector2>
			{
				new Vector2(140, 66),
			};
			human_after_saber.MaskRelativePosition = new List<Vector2>
			{
				new Vector2(162, 82),
				new Vector2(162, 82),
			};
			human_charge_saber.MaskRelativePosition = new List<Vector2>
			{
				new Vector2(145, 67),
				new Vector2(154, 71),
				new Vector2(157, 75),
				new Vector2(160, 77),
				new Vector2(161, 82),
			};

			human_catch1.MaskRelativePosition = new List<Vector2>
			{
				new Vector2(142, 10),
				new Vector2(130, 7),
				new Vector2(122, 7),
			};
			human_catch2.MaskRelativePosition = new List<Vector2>
			{
				new Vector2(193, 18),
				new Vector2(155, 12),
				new Vector2(141, 8),
			};
			human_release.MaskRelativePosition = new List<Vector2>
			{
				new Vector2(66, 15),
				new Vector2(71, 5),
				new Vector2(58, 3),
				new Vector2(66, 4),
			};
			buff_walk.MaskRelativePosition = new List<Vector2>
			{
				new Vector2(82, -24),
				new Vector2(82, -24),
				new Vector2(82, -23),
				new Vector2(82, -18),
				new Vector2(82, -11),

				new Vector2(82, -24),
				new Vector2(82, -24),
				new Vector2(82, -23),
				new Vector2(82, -18),
				new Vector2(82, -11),
			};
			buff_idle.MaskRelativePosition = new List<Vector2>
			{
				new Vector2(70, -30),
				new Vector2(70, -30),
				new Vector2(70, -30),
				new Vector2(70, -30),
				new Vector2(70, -30),
				new Vector2(70, -30),
				new Vector2(70, -30),
				new Vector2(70, -30),
			};
			buff_charge.MaskRelativePosition = new List<Vector2>
			{
				new Vector2(120, 52),
				new Vector2(151, 75),
				new Vector2(152, 78),
			};
			buff_hold.MaskRelativePosition = new List<Vector2>
			{
				new Vector2(153, 80),
				new Vector2(153, 80),
			};
			buff_roll.MaskRelativePosition = new List<Vector2>
			{
				new Vector2(141, 80),
				new Vector2(141, 80),
				new Vector2(141, 80),
			};
			buff_raise.MaskRelativePosition = new List<Vector2>
			{
				new Vector2(96, 33),
			};
			buff_top.MaskRelativePosition = new List<Vector2>
			{
				new Vector2(96, 33),
			};
			buff_fall.MaskRelativePosition = new List<Vector2>
			{
				new Vector2(96, 33),
			};
			buff_kick.MaskRelativePosition = new List<Vector2>
			{
				new Vector2(26, 75),
			};
			buff_recover.MaskRelativePosition = new List<Vector2>
			{
				new Vector2(124, 76),
			};
			buff_hard_land.MaskRelativePosition = new List<Vector2>
			{
				new Vector2(95, 161),
				new Vector2(95, 155),
			};
			buff_punch.MaskRelativePosition = new List<Vector2>
			{
				new Vector2(170, -15),
				new Vector2(185, -10),
			};
			buff_punch_recover.MaskRelativePosition = new List<Vector2>
			{
				new Vector2(120, -30),
			};
			buff_punch_before.MaskRelativePosition = new List<Vector2>
			{
				new Vector2(100, -20),
			};
			buff_punch_smear.MaskRelativePosition = new List<Vector2>
			{
				new Vector2(170, -15),
			};
			buff_crouch.MaskRelativePosition = new List<Vector2>
			{
				new Vector2(105, 30),
			};
			buff_before_crouch.MaskRelativePosition = new List<Vector2>
			{
				new Vector2(107, 50),
			};
			buff_before_kick.MaskRelativePosition = new List<Vector2>
			{
				new Vector2(46, 105),
			};
			buff_shotgun.MaskRelativePosition = new List<Vector2>
			{
				new Vector2(98, -26),
				new Vector2(83, -26),
			};
			buff_gong.MaskRelativePosition = new List<Vector2>
			{
				new Vector2(124, 38),
				new Vector2(124, 40),
				new Vector2(125, 56),
				new Vector2(127, 25),
				new Vector2(135, 19),
				new Vector2(139, 33),
				new Vector2(133, 55),
				new Vector2(128, 63),
				new Vector2(125, 56),
				new Vector2(127, 25),
				new Vector2(135, 19),
				new Vector2(139, 33),
				new Vector2(133, 55),
				new Vector2(128, 63),
				new Vector2(125, 56),
				new Vector2(127, 25),
				new Vector2(135, 19),
				new Vector2(139, 33),
				new Vector2(135, 54),
				new Vector2(125, 58),
				new Vector2(136, 31),
				new Vector2(136, 27),
				new Vector2(133, 27),
				new Vector2(130, 27),
				new Vector2(128, 28),
				new Vector2(127, 29),
				new Vector2(122, 29),
				new Vector2(103, 27),
				new Vector2(105, 27),
				new Vector2(108, 27),
				new Vector2(225, 88),
				new Vector2(215, 78),
				new Vector2(191, 74),
				new Vector2(175, 67),
				new Vector2(140, 51),
			};


			// Hurtbox sizes per form; shoot uses the same size as human.
			slime_hurtboxSize = new Vector2(80, 50);
			human_hurtboxSize = new Vector2(60, 110);
			buff_hurtboxSize = new Vector2(90, 115);
			shoot_hurtboxSize = new Vector2(60, 110);

			shoot_idle = new Sprite(3, 114, 199, 250, Content.Load<Texture2D>("player/4/idle"), 1, true);
			shoot_walk = new Sprite(2, 280, 276, 110, Content.Load<Texture2D>("player/4/to_right"));
			shoot_walk2 = new Sprite(2, 280, 276, 110, Content.Load<Texture2D>("player/4/to_right2"));
			shoot_charge_jump = new Sprite(2, 280, 276, 100, Content.Load<Texture2D>("player/4/charge_jump"));
			shoot_hold = new Sprite(2, 280, 276, 150, Content.Load<Texture2D>("player/4/hold_jump"), 1, true );
			human_to_shoot = new Sprite(12, 147, 154, 60, Content.Load<Texture2D>("player/4/human_to_shoot"), 1, true);
			shoot_shoot = new Sprite(3, 147, 160, 70, Content.Load<Texture2D>("player/4/shoot"));
			shoot_rise = new Sprite(Content.Load<Texture2D>("player/4/rise"));
			shoot_fall = new Sprite(Content.Load<Texture2D>("player/4/fall"));
			shoot_roll1 = new Sprite(Content.Load<Texture2D>("player/4/roll1"));
			shoot_roll2 = new Sprite(Content.Load<Texture2D>("player/4/roll2"));
			shoot_air_shoot = new Sprite(2, 147, 160, 110, Content.Load<Texture2D>("player/4/air_shoot"));
			shoot_idle.MaskRelativePosition = new List<Vector2>
			{
				new Vector2(47, 8),
				new Vector2(48, 15),
				new Vector2(47, 6),
			};
			shoot_walk.MaskRelativePosition = new List<Vector2>
			{
				new Vector2(157, 94),
				new Vector2(139, 88),
			};
			// shoot_walk2 shares shoot_walk's list object, so a change to one shows in both.
			shoot_walk2.MaskRelativePosition = shoot_walk.MaskRelativePosition;
			shoot_charge_jump.MaskRelativePosition = new List<Vector2>
			{
				new Vector2(128, 90),
				new Vector2(128, 121),
			};
			shoot_hold.MaskRelativePosition = new List<Vector2>
			{
				new Vector2(128, 155),
				new Vector2(128, 157),
			};
			human_to_shoot.MaskRelativePosition = new List<Vector2>
			{
				new Vector2(64, -31),
				new Vector2(64, -31),
				new Vector2(64, -31),
				new Vector2(64, -31),
				new Vector2(64, -31),
				new Vector2(64, -31),
				new Vector2(64, -31),
				new Vector2(64, -31),
				new Vector2(64, -31),
				new Vector2(64, -31),
				new Vector2(64, -31),
				new Vector2(64, -31),
			};
			shoot_shoot.MaskRelativePosition = new List<Vector2>
			{
				new Vector2(53, -13),
				new Vector2(44, -25),
				new Vector2(47, -28),
			};
			shoot_rise.MaskRelativePosition = new List<Vector2>
			{
				new Vector2(51, -37),
			};
			shoot_fall.MaskRelativePosition = new List<Vector2>
			{
				new Vector2(77, 8),
			};
			shoot_roll2.MaskRelativePosition = new List<Vector2>
			{
				new Vector2(82, 40),
			};
			shoot_roll1.MaskRelativePosition = new List<Vector2>
			{
				new Vector2(82, 40),
			};
			shoot_air_shoot.MaskRelativePosition = new List<Vector2>
			{
				new Vector2(87, -11),
				new Vector2(100, 20),
			};
		}
	}
}
