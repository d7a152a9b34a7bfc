/*
 * Short-lived fragments that fly, bounce and fade, then queue themselves into their room's
 * RemovedParticles. Two constructors make moving debris from a sprite or a texture. The third
 * makes motionless, non-physical debris that can be told not to fade. Each Update fades or expires
 * the fragment, applies gravity and ground friction, and snaps tiny speeds to zero. It then moves
 * through CheckCollisions, which bounces physical debris off world geometry only.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MaskUp.Shared
{
	public class Debris : PhysicalObject
	{
		int DisplayFrames;
		bool physical;

		bool no_fadeout;

		public Debris(Vector2 Spawn, Room SpawnRoom, Sprite sprite, Vector2 Angle, float Gravity, int DisplayFrames = 40, bool physical = true) : base (SpawnRoom, new Vector2(15, 15), Spawn, true)
		{
			this.DisplayFrames = DisplayFrames;
			this.physical = physical;
			CurrentSprite = new Sprite(sprite);
			Velocity = Angle;
			this.Gravity = Gravity;
			// Each wall hit reverses horizontal speed and halves it, so 8 becomes -4.
			WallBounceFactor = 0.5f;
		}

		public Debris(Vector2 Spawn, Room SpawnRoom, Texture2D texture, Vector2 Angle, float Gravity, int DisplayFrames = 40, bool physical = true) : base(SpawnRoom, new Vector2(15, 15), Spawn, true)
		{
			no_fadeout = false;
			this.physical = physical;
			this.DisplayFrames = DisplayFrames;
			CurrentSprite = new Sprite(texture, new Rectangle((int)Spawn.X, (int)Spawn.Y, 40, 40));
			Velocity = Angle;
			this.Gravity = Gravity;
			WallBounceFactor = 0.5f;
		}

		public Debris(Vector2 Spawn, Room SpawnRoom, Sprite sprite, int DisplayFrames, bool no_fadout = false) : base(SpawnRoom, new Vector2(15, 15), Spawn, true)
		{
			this.DisplayFrames = DisplayFrames;
			physical = false;
			CurrentSprite = new Sprite(sprite);
			CurrentSprite.opacity = 0.1f;
			no_fadeout = no_fadout;
			Velocity = Vector2.Zero;
		}

		public override void Update(GameTime gameTime, World world, Player player)
		{
			if (!no_fadeout)
			{
				// Opacity drops 0.1 per frame once lifetime passes DisplayFrames - 10. From
				// opacity 1 it reaches zero after ten frames, so with the default 40 the fragment
				// vanishes around lifetime 40.
				if (lifetime > DisplayFrames - 10)
				{
					CurrentSprite.opacity -= 0.1f;
				}


				if (CurrentSprite.opacity <= 0)
				{
					ObjectRoom.RemovedParticles.Add(this);
				}
			}
			else
			{	
				// Opacity is forced back to full every frame, which overrides the 0.1 set by the
				// motionless constructor. Removal then depends only on lifetime.
				CurrentSprite.opacity = 1f;
				if (lifetime > DisplayFrames)
				{
					ObjectRoom.RemovedParticles.Add(this);
				}
			}
			
			
			
			lifetime += 1;

			// SpriteFrames counts the consecutive frames the same sprite instance has been shown,
			// and restarts at 0 on any swap.
			if (PreviousSprite == CurrentSprite)
			{
				SpriteFrames += 1;
			}
			else
			{
				SpriteFrames = 0;
			}
			CurrentSprite.UpdateFrame(gameTime);
			PreviousSprite = CurrentSprite;
			if (IsOnGround(world) && physical)
			{
				Velocity.X *= GroundFactor;
			}

			ApplyForce(new Vector2(0, Gravity));

			// Each squared component is compared with XTreshold. With XTreshold 0.01, any
			// component whose magnitude is under 0.1 becomes zero.
			if (Velocity.X * Velocity.X < XTreshold)
			{
				Velocity.X = 0;
			}
			if (Velocity.Y * Velocity.Y < XTreshold)
			{
				Velocity.Y = 0;
			}

			// Once motionless, the fragment still re-checks contact every tenth frame, at lifetime
			// 1, 11, 21 and so on, because lifetime is already incremented here.
			if (Velocity != Vector2.Zero ||  lifetime % 10 == 1)
			{
				CheckCollisions(world);
			}

			if (!is_particle)
			{
				CheckForRoomChange();
			}
		}

		public override void CheckCollisions(World world) //checks physical objects based on their hurtbox, so the debris doesn't end up in the wall
		{
			// Non-physical debris ignores all geometry and just drifts by its velocity.
			if (!physical)
			{
				FeetPosition += Velocity;
			}
			else
			{ 
				// The probe velocity is rounded away from zero, so 0.3 becomes 1 and -2.4 becomes
				// -3. A slow fragment still tests at least one full pixel ahead.
				Vector2 LocalVelocity = Velocity;
				if (LocalVelocity.Y > 0)
				{
					LocalVelocity.Y = (float)System.Math.Ceiling(LocalVelocity.Y);
				}

				if (LocalVelocity.X > 0)
				{
					LocalVelocity.X = (float)System.Math.Ceiling(LocalVelocity.X);
				}

				if (LocalVelocity.Y < 0)
				{
					LocalVelocity.Y = (float)System.Math.Floor(LocalVelocity.Y);
				}

				if (LocalVelocity.X < 0)
				{
					LocalVelocity.X = (float)System.Math.Floor(LocalVelocity.X);
				}
				//VERTICAL

				groundcollision = false; //vertical checks
				if (!groundcollision)
				{
					if (world.CheckCollision(Hurtbox, new Vector2(0, LocalVelocity.Y)))
					{
						groundcollision = true;
					}
				}

				if (groundcollision)
				{
					// The fragment still moves by the reversed, damped velocity on this same
					// frame.
					Velocity.Y = -GroundBounceFactor * Velocity.Y;
				}


				FeetPosition.Y += Velocity.Y;

				// The hurtbox is rebuilt before the horizontal test, so that test starts from the
				// new vertical position. The bottom edge sits on FeetPosition and the box is
				// centred horizontally on it.
				Hurtbox.Y = (int)System.Math.Floor(FeetPosition.Y - HurtboxSize.Y);
				Hurtbox.Height = (int)System.Math.Floor(HurtboxSize.Y);

				//HORIZONTAL

				wallcollision = false;
				if (!wallcollision)
				{
					if (world.CheckCollision(Hurtbox, new Vector2(LocalVelocity.X, 0)))
					{
						wallcollision = true;
					}
				}

				if (wallcollision)
				{
					Velocity.X = -WallBounceFactor * Velocity.X;
				}

				FeetPosition.X += Velocity.X;

				Hurtbox.X = (int)System.Math.Floor(FeetPosition.X - (HurtboxSize.X / 2));
				Hurtbox.Width = (int)System.Math.Floor(HurtboxSize.X);
			}
		}
	}
}
