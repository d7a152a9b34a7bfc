/*
 * A pushable statue whose constructor picks a sprite and sub-behaviour from its ID, and whose
 * Update gives out secret masks, crushes enemies when it lands, and changes room corruption. ID 0
 * checks world and player conditions the first time the player touches it. For each condition that
 * holds it spawns a mask, and if that mask is not yet unlocked in the save it drops another statue
 * from 1000 units above. Landing is found by comparing the velocity stored before base.Update with
 * the collision state after it, so that order matters. Spawned objects are queued in
 * ObjectRoom.NewStuff, which leaves Stuff unchanged while it is being looped over.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using MaskGame;


namespace MaskUp.Shared
{
    public class Statue : PhysicalObject
    {
        /// <summary>
        /// Picks both sprite and behaviour: 0 gives masks, 10 corrupts and 11 uncorrupts a room on
        /// landing, and 12 grants a shoot upgrade. Other listed IDs only change the sprite, and IDs
        /// outside 0–12 keep whatever sprite the base constructor set.
        /// </summary>
        public int StatueID;
        /// <summary>
        /// For ID 0 this is set once any mask has been given, so later touches give nothing. If no
        /// condition held it stays false, and the checks repeat on every frame of contact. For ID
        /// 11 it limits egg spawning to one egg.
        /// </summary>
        private bool gave_stuff;
        /// <summary>
        /// Stops a BigDog reward from being given again on later frames.
        /// </summary>
        private bool gave_bigdog;
        /// <summary>
        /// Velocity from the start of this frame, before base.Update changes it; a positive Y here
        /// means the statue was falling.
        /// </summary>
        private Vector2 PreviousVelocity;
        /// <summary>
        /// Room the statue was spawned in, compared with ObjectRoom when an ID 11 statue lands.
        /// </summary>
        private Room InitialRoom;

        public Statue(Room SpawnRoom, Vector2 FeetPosition, int ID) : base(SpawnRoom, new Vector2(100, 100) , FeetPosition, false ) {

            InitialRoom = SpawnRoom;
            StatueID = ID;
			if (StatueID == 0)
			{
				// The spare statue (0) and the player statue (8) are the only ones made not
				// boxable.
				CurrentSprite = spareStatue;
				is_boxable = false;
			}
			else if (StatueID == 1)
			{
				CurrentSprite = statue1;
			}
			else if (StatueID == 2)
			{
				CurrentSprite = statue2;
			}
			else if (StatueID == 3)
			{
				CurrentSprite = statue3;
			}
			else if (StatueID == 4)
			{
				CurrentSprite = statue4;
			}
			else if (StatueID == 5)
			{
				CurrentSprite = statue5;
			}
			else if (StatueID == 6)
			{
				CurrentSprite = statue6;
			}
			else if (StatueID == 7)
			{
				CurrentSprite = statue7;
			}
			else if (StatueID == 8)
			{
				CurrentSprite = playerStatue;
				is_boxable = false;
			}
			else if (StatueID == 9)
			{
				CurrentSprite = statue8;
			}
			else if (StatueID == 10)
			{
				CurrentSprite = corruption_statue;
			}
			else if (StatueID == 11)
			{
				CurrentSprite = uncorruption_statue;
			}
			else if (StatueID == 12)
			{
				CurrentSprite = shoot_statue;
				// An ID 12 statue adds a Bird tied to itself, passing a point 54 units right of
				// and 230 units above its feet.
				ObjectRoom.Stuff.Add(new Bird(ObjectRoom, FeetPosition, this, FeetPosition + new Vector2(54, -230)));
			}


			// Heavier fall and ground setting than the defaults, applied to every ID.
			Gravity = 1.4f;
			GroundFactor = 0.8f;


		}

        public override void Update(GameTime gameTime, World world, Player player) {

            PreviousVelocity = Velocity;
            if (StatueID == 0) {

                // Rewards need contact with the player, but the BigDog check below runs whether or
                // not the player is touching.
                if (player.Hurtbox.Intersects(Hurtbox) && !gave_stuff) {

                   

                    // The checks are independent, so one touch can spawn several masks in the same
                    // frame. Each mask gets a different horizontal push (-3, 3, -1, 1, 2, 4, 0, 5)
                    // so they spread apart as they fly up.
                    if (world.EnnemiesKilled[0] == 0) {
                        
                        SecretMask mask = new SecretMask(26, Hurtbox.Center.ToVector2() + new Vector2(0f, -100), ObjectRoom);
                        mask.ApplyForce(new Vector2(-3f, -20f));
                        ObjectRoom.NewStuff.Add(mask);
                        // The extra statue falls only while mask 26 is still locked; here it drops
                        // 420 units right of and 1000 units above this statue's feet.
                        if (!Save.Instance.MasksUnlock[26]) {
                            ObjectRoom.NewStuff.Add(new Statue(ObjectRoom, FeetPosition + new Vector2(420f, -1000f), 1));
                        }
                        gave_stuff = true;

                    }

                    

                    if (world.EnnemiesKilled[1] == 0) {

                        SecretMask mask2 = new SecretMask(27, Hurtbox.Center.ToVector2() + new Vector2(0f, -100), ObjectRoom);
                        mask2.ApplyForce(new Vector2(3f, -20f));
                        ObjectRoom.NewStuff.Add(mask2);

                        if (!Save.Instance.MasksUnlock[27]) {
                            ObjectRoom.NewStuff.Add(new Statue(ObjectRoom, FeetPosition + new Vector2(-360f, -1000f), 2));
                        }
                        gave_stuff = true;
                    }

					

                    if (world.EnnemiesKilled[2] == 0) {

                        SecretMask mask3 = new SecretMask(28, Hurtbox.Center.ToVector2() + new Vector2(0f, -100), ObjectRoom);
                        mask3.ApplyForce(new Vector2(-1f, -20f));
                        ObjectRoom.NewStuff.Add(mask3);

                        if (!Save.Instance.MasksUnlock[28]) {
                            ObjectRoom.NewStuff.Add(new Statue(ObjectRoom, FeetPosition + new Vector2(-500f, -1000f), 3));
                        }
                        gave_stuff = true;
                    }
					

                    if (world.EnnemiesKilled[3] == 0) {

                        SecretMask mask4 = new SecretMask(29, Hurtbox.Center.ToVector2() + new Vector2(0f, -100), ObjectRoom);
                        mask4.ApplyForce(new Vector2(1f, -20f));
                        ObjectRoom.NewStuff.Add(mask4);

                        if (!Save.Instance.MasksUnlock[29]) {
                            ObjectRoom.NewStuff.Add(new Statue(ObjectRoom, FeetPosition + new Vector2(-220f, -1000f), 4));
                        }
                        gave_stuff = true;
                    }

                    // Zero kills of type 4 counts only if at least one drone was created.
                    if (world.EnnemiesKilled[4] == 0 && World.drones_created > 0) {

                        SecretMask mask5 = new SecretMask(30, Hurtbox.Center.ToVector2() + new Vector2(0f, -100), ObjectRoom);
                        mask5.ApplyForce(new Vector2(2f, -20f));
                        ObjectRoom.NewStuff.Add(mask5);

                        if (!Save.Instance.MasksUnlock[30]) {
                            ObjectRoom.NewStuff.Add(new Statue(ObjectRoom, FeetPosition + new Vector2(560f, -1000f), 5));
                        }
                        gave_stuff = true;


                    }

                    // Mask 41 pairs with statue ID 7, so mask and statue numbers do not follow one
                    // sequence.
                    if (world.EnnemiesKilled[6] == 0) {

                        SecretMask mask6 = new SecretMask(41, Hurtbox.Center.ToVector2() + new Vector2(0f, -100), ObjectRoom);
                        mask6.ApplyForce(new Vector2(4f, -20f));
                        ObjectRoom.NewStuff.Add(mask6);


                        if (!Save.Instance.MasksUnlock[41]) {
                            ObjectRoom.NewStuff.Add(new Statue(ObjectRoom, FeetPosition + new Vector2(-630f, -1000f), 7));
                        }
                        gave_stuff = true;

                    }

                    // A run with no hurt recorded gives mask 42 and drops the player statue (ID
                    // 8).
                    if (player.HowMuchTimeThePlayerWasHurt == 0) {

                        SecretMask mask7 = new SecretMask(42, Hurtbox.Center.ToVector2() + new Vector2(0f, -100), ObjectRoom);
                        mask7.ApplyForce(new Vector2(0f, -20f));
                        ObjectRoom.NewStuff.Add(mask7);
                        
                        if (!Save.Instance.MasksUnlock[42]) {
                            ObjectRoom.NewStuff.Add(new Statue(ObjectRoom, FeetPosition + new Vector2(800f, -1000f), 8));
                        }
                        gave_stuff = true;

                    }

                    // Mask 52 is given when the player was never upgraded, and it has no statue
                    // attached.
                    if (!player.upgraded_once) {

                        SecretMask mask8 = new SecretMask(52, Hurtbox.Center.ToVector2() + new Vector2(0f, -100), ObjectRoom);
                        mask8.ApplyForce(new Vector2(5f, -20f));
                        ObjectRoom.NewStuff.Add(mask8);
                        gave_stuff = true;

                    }

				}

                // Any BigDog whose feet are within 400 units is killed and pays out mask 31 plus
                // statue 6. gave_bigdog is set inside the loop, so more than one BigDog in range
                // on the same frame is each handled.
                if (!gave_bigdog) {
                    foreach (PhysicalObject po in ObjectRoom.Stuff) {
                        if (po is BigDog bb) {
                            if ((bb.FeetPosition - FeetPosition).Length() < 400f) {
                                bb.Die(world, player, 1, false);

                                SecretMask mask = new SecretMask(31, Hurtbox.Center.ToVector2() + new Vector2(0f, -100), ObjectRoom);
                                mask.ApplyForce(new Vector2(2f, -20f));
                                ObjectRoom.NewStuff.Add(mask);
                                if (!Save.Instance.MasksUnlock[31]) {
                                    ObjectRoom.NewStuff.Add(new Statue(ObjectRoom, FeetPosition + new Vector2(260f, -1000f), 6));
                                }
                                gave_bigdog = true;
                            }
                        }


                    }


                }
			}
            else if (StatueID == 12) {
				// Uses centre-to-centre distance, and the upgrade is set again to 70 on every
				// frame the player stays within 400 units.
				if ((player.Hurtbox.Center.ToVector2() - Hurtbox.Center.ToVector2()).Length() < 400f) {
                    player.shoot_upgrade = 70;
                }
				
			}

            // Slow horizontal motion decays by a factor of 0.75 each frame (10 → 7.5 → 5.6), so a
            // pushed statue soon stops. Speeds of 15 or more are left to base physics.
            if (Math.Abs(Velocity.X) < 15f) { 
                Velocity.X *= 0.75f; 
            }
            // This must run after PreviousVelocity is stored and before the landing test, which
            // reads the state it leaves.
            base.Update(gameTime, world, player);
            
            // A landing means the statue was falling before this frame, now reports ground
            // collision, and would collide one gravity step lower. Shake and impact sound play
            // once per landing.
            if (PreviousVelocity.Y > 0 && groundcollision && world.CheckCollision(Hurtbox, new Vector2(0, Gravity))) {
                Camera.Shake(new Vector2(0f, 20f));
                SoundEffectPlayer.Play(impact, 1, 0);
                // Checks every room, not only the statue's own. Each enemy overlapping the statue
                // is killed and drops mask 53 into this statue's room.
                foreach (Room room in world.Rooms) {
                    foreach (PhysicalObject po in room.Stuff) {
                        if (po.Hurtbox.Intersects(Hurtbox)) {
                            if (po is Ennemy xe) {
                                xe.Die(world, player, 3f, true);
                                SecretMask mask = new SecretMask(53, Hurtbox.Center.ToVector2(), ObjectRoom);

                                // Velocity is set directly here, unlike the ApplyForce launches
                                // used for the touch rewards.
                                mask.Velocity = new Vector2(5, -8);
                                ObjectRoom.NewStuff.Add(mask);
                            }
                        }

                    }

                }
                
                // Corruption happens on every landing of an ID 10 statue, not only the first.
                if (StatueID == 10) {
                    ObjectRoom.Corrupt(true);
                }
                else if (StatueID == 11) {
                    // The flag is true only when the statue has been moved out of the room it
                    // spawned in.
                    ObjectRoom.Uncorrupt(ObjectRoom != InitialRoom);
                    // Covers from 600 to 100 units left of the feet, and from 120 above to 20
                    // below them. For feet at (1000, 500) that is x 400–900 and y 380–520, so a
                    // corruption statue must sit fully inside it, to the left.
                    Rectangle CorruptionProx = new Rectangle((int)FeetPosition.X - 600, (int)FeetPosition.Y - 120, 500, 140);
                    if (!gave_stuff) {

                        foreach (Room room in world.Rooms) {

                            foreach (PhysicalObject po in room.Stuff) {
                                if (po is Statue sz) {
                                    if (sz.StatueID == 10 && !gave_stuff) {
                                        if (CorruptionProx.Contains(po.Hurtbox)) {

                                            Console.WriteLine("Statue wants to spawn egg");
                                           
                                            // The egg needs a clear area 118 wide, centred between
                                            // the two statues, from 150 to 10 units above the
                                            // feet. With feet X values 1000 and 700 the midpoint
                                            // is 850, so the area spans x 791–909.
                                            if (!world.CheckCollision(new Rectangle((int)(0.5f * (FeetPosition.X + sz.FeetPosition.X) - 59f), (int)FeetPosition.Y - 150, 118, 140), Vector2.Zero)) {

                                                Egg egg = new Egg(new Vector2(0.5f * (FeetPosition.X + sz.FeetPosition.X), FeetPosition.Y), ObjectRoom);
                                                // Updating the hurtbox before queueing it makes it
                                                // match the spawn position from the start.
                                                egg.UpdateHurtbox();
                                                ObjectRoom.NewStuff.Add(egg);
                                                gave_stuff = true;

                                            }

                                        }
                                    }
                                }
                            }

                        }

                    }
                }

            }
        }

        /// <summary>
        /// A force with X above 15 is applied in full. Any other force, including a large negative
        /// X, is halved, so (10, -8) becomes (5, -4), (20, -8) stays as it is and (-20, -8) becomes
        /// (-10, -4).
        /// </summary>
        public override void ApplyForce(Vector2 force) {
            if (force.X > 15f) {
                base.ApplyForce(force);
            }
            else {
                base.ApplyForce(new Vector2(0.5f * force.X, force.Y / 2f));
            }
        }

    }
}
