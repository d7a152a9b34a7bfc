/*
 * A traffic light that cycles red → green → orange → red on frame counters. While it is red, it
 * spawns a Car on its facing side when the player or a moving enemy passes through it. LoadContent
 * must run before any constructor, because the constructor builds each instance's sprites from the
 * static ones. Each Update advances the state, shows the matching sprite, restarts its animation
 * on a change, then calls base.Update.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Runtime.CompilerServices;

namespace MaskUp.Shared
{
	public class StopLight : PhysicalObject
	{
		public LightState lightstate;
		public enum LightState
		{
			green,
			orange,
			red
		}
		/// <summary>
		/// Shared templates. Each instance builds its own sprites from them with new Sprite(...),
		/// so that setting direction affects only that light.
		/// </summary>
		private static Sprite Red;
		private static Sprite Green;
		private static Sprite Orange;

		private static Sprite RedBig;
		private static Sprite OrangeBig;
		private static Sprite GreenBig;

		private Sprite red;
		private Sprite green;
		private Sprite orange;
		public static SoundEffect red_sound;
		public static SoundEffect green_sound;
		public static SoundEffect car_sound;

		public static Sprite car_jump;
		public static Sprite car_particle;


		/// <summary>
		/// Frames spent in the current light state, reset to 0 on each change.
		/// </summary>
		private int light_frames;
		/// <summary>
		/// Counts down after a car spawns; while it is above zero no new car can spawn, which
		/// limits cars to one per 40 frames.
		/// </summary>
		private int cooldown_frames;
		/// <summary>
		/// The negated constructor direction, so the default -1 gives 1. Cars spawn 150 units along
		/// it, and triggering movement must go along it.
		/// </summary>
		public int LightDirection;

        public static void LoadContent(ContentManager Content)
        {
			
			car_jump = new Sprite(8, 267, 163, 30, Content.Load<Texture2D>("car_jump"), 1, false, false, 1, 0, 0);
			car_particle = new Sprite(Content.Load<Texture2D>("car_particle"), 1, 1);


			Red = new Sprite(2, 55, 246, 100, Content.Load<Texture2D>("stoplight_red"), 1, false, false, 1, 0, 0);
			Green = new Sprite(Content.Load<Texture2D>("stoplight_green"), 1, 1);
			Orange = new Sprite(Content.Load<Texture2D>("stoplight_orange"), 1, 1);
			RedBig = new Sprite(2, 55, 400, 100, Content.Load<Texture2D>("stoplight_red_big"), 1, false, false, 1, 0, 0);
			GreenBig = new Sprite(Content.Load<Texture2D>("stoplight_green_big"), 1, 1);
			OrangeBig = new Sprite(Content.Load<Texture2D>("stoplight_orange_big"), 1, 1);
			car_sound = Content.Load<SoundEffect>("car");
			red_sound = Content.Load<SoundEffect>("fire2");
			green_sound = Content.Load<SoundEffect>("fire1");
		}
		/// <summary>
		/// Any size other than 1 uses the big sprites and the taller 43×390 box.
		/// </summary>
		public StopLight(Vector2 SpawnPosition, Room SpawnRoom, int direction = -1, int size = 1, bool movible = true) 
			:base(SpawnRoom, size == 1 ? new Vector2(43, 235) : new Vector2(43, 390), SpawnPosition, false)
		{

			is_movable = movible;
			LightDirection = -1 * direction;
			// Every light starts red, and its timer starts from zero.
			lightstate = LightState.red;
			

			if (size == 1)
			{
				red = new Sprite(Red);
				orange = new Sprite(Orange);
				green = new Sprite(Green);
			}
			else
			{
				red = new Sprite(RedBig);
				orange = new Sprite(OrangeBig);
				green = new Sprite(GreenBig);
			}
			Gravity = 0.9f;
			red.direction = LightDirection;
			green.direction = LightDirection;
			orange.direction = LightDirection;
			CurrentSprite = red;
			PreviousSprite = red;
			CurrentSprite.direction = -direction;

		}
		public override void Update(GameTime gameTime, World world, Player player)
		{
			// Because the counter goes up before the checks, red lasts 151 frames, green 101 and
			// orange 61 before each switch.
			light_frames++;
			if (cooldown_frames > 0)
			{
				cooldown_frames--;
			}
			PreviousSprite = CurrentSprite;
			switch (lightstate)
			{
				case LightState.red:
					if (light_frames > 150)
					{
						lightstate = LightState.green;
						light_frames = 0;
						// The change sound plays only if the player is in the same room or within
						// 500 units.
						if (ObjectRoom == player.ObjectRoom || (FeetPosition - player.FeetPosition).Length() < 500f)
						{
							SoundEffectPlayer.Play(green_sound, 1, 0);
						}
					}
					else
					{
						// The player triggers a car when facing the light's direction or rolling,
						// moving along it, and at a height inside the hurtbox. The player must
						// also either have a centre inside the hurtbox or have crossed the light's
						// X this frame. For foot X 500, centre X 505 and velocity 10, the offsets
						// are +5 now and -5 a step back, so the sign product is -1 and the player
						// has crossed.
						if (cooldown_frames == 0
							&& (player.PlayerDirection == LightDirection || player.CurrentState == Player.PlayerState.roll)
							&& player.Velocity.X * LightDirection > 0
							&& (Hurtbox.Contains(player.Hurtbox.Center.ToVector2())
								|| Math.Sign(player.Hurtbox.Center.X - FeetPosition.X) * Math.Sign(player.Hurtbox.Center.X - player.Velocity.X - FeetPosition.X) == -1)
							&& Hurtbox.Contains(new Vector2(FeetPosition.X, player.Hurtbox.Center.Y)))
						{
							ObjectRoom.NewStuff.Add(new Car(FeetPosition + new Vector2(150 * LightDirection, 0f), ObjectRoom));
							cooldown_frames = 40;
							SoundEffectPlayer.Play(car_sound, 1, 0);
							// The break leaves the first switch, which skips the enemy scan this
							// frame; the sprite switch below still runs.
							break;
						}
						// Scans enemies in every room. Because cooldown is checked per object, at
						// most one car spawns per frame.
						foreach (Room room in world.Rooms)
						{
							foreach (PhysicalObject obj in room.Stuff)
							{
								if (obj is Ennemy && obj.Velocity.X * LightDirection > 0 && Hurtbox.Contains(obj.Hurtbox.Center) && cooldown_frames == 0)
								{
									ObjectRoom.NewStuff.Add(new Car(FeetPosition + new Vector2(150 * LightDirection, 0f), ObjectRoom));
									cooldown_frames = 40;
									SoundEffectPlayer.Play(car_sound, 1, 0);
								}
							}
						}
					}

					break;


				case LightState.orange:
					if (light_frames > 60)
					{
						lightstate = LightState.red;
						light_frames = 0;
						if (ObjectRoom == player.ObjectRoom || (FeetPosition - player.FeetPosition).Length() < 500f)
						{
							SoundEffectPlayer.Play(red_sound, 1, 0);
						}

					}

					break;


				case LightState.green:
					if (light_frames > 100)
					{
						lightstate = LightState.orange;
						light_frames = 0;
					}

					break;
			}
			switch (lightstate)
			{
				case LightState.red:
					CurrentSprite = red;
					break;
				case LightState.orange:
					CurrentSprite = orange;
					break;
				case LightState.green:
					CurrentSprite = green;
					break;

			}
			// The animation restarts only on a state change, so a steady light keeps animating
			// without jumps.
			if (PreviousSprite != CurrentSprite) { CurrentSprite.ResetAnimation(); }
			CurrentSprite.UpdateFrame(gameTime);
			base.Update(gameTime, world, player);
		}
		public override void Draw(SpriteBatch spriteBatch)
		{
			base.Draw(spriteBatch);

		}
	}
}
