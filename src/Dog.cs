/*
 * An enemy that hops after the player. It waits idle until the player enters its view field, jumps
 * toward them, and on landing keeps hopping while the player is still in view. A ringing bell
 * widens that view. If the bell rings while the dog is touching the player, the player switches to
 * the pet state facing the dog and the dog is removed without a base update. Kills count toward
 * world.EnnemiesKilled[2].
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System;

namespace MaskUp.Shared
{
	class Dog : Ennemy
	{
		public Dog(Vector2 Spawn, Room ObjectRoom) : base(ObjectRoom, new Vector2(60, 80), Spawn, -1, 2)
		{
			idle = new Sprite(dog_idle);
			rise = new Sprite(dog_rise);
			top = new Sprite(dog_top);
			fall = new Sprite(dog_fall);
			walk = new Sprite(dog_run);
			hit_air = new Sprite(dog_knocked);
			ground = new Sprite(dog_ground);

			hitted = dog_hitted;
			// Gravity 1.1 and a 0.95 ground factor give heavy, short hops that slide briefly after
			// landing.
			Gravity = 1.1f;
			XTreshold = 0.01f;
			GroundFactor = 0.95f;
			getbackup_time = 800;


			CurrentSprite = idle;

			life_value = HUMAN_VALUE;
		}


		public override void Update(GameTime gameTime, World world, Player player)
		{
			// The dog never deals contact damage, since its hitbox is cleared every frame.
			Hitbox = Rectangle.Empty;
			// The normal view spans 300 pixels either side and from 500 above to 300 below the
			// feet. While the bell rings it becomes 1000×1000, reaching 600 above.
			ViewField = new Rectangle((int)this.FeetPosition.X - 300, (int)this.FeetPosition.Y - 500, 600, 800);
			if (player.IsRingingBell(25))
			{
				ViewField = new Rectangle((int)this.FeetPosition.X - 500, (int)this.FeetPosition.Y - 600, 1000, 1000);
			}
			switch (enemyState)
			{
				case EnemyState.walk:
					{
						// Between hops the dog stays on the same sprite for more than 3 frames.
						if (SpriteFrames > 3)
						{
							Jump(player);
						}
						break;
					}
					
					
				case EnemyState.idle:
					{
						if (player.Hurtbox.Intersects(ViewField))
						{
							Jump(player);
						}
						break;
					}
					
				case EnemyState.jump:
					{
						
						if (IsOnGround(world))
						{
							if (player.Hurtbox.Intersects(ViewField))
							{
								enemyState = EnemyState.walk;
							}else
							{ 
								enemyState = EnemyState.idle;
							}

						}else
						{
							// A jump stopped sideways, for example by a wall, keeps pushing by 1
							// per frame in the direction fixed at takeoff.
							if(Velocity.X == 0)
							{
								ApplyForce(new Vector2(direction, 0));
							}
						}
						
						break;
					}
			}

			
			Rectangle hitbox = Hurtbox;
			// The hurtbox is pushed ahead by twice the velocity, so petting starts just before
			// actual contact.
			hitbox.Offset(Velocity * 2);
			if (hitbox.Intersects(player.Hurtbox) && player.IsRingingBell(8))
			{
				player.CurrentState = Player.PlayerState.pet;
				// Facing is the sign of the horizontal gap; 0 happens when the two are aligned and
				// is replaced by 1.
				player.PlayerDirection = Math.Sign(Hurtbox.X - player.Hurtbox.X);
				if (player.PlayerDirection == 0)
				{
					player.PlayerDirection = 1;
				}
				ObjectRoom.RemovedStuff.Add(this);
				return;
			}

			base.Update(gameTime, world, player);
		}

		public override void Draw(SpriteBatch spriteBatch)
		{
			
			base.Draw(spriteBatch);
		}


		private void Jump(Player player)
		{
			Bark();

			// A player more than 80 pixels above gets a tall, narrow jump (1.5, -25); otherwise
			// the dog makes a low, long jump (4, -15). Direction is 0 when exactly aligned.
			if (player.FeetPosition.Y - FeetPosition.Y < -80)
			{
				direction = Math.Sign(player.FeetPosition.X - FeetPosition.X);
				ApplyForce(new Vector2(direction * 1.5f, -25));
				enemyState = EnemyState.jump;
			}
			else
			{
				direction = Math.Sign(player.FeetPosition.X - FeetPosition.X);
				ApplyForce(new Vector2(direction * 4, -15));
				enemyState = EnemyState.jump;
			}
		}

		public override void OnDeath(World world)
		{
			world.EnnemiesKilled[2] += 1;
		}

		private void Bark()
		{
			// Each of the three barks ends up with a one-in-three chance: 1/3 for bark1, then 2/3
			// × 1/2 each for bark2 and bark3.
			if (r.Next(0, 3) == 1) //1/3 chance
			{
				SoundEffectPlayer.Play(bark1, 1f, 0);
			}else
			{
				if (r.Next(0, 2) == 0) //1/2 chance
				{
					SoundEffectPlayer.Play(bark2, 1f, 0);
				}
				else
				{
					SoundEffectPlayer.Play(bark3, 1f, 0);
				}
			}
		}
	}
}
