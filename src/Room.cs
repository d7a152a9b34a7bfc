/*
 * Room models one segment of a level: its ground rectangles, its live objects (Stuff), particles
 * and furniture, plus textures, sounds and furniture pools that every room shares once LoadContent
 * has filled them. Objects are never added to or removed from Stuff while it is being walked;
 * changes go into NewStuff and RemovedStuff and are applied at the end of Update, or right away by
 * a non-dynamic Corrupt. Corrupt and Uncorrupt swap objects for their corrupted or normal variants
 * through those same queues. SetEntrance moves a room so that it starts where PreviousRoom ends,
 * and Wall closes off the start of a level and puts a white room before it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace MaskUp.Shared
{
	public partial class Room
	{

		/// <summary>
		/// Ground textures for each theme, shared by all rooms and null until LoadContent runs.
		/// </summary>
		public static Sprite pipe_ground;
		public static Sprite lab_ground;
		public static Sprite bedrock_ground;
		public static Sprite tuto_ground;
		public static Sprite plant_ground;
		public static Sprite car_ground;
		public static Sprite white_ground;
		public static Sprite mess_ground;
		public static Sprite japan_ground;
		public static Sprite marble_ground;
		public static Sprite rock_ground;
		public static Sprite lab_ground_corrupted;
		public static Sprite plant_ground_corrupted;
		public static Sprite pipe_ground_corrupted;
		public static Sprite car_ground_corrupted;
		public static Sprite mess_ground_corrupted;
		public static Sprite dark_shop_ground;


		/// <summary>
		/// Background textures for each theme, stretched by DrawBG over the room's whole width.
		/// </summary>
		public static Sprite pipe_bg;
		public static Sprite lab_bg;
		public static Sprite bedrock_bg;
		public static Sprite tuto_bg;
		public static Sprite plant_bg;
		public static Sprite car_bg;
		public static Sprite white_bg;
		public static Sprite mess_bg;
		public static Sprite japan_bg;
		public static Sprite marble_bg;
		public static Sprite rock_bg;
		public static Sprite lab_bg_corrupted;
		public static Sprite plant_bg_corrupted;
		public static Sprite pipe_bg_corrupted;
		public static Sprite car_bg_corrupted;
		public static Sprite mess_bg_corrupted;
		public static Sprite dark_shop_bg;

		public static Sprite dontgohere;
		public static Sprite juicebar_texture;
		/// <summary>
		/// Corrupt plays this only on a dynamic call that finds the room not yet corrupted;
		/// Uncorrupt plays its partner only when the room was corrupted and its theme is not
		/// dark_shop.
		/// </summary>
		public static SoundEffect corrupt;
		public static SoundEffect uncorrupt;

		/// <summary>
		/// Furniture sprite pools for each theme, built in LoadContent from the Furniture statics,
		/// so they hold whatever Furniture has at the moment LoadContent runs.
		/// </summary>
		public static List<Sprite> lab_furniture;
		public static List<Sprite> pipe_furniture;
		public static List<Sprite> tuto_furniture;
		public static List<Sprite> plant_furniture;
		public static List<Sprite> car_furniture;
		public static List<Sprite> mess_furniture;
		public static List<Sprite> japan_furniture;
		public static List<Sprite> marble_furniture;
		public static List<Sprite> mess_tableaux;
		public static List<Sprite> corrupted_mess_furniture;
		public static List<Sprite> corrupted_mess_tableaux;
		public static List<Sprite> corrupted_car_furniture;
		public static List<Sprite> rock_furniture;

		/// <summary>
		/// Draw and DrawBG read these two sprites' textures, so both must be set before the room is
		/// drawn.
		/// </summary>
		Sprite ground_sprite;
        Sprite bg_sprite;
        public int ID;
        /// <summary>
        /// Set by SetEntrance from the Y values of Entrance and Exit; DrawBG uses them to place the
        /// background vertically.
        /// </summary>
        public int TopBG;
        public int HeightBG;

        /// <summary>
        /// Shared random source, created at the end of LoadContent; the chance rolls in Corrupt and
        /// its helpers use it.
        /// </summary>
        internal static Random r;

        public bool AllowFreeCam = false;
        public bool is_corrupted = false;
        public float likeliness;
        public Vector2 Entrance;
        public Vector2 Exit;
        public Vector2 Position;
        public List<Vector2> CameraAnchors;
        public List<Rectangle> Ground;
        public Theme theme;
        public List<PhysicalObject> Stuff;
        public List<Furniture> furniture;
        public int index;
        public Room PreviousRoom;
        public Room NextRoom;
        public List<PhysicalObject> NewStuff; //Ajoutés entre chaque frame et chargés par le prochain tick
        public List<PhysicalObject> RemovedStuff; //Supprimés entre chaque frame et chargés par le prochain tick
        /// <summary>
        /// SetEntrance moves these into the following room's Stuff and then clears this list.
        /// </summary>
        public List<PhysicalObject> StuffToAddNextRoom;
		/// <summary>
		/// Particles are updated and drawn before Stuff; they can only be dropped through
		/// RemovedParticles, which Update applies at the end of each tick.
		/// </summary>
		public List<PhysicalObject> Particles;
        public List<PhysicalObject> RemovedParticles;

        /// <summary>
        /// Builds room ID's layout in the given theme; the layouts are in Room.Layouts.cs.
        /// </summary>
        public Room(int ID, Theme theme)
        {
            this.ID = ID;
            this.theme = theme;
            BuildLayout();
        }


        /// <summary>
        /// Each texture is loaded from the "textures/" folder and wrapped in a Sprite; the rock
        /// background comes from the asset "rock_background", whose name differs from its field.
        /// The two sounds load from the content root.
        /// </summary>
        public static void LoadContent(ContentManager Content)
        {
            car_bg = new Sprite(Content.Load<Texture2D>("textures/car_bg"));
            japan_ground = new Sprite(Content.Load<Texture2D>("textures/japan_ground"));
            lab_bg_corrupted = new Sprite(Content.Load<Texture2D>("textures/lab_bg_corrupted"));
            pipe_ground = new Sprite(Content.Load<Texture2D>("textures/pipe_ground"));
            plant_bg_corrupted = new Sprite(Content.Load<Texture2D>("textures/plant_bg_corrupted"));
            lab_bg = new Sprite(Content.Load<Texture2D>("textures/lab_bg"));
            plant_bg = new Sprite(Content.Load<Texture2D>("textures/plant_bg"));
            pipe_bg = new Sprite(Content.Load<Texture2D>("textures/pipe_bg"));
            mess_bg = new Sprite(Content.Load<Texture2D>("textures/mess_bg"));
            car_ground = new Sprite(Content.Load<Texture2D>("textures/car_ground"));
            japan_bg = new Sprite(Content.Load<Texture2D>("textures/japan_bg"));
            marble_bg = new Sprite(Content.Load<Texture2D>("textures/marble_bg"));
            bedrock_bg = new Sprite(Content.Load<Texture2D>("textures/bedrock_bg"));
            bedrock_ground = new Sprite(Content.Load<Texture2D>("textures/bedrock_ground"));
            white_ground = new Sprite(Content.Load<Texture2D>("textures/white_ground"));
            white_bg = new Sprite(Content.Load<Texture2D>("textures/white_bg"));
            dontgohere = new Sprite(Content.Load<Texture2D>("textures/dontgohere"));
            lab_ground = new Sprite(Content.Load<Texture2D>("textures/lab_ground"));
            lab_ground_corrupted = new Sprite(Content.Load<Texture2D>("textures/lab_ground_corrupted"));
            juicebar_texture = new Sprite(Content.Load<Texture2D>("textures/juicebar_texture"));
			tuto_ground = new Sprite(Content.Load<Texture2D>("textures/tuto_ground"));
			tuto_bg = new Sprite(Content.Load<Texture2D>("textures/tuto_bg"));
			plant_ground_corrupted = new Sprite(Content.Load<Texture2D>("textures/plant_ground_corrupted"));
			plant_ground = new Sprite(Content.Load<Texture2D>("textures/plant_ground"));
			marble_ground = new Sprite(Content.Load<Texture2D>("textures/marble_ground"));
			mess_ground = new Sprite(Content.Load<Texture2D>("textures/mess_ground"));
			pipe_ground_corrupted = new Sprite(Content.Load<Texture2D>("textures/pipe_ground_corrupted"));
			pipe_bg_corrupted = new Sprite(Content.Load<Texture2D>("textures/pipe_bg_corrupted"));
			car_ground_corrupted = new Sprite(Content.Load<Texture2D>("textures/car_ground_corrupted"));
			car_bg_corrupted = new Sprite(Content.Load<Texture2D>("textures/car_bg_corrupted"));
			mess_ground_corrupted = new Sprite(Content.Load<Texture2D>("textures/mess_ground_corrupted"));
			mess_bg_corrupted = new Sprite(Content.Load<Texture2D>("textures/mess_bg_corrupted"));
			dark_shop_ground = new Sprite(Content.Load<Texture2D>("textures/dark_shop_ground"));
			dark_shop_bg = new Sprite(Content.Load<Texture2D>("textures/dark_shop_bg"));
			rock_ground = new Sprite(Content.Load<Texture2D>("textures/rock_ground"));
			rock_bg = new Sprite(Content.Load<Texture2D>("textures/rock_background"));


			// The furniture pools below read Furniture's static sprites, so Furniture's content
			// has to be loaded before this point for the pools to hold real sprites.
			corrupt = Content.Load<SoundEffect>("corrupt");
			uncorrupt = Content.Load<SoundEffect>("uncorrupt");

			pipe_furniture = new List<Sprite>()
			{
				Furniture.pipe_monitor,
				Furniture.pipe_pipe,
				Furniture.pipe_bubble,
				Furniture.pipe_doublepipe,
				Furniture.pipe_pipe2,
				Furniture.pipe_pipe3,
			};

			lab_furniture = new List<Sprite>()
			{
				Furniture.lab_box,
				Furniture.lab_shelf,
				Furniture.lab_shelf2,
				Furniture.lab_shelf3,
				Furniture.lab_shelf4,
				Furniture.lab_shelf5,
			};

			marble_furniture = new List<Sprite>()
			{
				Furniture.marble_column,
			};

			car_furniture = new List<Sprite>()
			{
				Furniture.car_bin,
				Furniture.car_horodateur,
				Furniture.car_tire,
				Furniture.car_trash,
				Furniture.car_car,
				Furniture.car_post,
				Furniture.car_tire2,
			};

			plant_furniture = new List<Sprite>()
			{
				Furniture.plant_pot,
				Furniture.plant_rose,
				Furniture.plant_shelf,
				Furniture.plant_pot2,
				Furniture.plant_pot3,
				Furniture.plant_pot4,
				Furniture.plant_pot5,
				Furniture.plant_pot6,
			};

			mess_furniture = new List<Sprite>()
			{
				Furniture.mess_machine,
				Furniture.mess_jarre,
				Furniture.mess_shelf,
				Furniture.mess_flower,
				Furniture.mess_machine,
				Furniture.mess_tube,
				Furniture.mess_phare,
				Furniture.mess_tube2,
			};

			tuto_furniture = new List<Sprite>()
			{
				Furniture.tuto_plush,
				Furniture.tuto_head,
				Furniture.tuto_pillow1,
				Furniture.tuto_pillow2,
			};

			japan_furniture = new List<Sprite>()
			{
				Furniture.japan_kano,
				Furniture.japan_grue1,
				Furniture.japan_grue2,
				Furniture.japan_grue3,
			};

			mess_tableaux = new List<Sprite>()
			{
				Furniture.mess_tableau1,
				Furniture.mess_tableau2,
				Furniture.mess_tableau3,
				Furniture.mess_tableau4,
				Furniture.mess_tableau5,
				Furniture.mess_tableau6,
				Furniture.mess_tableau7,
				Furniture.mess_tableau8,
				Furniture.mess_tableau9,
				Furniture.mess_tableau10,
				Furniture.mess_tableau11,
			};

			corrupted_mess_furniture = new List<Sprite>()
			{
				Furniture.corrupted_mess_pot,
				Furniture.corrupted_mess_shelf,
				Furniture.corrupted_mess_spike,
				Furniture.corrupted_mess_tube,
			};

			corrupted_mess_tableaux = new List<Sprite>()
			{
				Furniture.corrupted_mess_board1,
				Furniture.corrupted_mess_board2,
				Furniture.corrupted_mess_board3,
				Furniture.corrupted_mess_board4,
				Furniture.corrupted_mess_board5,
				Furniture.corrupted_mess_board6,
				Furniture.corrupted_mess_board7,
				Furniture.corrupted_mess_board8,
			};

			rock_furniture = new List<Sprite>()
			{
				Furniture.vine1,
				Furniture.vine2,
				Furniture.vine3,
			};

			corrupted_car_furniture = new List<Sprite>()
			{
				Furniture.corrupted_car_barrel,
				Furniture.corrupted_car_doublebarrel,
				Furniture.corrupted_car_rail,
			};

			// The random source is created last, so any use of r before LoadContent has finished
			// would find it null.
			r = new Random();
        }

        /// <summary>
        /// Calls to PO.Update may spawn or remove objects; they must use the queues, because
        /// changing Stuff or Particles inside these foreach loops would make the enumerator throw.
        /// </summary>
        public virtual void Update(GameTime gameTime, World world, Player player)
        {
			foreach(PhysicalObject PO in Particles)
			{
				PO.Update(gameTime, world, player);
			};

			foreach (PhysicalObject PO in Stuff)
            {
                PO.Update(gameTime, world, player);
            };
            // Queued additions are applied before queued removals, so an object both added and
            // removed in the same tick ends up gone. Each queue is replaced with a fresh list
            // rather than cleared.
            foreach(PhysicalObject PO in NewStuff)
            {
                Stuff.Add(PO);
            };
            NewStuff = new List<PhysicalObject>();
            // List.Remove drops only the first matching entry, so one queued removal takes out one
            // copy of a duplicated object.
            foreach (PhysicalObject PO in RemovedStuff)
            {
                Stuff.Remove(PO);
            };
            RemovedStuff = new List<PhysicalObject>();
            foreach (PhysicalObject PO in RemovedParticles)
            {
                Particles.Remove(PO);
            };
            RemovedParticles = new List<PhysicalObject>();
        }
		/// <summary>
		/// Corrupts the room. A non-dynamic call does nothing if the room is already corrupted; a
		/// dynamic call always goes on, even on a corrupted room. With dynamic set, every matching
		/// object is converted and extra swaps for statues, dispensers and masks run.
		/// </summary>
		public void Corrupt(bool dynamic = false)
        {
            if (!dynamic)
                if (is_corrupted) return;
            // stgc keeps the state from before this call, so the furniture reset and the sound
            // happen only on the first corruption.
            bool stgc = is_corrupted;

            is_corrupted = true;

			// Marble, japan and dark_shop rooms keep their furniture here; marble gets new
			// furniture only when it turns into dark_shop below.
			if (theme != Theme.marble && theme != Theme.japan && theme != Theme.dark_shop && !stgc)
			{
				ResetFurniture(theme, 30, false);
			}

			if (!stgc & dynamic)
			SoundEffectPlayer.Play(corrupt);

			// generalRate is the chance used for non-dynamic juice box swaps; themes not listed in
			// the switch leave it at 0.
			float generalRate = 0;

			switch (theme)
            {
                // A dynamic corruption turns a marble room into a dark_shop room and refurnishes
                // it in that theme; a non-dynamic one leaves marble unchanged.
                case Theme.marble:
                    {
                        if (dynamic)
                        {
							theme = Theme.dark_shop;
							ResetFurniture(theme, 30, false);
						}
						break;
                    }
                // The lab, plant, pipe and car helpers get dynamic as their everything flag, so a
                // dynamic call converts every matching object and a non-dynamic call converts only
                // those that pass the roll.
                case Theme.lab:
                    {
                        generalRate = 0.2f;
                        CorruptLab(dynamic);
                        break;
                    }
                case Theme.plant:
                    {
                        generalRate = 0.2f;
                        CorruptPlant(dynamic);
                        break;
                    }
                case Theme.pipe:
                    {
                        generalRate = 0.7f;
                        CorruptPipe(dynamic);
                        break;
                    }
                case Theme.car:
                    {
                        generalRate = 0.3f;
                        CorruptCar(dynamic);
                        break;
                    }
                // Mess rooms mix lab, car and plant objects; all three helpers run with everything
                // off, so even a dynamic call converts only a rolled subset of tubes and flowers.
                case Theme.mess:
                    {
                        generalRate = 0.55f;
                        CorruptLab(false);
                        CorruptCar(false);
                        CorruptPlant(false);
                        break;
                    }
            }
            // The helpers above only queued their changes, so Stuff still holds the original
            // objects and this loop sees the juice boxes as they were before the call.
            foreach(PhysicalObject PO in Stuff)
            {
                if (PO is JuiceBox)
                {
                    // A dynamic corruption replaces every juice box with a corrupted one holding
                    // 20; otherwise each box is emptied to 0 on a roll at generalRate, e.g. about
                    // 7 in 10 in a pipe room.
                    if (dynamic)
                    {
                        RemovedStuff.Add(PO);
                            NewStuff.Add(new JuiceBox(PO.FeetPosition, this, 20, true));
                    }
                    else if(Game1.GetBool(r, generalRate))
                    {
                        RemovedStuff.Add(PO);
                        NewStuff.Add(new JuiceBox(PO.FeetPosition, this, 0, false));
                    }
                }
            }

            // The dynamic case leaves the queues for the next Update to apply, while the
            // non-dynamic case below applies them at once, so a room corrupted before it is
            // updated already holds its corrupted objects.
            if (dynamic)
            {
                Console.WriteLine("Dynamic corrupt on room " + index);
                foreach (PhysicalObject PO in Stuff)
                {
                    // Every statue except IDs 10 and 11 becomes statue 9; statue 0 also drops a
                    // SecretMask with ID 50, 350 units above its feet.
                    if (PO is Statue s)
                    {
                        if(s.StatueID != 10 && s.StatueID != 11)
                        {
                            RemovedStuff.Add(PO);
                            NewStuff.Add(new Statue(this, PO.FeetPosition, 9));

                        }

                        if (s.StatueID == 0)
                        {
                            NewStuff.Add(new SecretMask(50, s.FeetPosition - new Vector2(0, 350), this));
                        }
                    }
                    else if (PO is Dispenser d)
                    {
                        RemovedStuff.Add(PO);
                        PhysicalObject pu = d.DispensedObject;

                        if (pu is SecretMask m)
                        {
                            if(!d.gave_object)
                            pu = new SecretMask(58, Vector2.Zero, this);
                        }

                        CorruptedDispenser cd = new CorruptedDispenser(this, PO.FeetPosition, pu, d.Price * 1, d.StuffSpawn, null, d.gave_object);
                        cd.outside_of_shop = d.outside_of_shop;
                        NewStuff.Add(cd);
                    }
                    else if(PO is SecretMask m && PO.lifetime > 10)
                    {
                        RemovedStuff.Add(PO);
                        NewStuff.Add(new SecretMask(54, PO.FeetPosition, this));
                    }
                }
            }
            else
            {
                foreach (PhysicalObject PO in NewStuff)
                {
                    Stuff.Add(PO);
                };
                NewStuff = new List<PhysicalObject>();
                foreach (PhysicalObject PO in RemovedStuff)
                {
                    Stuff.Remove(PO);
                };
                RemovedStuff = new List<PhysicalObject>();
            }
        }

        /// <summary>
        /// Converts lab tubes to exploding tubes. The first tube reached gets a chance of 1 and
        /// each one after a converted tube gets 0.5; everything forces the conversion. The |
        /// operator is not short-circuit, so GetBool still runs and draws from r even when
        /// everything is true.
        /// </summary>
        void CorruptLab(bool everything = false)
        {
            int numb = 0;
            foreach (PhysicalObject PO in Stuff)
            {
                if (PO is Tube t)
                {
                    float apluschance;

                    if (numb == 0)
                        apluschance = 1;
                    else
                        apluschance = 0.5f;

                    if (Game1.GetBool(r, apluschance) | everything)
                    {
                        numb += 1;
                        // A tube with a hurtbox 150 high becomes exploding tube size 1; any other
                        // height becomes size 2.
                        if (t.HurtboxSize.Y == 150)
                        {
                            RemovedStuff.Add(PO);
                            NewStuff.Add(new ExplodingTube(PO.FeetPosition, this, 1));
                        }
                        else
                        {
                            RemovedStuff.Add(PO);
                            NewStuff.Add(new ExplodingTube(PO.FeetPosition, this, 2));
                        }
                    }
                }

            }
        }
        /// <summary>
        /// Converts flowers to explosive flowers, with a chance that depends on how many were
        /// already converted: 1 for the first, 0.2 for the second, 0.7 for the third and 0 from
        /// then on unless forced. Example: if the first two rolls succeed, the third flower is
        /// rolled at 0.7 and a fourth at 0.
        /// </summary>
        void CorruptPlant(bool everything = false)
        {
            int numb = 0;
            foreach (PhysicalObject PO in Stuff)
            {
                if (PO is Flower t)
                {
                    float apluschance;
                    if (numb == 0)
                        apluschance = 1;
                    else if (numb == 1)
                        apluschance = 0.2f;
                    else if (numb < 3)
                        apluschance = 0.7f;
                    else
                        apluschance = 0f;
                    if (Game1.GetBool(r, apluschance) | everything)
                    {
                        numb += 1;
                        RemovedStuff.Add(PO);
                        NewStuff.Add(new ExplosiveFlower(t));
                    }
                }
            }
        }

        /// <summary>
        /// Turns enemies into Beasts at the same feet position, with a chance of 1 for the first
        /// and 0.5 for the rest; an enemy already waiting in RemovedStuff is skipped so it is not
        /// replaced twice.
        /// </summary>
        void CorruptPipe(bool everything = false)
        {
            int numb = 0;
            foreach (PhysicalObject PO in Stuff)
            {
                if (PO is Ennemy && !RemovedStuff.Contains(PO))
                {
                    float apluschance;
                    if (numb == 0)
                        apluschance = 1;
                    else
                        apluschance = 0.5f;
                    if (Game1.GetBool(r, apluschance) | everything)
                    {
                        numb += 1;
                        
                        RemovedStuff.Add(PO);
                        NewStuff.Add(new Beast(PO.FeetPosition, this));
                    }
                }
            }
        }

        /// <summary>
        /// Every stop light becomes a TrainStop, with no roll. A light facing 1 is flipped to -1 on
        /// a 0.7 roll, and that flipped direction is passed to the TrainStop; the old StopLight
        /// object itself is changed by the flip.
        /// </summary>
        void CorruptCar(bool everything = false)
        {
            foreach (PhysicalObject PO in Stuff)
            {
                if(PO is StopLight s)
                {
                    RemovedStuff.Add(PO);
                    if (s.LightDirection == 1 && Game1.GetBool(r, 0.7f)) { s.LightDirection = -1; }
                    NewStuff.Add(new TrainStop(PO.FeetPosition, this, s.LightDirection));
                }
            }
        }
        /// <summary>
        /// Reverts corrupted objects to their normal forms through the queues and does not apply
        /// them, so the swaps show up on the next Update. The object swaps run even when the room
        /// was not corrupted; only the furniture reset and the sound depend on the previous state.
        /// </summary>
        public void Uncorrupt(bool including_cdispensers = true)
        {
            bool stgc = is_corrupted;
            is_corrupted = false;
            // A dark_shop room keeps its furniture and its theme, so a marble room changed by
            // Corrupt stays dark_shop after this.
            if (stgc && theme != Theme.dark_shop)
            {
                ResetFurniture(theme, 30, false);
				SoundEffectPlayer.Play(uncorrupt);

			}

            foreach (PhysicalObject PO in Stuff)
            {
                if(PO is ExplosiveFlower f)
                {
                    RemovedStuff.Add(PO);
                    NewStuff.Add(new Flower(PO.FeetPosition, this, f.Projection, false));
                }
                if(PO is ExplodingTube t)
                {
                    RemovedStuff.Add(PO);
                    NewStuff.Add(new Tube(t.FeetPosition, this, t.size));
                }
                if(PO is Beast b)
                {
                    RemovedStuff.Add(PO);
                    NewStuff.Add(new EnnemyGuy(b.FeetPosition, this));
                }
                // The TrainStop's direction is negated for the new StopLight.
                if (PO is TrainStop ts)
                {
                    RemovedStuff.Add(PO);
                    NewStuff.Add(new StopLight(ts.FeetPosition, this, -ts.direction, 1, true));
                }
                if(PO is SecretMask sm && sm.ID == 54)
                {
                    RemovedStuff.Add(PO);
                    NewStuff.Add(new SecretMask(55, sm.FeetPosition, this));
                }
                // Juice boxes are fixed in place rather than replaced: the quantity is raised to
                // at least 20, the corrupted flag is cleared, and the sprite is refreshed to
                // match.
                if (PO is JuiceBox j)
                {
                    if (j.Quantity < 20)
                        j.Quantity = 20;
                    if(j.corrupted)
                        j.corrupted = false;
                    j.UpdateSprite();
                }
                // When including_cdispensers is false, corrupted dispensers stay as they are.
                if(PO is CorruptedDispenser cd && including_cdispensers)
                {
                    RemovedStuff.Add(PO);
                    // The price is multiplied by 100 and rounded back to the whole price.
                    Dispenser d = new Dispenser(this, PO.FeetPosition, cd.DispensedObject, (int)Math.Round(100 * cd.Price), cd.StuffSpawn, null, cd.gave_object);
                    d.outside_of_shop = cd.outside_of_shop;
                    NewStuff.Add(d);
                }
            }
        }
        /// <summary>
        /// The background spans from one unit left of Entrance to Exit horizontally, and from 4000
        /// above TopBG to 2000 below the lower of Entrance and Exit. Example: Entrance.Y 500 and
        /// Exit.Y 200 give TopBG 200 and HeightBG 300, so it covers Y from -3800 to 2500. Furniture
        /// is drawn over it afterwards.
        /// </summary>
        public virtual void DrawBG(SpriteBatch spriteBatch)
        {
            Rectangle bgRectangle = new Rectangle((int)Entrance.X - 1, TopBG - 4000, (int)(Exit.X - Entrance.X + 1), HeightBG + 3000 + 3000);
            Game1.DrawRectangle(spriteBatch, bgRectangle, Color.White, bg_sprite.Texture);
            foreach (Furniture F in furniture)
            {
                F.Draw(spriteBatch);
            }
        }
        /// <summary>
        /// Each ground rectangle is filled black first; then a copy shrunk by 2 units on every side
        /// is drawn with the ground texture, leaving a 2 unit black outline. Example: a 100×50
        /// rectangle at (0,0) gets its texture at (2,2), 96×46.
        /// </summary>
        public virtual void Draw(SpriteBatch spriteBatch)
        {
            List<Rectangle> moreGround = new List<Rectangle>();
            foreach (Rectangle R in Ground)
            {
                Game1.DrawRectangle(spriteBatch, R, Color.Black);
            }
            foreach (Rectangle R in Ground)
            {
                Rectangle R2 = R;
                R2.Inflate(-2, -2);
                moreGround.Add(R2);
            }
            foreach (Rectangle R in moreGround)
            {
                Game1.DrawRectangle(spriteBatch, R, Color.White, ground_sprite.Texture);
            }

            // Thin textured strips are drawn under the entrance and exit, starting 2 units below
            // each point and reaching 1000 down, after the outlines, so they paint over any
            // outline in those columns.
            Rectangle entrance = new Rectangle((int)Entrance.X - 1, (int)Entrance.Y + 2, 5, 1000);
            Game1.DrawRectangle(spriteBatch, entrance, Color.White, ground_sprite.Texture);
            Rectangle exit = new Rectangle((int)Exit.X - 5, (int)Exit.Y + 2, 6, 1000);
            Game1.DrawRectangle(spriteBatch, exit, Color.White, ground_sprite.Texture);

            foreach (PhysicalObject PO in Particles)
            {
                PO.Draw(spriteBatch);
            }
            foreach (PhysicalObject PO in Stuff)
            {
                PO.Draw(spriteBatch);
            }
            // Objects still waiting in NewStuff are drawn too, so things spawned this frame are
            // visible before Update moves them into Stuff.
            foreach (PhysicalObject PO in NewStuff)
            {
                PO.Draw(spriteBatch);
            }
        }
        /// <summary>
        /// Draws only the ground rectangles in one flat color, with no texture and no outline.
        /// </summary>
        public void ColorDraw(SpriteBatch spriteBatch, Color color)
        {
            foreach (Rectangle R in Ground)
            {
                Game1.DrawRectangle(spriteBatch, R, color);
            }
        }
        /// <summary>
        /// Only bedrock and pipe rooms count as dark.
        /// </summary>
        public bool IsDark()
        {
            if (theme == Theme.bedrock || theme == Theme.pipe) return true;
            return false;
        }
        /// <summary>
        /// Bedrock and pipe give particle type 0, plant gives 2, and every other theme gives 1.
        /// </summary>
        public int GetParticleType()
        {
            if (theme == Theme.bedrock || theme == Theme.pipe) return 0;
            if (theme == Theme.plant) return 2;
            return 1;
        }
        /// <summary>
        /// Moves the whole room by PreviousRoom.Exit minus Entrance, so its entrance lands on the
        /// previous room's exit. PreviousRoom must be set, since the first line reads it. Example:
        /// with the previous exit at (3000, 400) and this entrance at (0, 100), everything moves by
        /// (3000, 300).
        /// </summary>
        public void SetEntrance(bool up_index = true)
        {
            Vector2 distance = PreviousRoom.Exit - Entrance;
            this.Entrance += distance;
            this.Exit += distance;
            List<Rectangle> NewGround = new List<Rectangle>();
            // Ground is rebuilt into a new list, with each rectangle passed through Offset by the
            // same distance.
            foreach (Rectangle R in Ground)
            {
                R.Offset(distance);
                NewGround.Add(R);
            }
            // After moving an object's feet, its hurtbox is refreshed so that collisions use the
            // new position.
            foreach (PhysicalObject PO in Stuff)
            {
                PO.FeetPosition = PO.FeetPosition + distance;
                PO.UpdateHurtbox();
            }
            foreach (Furniture F in furniture)
            {
                F.FeetPosition += distance;
            }
            List<Vector2> newCA = new List<Vector2>();
            foreach (Vector2 V in CameraAnchors)
            {
                newCA.Add(V + distance);
            }
            this.CameraAnchors = newCA;
            this.Ground = NewGround;
            // With up_index the room is numbered one after its predecessor; otherwise its index is
            // left alone.
            if (up_index) this.index = PreviousRoom.index + 1;
            if (PreviousRoom != null)
            {
                // The carried-over objects are added after the shift, so they keep their current
                // positions. Every object in Stuff, old and new, is then pointed at this room.
                this.Stuff.AddRange(PreviousRoom.StuffToAddNextRoom);
                PreviousRoom.StuffToAddNextRoom.Clear();
                foreach (PhysicalObject PO in this.Stuff)
                {
                    PO.ObjectRoom = this;
                }
            }
            // TopBG is the smaller of the two Y values, and HeightBG is the gap between them.
            // Example: entrance Y 400 and exit Y 100 give TopBG 100 and HeightBG 300.
            TopBG = (int)Math.Min(Entrance.Y, Exit.Y);
            HeightBG = Math.Abs((int)Math.Max(Entrance.Y, Exit.Y) - (int)Math.Min(Entrance.Y, Exit.Y));
        }
        /// <summary>
        /// Closes off the space left of the entrance with ground blocks, a SecretMask and, outside
        /// purgatoire, a breakable wall. It then moves Entrance 2000 to the left and puts a white
        /// room (layout 96, index -1) in front of it. The blocks and the mask are placed from the
        /// old Entrance, so they must come before Entrance is moved.
        /// </summary>
        public void Wall(World world)
        {
            // Floor block reaching 2000 left of the entrance and 10 past it.
            Ground.Add(new Rectangle((int)Entrance.X - 2000, (int)Entrance.Y, 2010, 800));
            // Outside purgatoire this block stops 200 above Entrance.Y, where the breakable wall
            // below fills part of the gap; in purgatoire it is 800 tall and reaches down to
            // Entrance.Y.
            if(!world.purgatoire)
                Ground.Add(new Rectangle((int)Entrance.X - 1200 - 800, (int)Entrance.Y-800, 1800, 600));
            else
                Ground.Add(new Rectangle((int)Entrance.X - 1200 - 800, (int)Entrance.Y - 800, 1800, 800));
            Ground.Add(new Rectangle((int)Entrance.X - 1400 - 600, (int)Entrance.Y - 3000, 1600, 2800));
            Stuff.Add(new SecretMask(5, new Vector2(Entrance.X - 300, (int)Entrance.Y - 900), this));
            if (!world.purgatoire)
            {
                Stuff.Add(new BreakableWall(new Rectangle((int)Entrance.X - 800, (int)Entrance.Y - 300, 600, 300), Room.pipe_ground.Texture, this));
            }
            // Entrance moves to the left end of the new floor, where the white room's exit is
            // placed.
            Entrance = new Vector2(Entrance.X - 2000, Entrance.Y);
            PreviousRoom = new Room(96, Theme.white);
            PreviousRoom.index = -1;
            // The white room's ground and objects are moved so that its built exit lines up with
            // the new Entrance; its Entrance and Exit are then set directly rather than shifted.
            Vector2 distance = Entrance - PreviousRoom.Exit;
            List<Rectangle> NewGround = new List<Rectangle>();
            foreach (Rectangle R in PreviousRoom.Ground)
            {
                R.Offset(distance);
                NewGround.Add(R);
            }
            PreviousRoom.Ground = NewGround;
            foreach (PhysicalObject PO in PreviousRoom.Stuff)
            {
                PO.FeetPosition += distance;
            }
            PreviousRoom.Entrance = Entrance - new Vector2(2000, 0);
            PreviousRoom.Exit = Entrance;
            // The white room's camera anchors come from this room's anchors, moved by the same
            // distance plus 500 to the left, and 300 up outside purgatoire. They are then sorted
            // by X.
            List<Vector2> newCA = new List<Vector2>();
            foreach (Vector2 V in CameraAnchors)
            {
                newCA.Add(V + distance + new Vector2(-500, (world.purgatoire ? 0 : -300)));
            }
            PreviousRoom.CameraAnchors = newCA;
            PreviousRoom.CameraAnchors = PreviousRoom.CameraAnchors.OrderBy(a => a.X).ToList();
            PreviousRoom.NextRoom = this;
            // The white room's ground is added to the world's loaded hitboxes so that it collides.
            foreach (Rectangle r in PreviousRoom.Ground)
            {
                world.LoadedWorldHitbox.Add(r);
            }
        }
	}
}
