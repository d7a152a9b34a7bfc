/*
 * A machine that holds one object and releases it once Price units of juice have been sucked in.
 * While unpaid, each Update pulls nearby JuiceParticle objects toward itself, consumes those
 * reaching its intake, and drains a player standing below it by spawning particles on a shrinking
 * cooldown. When Juice reaches Price, the held object is placed and queued into the room exactly
 * once, guarded by gave_object. ActualCollisionRectangle is assigned only in CheckCollisions, so
 * Update builds its detection zone from the most recent such call. Draw shows the fill level, the
 * tilted price and the object's icon.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MaskUp.Shared
{
	public class Dispenser : PhysicalObject
	{
		public PhysicalObject DispensedObject; //the object it contains

		Rectangle JuiceAspiration; //zone for aspirating juice
		Rectangle ActualCollisionRectangle;
		Rectangle JuiceDetection;
		public int Price;
		int Juice; //the current amount of juice
		public Sprite ObjectIcon; //the icon of the contained object


		public Sprite LocalAspirationSprite;
		int AspirationCD;
		int CurrentCD;
		public bool aspiring;

		public bool gave_object;
		public bool outside_of_shop;

		public Vector2 StuffSpawn;

		public Dispenser(Room SpawnRoom, Vector2 Position, PhysicalObject Object, int Price, Vector2 StuffSpawn, Sprite ObjectIcon = null, bool already_gave = false) : base(SpawnRoom, new Vector2(93, 170), Position, false)
		{
			this.StuffSpawn = StuffSpawn;
			CurrentSprite = DispenserSprite;
			DispensedObject = Object;

			LocalAspirationSprite = new Sprite(PhysicalObject.AspirationSprite);

			gave_object = already_gave;
			// The held object belongs to no room until it is dispensed.
			if (!gave_object)
			{
				this.DispensedObject.ObjectRoom = null;
			}

			if(ObjectIcon == null)
			{
				this.ObjectIcon = Dispenser.GetIcon(Object);
			}
			else
			{
				this.ObjectIcon = ObjectIcon;
			}

			// Every icon is set to scale 1 except a SecretMask's, which is taken directly from the
			// mask's current sprite.
			if(DispensedObject is not SecretMask)
				this.ObjectIcon.UpdateScale(1);

			Juice = 0;
			this.Price = Price;
			Gravity = 1;
			AspirationCD = 0;
			// This 60-pixel intake only lasts until the first Update, which rebuilds it 150 pixels
			// tall after movement.
			JuiceAspiration = Hurtbox;
			JuiceAspiration.Height = 60;
			JuiceAspiration.Y += 0;

			aspiring = false;
		}

		public override void Update(GameTime gameTime, World world, Player player)
		{
			// The collision rectangle is the 170-pixel hurtbox extended 230 downward, 400 pixels
			// in total. Detection covers rows 100 to 400 below the hurtbox top.
			JuiceDetection = ActualCollisionRectangle;
			JuiceDetection.Y += 100;
			JuiceDetection.Height -= 100;

			// Cleared every frame and set again by any suction below, so the aspirating sprite and
			// its animation only run while something is being pulled in.
			aspiring = false;

			if (AspirationCD > 0)
			{
				AspirationCD -= 1;
			}
			if (Juice < Price) //when not enough juice
			{
				foreach (Room r in world.Rooms)
				{
					foreach (PhysicalObject o in r.Stuff)
					{
						// Particles in every room are scanned, not only this dispenser's room;
						// particles flagged Loss are never pulled.
						if ((o is JuiceParticle p) && (JuiceDetection.Contains(o.Hurtbox.Center.ToVector2())))
						{
							if (!p.Loss)
							{
								aspiring = true;
								p.Aspired = true;
								o.Velocity /= 3;
								// Speed is cut to a third, then a force of 6 points the particle
								// at a spot 450 pixels above FeetPosition, so particles curve
								// upward into the machine.
								o.ApplyForce(6 * Vector2.Normalize(FeetPosition - new Vector2(0, 450) - o.FeetPosition));

								if (JuiceAspiration.Contains(o.Hurtbox.Center.ToVector2()))
								{
									o.ObjectRoom.RemovedStuff.Add(o);
									// Pitch rises as the machine fills. With Price 10 it is 0 at
									// Juice 0 and 0.25 at Juice 5.
									SoundEffectPlayer.Play(Player.getbit, 1f, 0.5f - 0.5f * (Price - Juice)/Price);
									// Several particles can arrive in one frame, so Juice is
									// capped at Price here.
									if(Juice < Price)
									Juice += 1;
								}
							}
						}
					}
				}
				// A slow player (under 3) is tugged toward a point 10 pixels left of FeetPosition
				// and slightly upward, a faster one (under 6) is braked by 20%, and a quicker one
				// is only drained.
				if (JuiceDetection.Contains(player.Hurtbox.Center.ToVector2()))
				{
					if (System.Math.Abs(player.Velocity.X) < 3)
					{
						player.ApplyForce(new Vector2(-1 * System.Math.Sign(player.FeetPosition.X - (FeetPosition.X - 10)), -1));
					}
					else if (System.Math.Abs(player.Velocity.X) < 6)
					{
						player.Velocity *= 0.8f;
					}

					aspiring = true;
					// Each drain takes one unit from the player and respawns it as a particle
					// bound to this dispenser. It resets the wait to CurrentCD, which drops by one
					// on drains made while Juice is a multiple of 3 (including 0), never going
					// below 3.
					if (AspirationCD == 0)
					{
						player.frames_since_last_juice_bit_get = 0;

						if(!player.death)
						ObjectRoom.NewStuff.Add(new JuiceParticle(player.Hurtbox.Center.ToVector2(), this));
					
						player.LoseJuicePublic(1);
						AspirationCD = CurrentCD;

						if (CurrentCD > 3)
						{
							if (Juice % 3 == 0)
							{
								CurrentCD -= 1;
							}
						}
					}
				}
				else
				{
					// Leaving the zone restores the slow start: the first drain comes 15 frames
					// after re-entry, then gaps begin near 11.
					CurrentCD = 11;
					AspirationCD = 15;
				}
			}

			if (Juice >= Price)
			{
				if (!gave_object)
				{
					gave_object = true;

					// Once moved out of its room, the object is tossed from the machine itself
					// with a (5, -15) kick; otherwise it appears at the room's Entrance plus
					// StuffSpawn.
					if (outside_of_shop)
					{
						DispensedObject.FeetPosition = FeetPosition;
						DispensedObject.Velocity = new Vector2(5, -15);
						DispensedObject.UpdateHurtbox();
					}
					else
					{
						DispensedObject.FeetPosition = ObjectRoom.Entrance + StuffSpawn;
					}
	
					DispensedObject.ObjectRoom = ObjectRoom;
					ObjectRoom.NewStuff.Add(DispensedObject);
					SoundEffectPlayer.Play(DispenserSound, 1f, 0);

					// gave_object limits this corruption change to one per dispenser.
					if (DispensedObject is Flower) //heals you when you take the flower (and doing that more than once doesn't decrease your corruption a bunch)
					{
						player.ChangeCorruption(-0.1f);
					}

					// At payout, particles whose centre lies inside the hurtbox lose their Aspired
					// flag.
					foreach (Room r in world.Rooms)
					{
						foreach (PhysicalObject o in r.Stuff)
						{
							if ((o is JuiceParticle p) && (Hurtbox.Contains(o.Hurtbox.Center.ToVector2())))
							{
								if (p.Aspired)
								{
									p.Aspired = false;
								}
							}
						}
					}

				}
			}

			if (aspiring)
			{
				CurrentSprite = DispenserAspiringSprite;
				LocalAspirationSprite.UpdateFrame(gameTime);
			}
			else
			{
				CurrentSprite = DispenserSprite;
			}

			

			CurrentSprite.UpdateFrame(gameTime);

			base.Update(gameTime, world, player);


			// The intake is rebuilt from the post-movement hurtbox as its top 150 pixels.
			JuiceAspiration = Hurtbox;
			JuiceAspiration.Height = 150;
			JuiceAspiration.Y += 0;
		}

		public override void CheckCollisions(World world) //checks physical objects based on their hurtbox, so the dispenser doesn't end up in the wall
		{
			ActualCollisionRectangle = Hurtbox;
			// Collisions use the body plus a 230-pixel extension below it, so the whole machine
			// rests on surfaces rather than just its upper box.
			ActualCollisionRectangle.Height += 230;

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


			groundcollision = false; //vertical checks
			// Solid objects in every room other than itself are tested first; world geometry is
			// tested only when none of them hit.
			foreach (Room r in world.Rooms)
			{
				foreach (PhysicalObject o in r.Stuff)
				{
					if (!groundcollision && o.is_solid && o != this)
					{
						if (o.CheckCollision(ActualCollisionRectangle, new Vector2(0, LocalVelocity.Y)))
						{
							groundcollision = true;
						}
					}
				}
			}
			if (!groundcollision)
			{
				if (world.CheckCollision(ActualCollisionRectangle, new Vector2(0, LocalVelocity.Y), false))
				{
					groundcollision = true;
				}
			}

			if (groundcollision)
			{
				Velocity.Y = -GroundBounceFactor * Velocity.Y;
			}


			FeetPosition.Y += Velocity.Y;

			Hurtbox.Y = (int)System.Math.Floor(FeetPosition.Y - HurtboxSize.Y);
			Hurtbox.Height = (int)System.Math.Floor(HurtboxSize.Y);

			//HORIZONTAL

			wallcollision = false;
			foreach (Room r in world.Rooms)
			{
				foreach (PhysicalObject o in r.Stuff)
				{
					if (!wallcollision && o.is_solid && o != this)
					{
						if (o.CheckCollision(ActualCollisionRectangle, new Vector2(LocalVelocity.X, 0)))
						{
							wallcollision = true;
						}
					}
				}
			}
			if (!wallcollision)
			{
				if (world.CheckCollision(ActualCollisionRectangle, new Vector2(LocalVelocity.X, 0), false))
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

		public override bool CheckForRoomChange()
		{
			bool rc = base.CheckForRoomChange();

			if (rc)
			{
				// Any room change reported by the base marks the dispenser as outside its shop,
				// which changes where the payout appears.
				outside_of_shop = true;
			}

			return rc;
		}

		public override void Draw(SpriteBatch spriteBatch)
		{
			// Fraction paid so far: Price 10 with Juice 4 gives 1 - 6/10 = 0.4.
			float FillingPercentage = 1f - ((float)(Price - Juice) / (float)Price);

			Vector2 shake = new Vector2(0, 0);

			// The fill texture is cropped to 81 × fill rows and shifted down by the unfilled part,
			// so it grows from the bottom. At 0.4 this is 32 rows, offset about 48.6 pixels.
			spriteBatch.Draw(PhysicalObject.DispenserFilling.Texture, (FeetPosition + new Vector2(0, 230)- new Vector2(PhysicalObject.DispenserSprite.frameWidth/2f, PhysicalObject.DispenserSprite.frameHeight -15 + 230) + new Vector2(0, 81 * (1f - FillingPercentage)) + 1f*shake - Camera.TopLeftCameraPosition) * Camera.Zoom, new Rectangle(0, 0, 125, (int)(81 * FillingPercentage)), Color.White, 0f, Vector2.Zero, Camera.Zoom, SpriteEffects.None, 1f);

			CurrentSprite.DrawFromFeet(spriteBatch, new Vector2(FeetPosition.X, FeetPosition.Y + 1), 0, 1);
			if (aspiring)
			{
				LocalAspirationSprite.DrawFromFeet(spriteBatch, FeetPosition + new Vector2(0, 230), 0, 1);
			}

			float angle = -0.09424778f;
			Vector2 local_size = Furniture.ElnevoFont.MeasureString(Price.ToString())*0.18f*2;
			Vector2 decal = new Vector2(15, 84);
			// This rotated extent of the text centres the tilted price on a point 15 pixels left
			// of and 84 pixels above FeetPosition.
			Vector2 local_size2 = new Vector2((float)System.Math.Cos(angle) * local_size.X + (float)System.Math.Sin(angle) * local_size.Y, (float)System.Math.Cos(angle) * local_size.Y + (float)System.Math.Sin(angle) * local_size.X);
			Vector2 drawing_position = (FeetPosition - decal - 0.5f*local_size2 - Camera.TopLeftCameraPosition) * Camera.Zoom;

			spriteBatch.DrawString(Furniture.ElnevoFont, Price.ToString(), drawing_position, Color.Black, angle, Vector2.Zero, 0.18f * Camera.Zoom * 2, SpriteEffects.None, 0);
			ObjectIcon.DrawFromFeet(spriteBatch, FeetPosition + new Vector2(-13, -107), 0, 1);
		}

		public static Sprite GetIcon(PhysicalObject DispensedObject)
		{
			// Whenever this GetBool call returns true, the default icon is shown whatever the
			// object is.
			if (Game1.GetBool(PhysicalObject.r, 0.03f))
			{
				return HUD.default_icon;
			}

			else if (DispensedObject is WeaponStand STAND)
			{
				if (STAND.WeaponID == 0)
				{
					return new Sprite(HUD.saber_icon);
				}else if(STAND.WeaponID == 1)
				{
					return new Sprite(HUD.shotgun_icon);
				}else if(STAND.WeaponID == 10)
				{
					return new Sprite(HUD.wings_icon);
				}else if(STAND.WeaponID == 11)
				{
					return new Sprite(HUD.catfood_icon);
				}else if(STAND.WeaponID == 12)
				{
					return new Sprite(PhysicalObject.calice);
				}else if(STAND.WeaponID == 13)
				{
					return new Sprite(HUD.box_empty_icon);
				}else if(STAND.WeaponID == 14)
				{
					return new Sprite(HUD.origami_icon);
				}

				
			}
			else if(DispensedObject is Flower)
			{
				return new Sprite(HUD.potted_flower_icon);

			}else if(DispensedObject is Dispenser)
			{
				return new Sprite(HUD.dispenser_icon);

			}else if(DispensedObject is JuiceBox)
			{
				return new Sprite(HUD.juicebox_icon);

			}
			else if(DispensedObject is Statue STATUE)
			{
				if (STATUE.StatueID == 10)
				{
					return new Sprite(HUD.corrupt_statue_icon);
				}else if(STATUE.StatueID == 11)
				{
					return new Sprite(HUD.uncorrupt_statue_icon);
				}
			}else if(DispensedObject is SecretMask MASK)
			{
				return new Sprite(MASK.CurrentSprite);
			}

			
			
			// Unlisted weapon or statue IDs and unknown types also fall back to the default icon.
			return HUD.default_icon;
		}
	}
}
