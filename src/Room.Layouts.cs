using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;

namespace MaskUp.Shared
{
    /// <summary>
    /// Room layouts, in coordinates local to the room: the Entrance is at (0, 0) (tutorials start
    /// further left), x grows toward the Exit on the right, y grows downward, and the floor's top
    /// at the Entrance is y 0. SetEntrance later moves everything onto the previous room's Exit.
    /// </summary>
    public partial class Room
    {
        /// <summary>
        /// Floor shapes: the x and y of each floor step from left to right, then the x of the Exit,
        /// which sits on the last step. Steps are at most 150 high so every form can climb them.
        /// </summary>
        static readonly int[][] Shapes =
        {
            new[] { 0, 0, 2400 },                          // flat
            new[] { 0, 0, 800, -120, 1600, 0, 2400 },      // mound
            new[] { 0, 0, 900, -100, 1800, -200, 2700 },   // stairs up
            new[] { 0, 0, 900, 100, 1800, 200, 2700 },     // stairs down
            new[] { 0, 0, 1000, 120, 1500, 0, 2600 },      // dip
        };

        /// <summary>
        /// Pool room IDs in blocks: first and last ID, and the enemy count at each, rising in
        /// between as the pools' difficulty does.
        /// </summary>
        static readonly (int first, int last, int from, int to)[] PoolBlocks =
        {
            (1, 77, 1, 6), (95, 99, 3, 4),
            (130, 172, 2, 6), (199, 199, 6, 6),
            (250, 289, 2, 6), (298, 299, 5, 6),
            (300, 333, 1, 6), (399, 399, 6, 6),
            (401, 426, 2, 5),
            (2000, 2009, 4, 6), (2100, 2111, 4, 7), (2200, 2212, 4, 7), (2300, 2309, 4, 7), (2400, 2424, 3, 6),
        };

        /// <summary>
        /// The enemy letters (see Place) each theme's rooms draw from; other themes use "gdsb".
        /// Drones (o) are left out of rooms built ahead of time, since building one counts it in
        /// World.drones_created.
        /// </summary>
        static readonly Dictionary<Theme, string> Enemies = new Dictionary<Theme, string>
        {
            { Theme.pipe, "gdsbo" },
            { Theme.lab, "gsoh" },
            { Theme.plant, "dDeg" },
            { Theme.car, "shbd" },
            { Theme.mess, "gdDesbho" },
        };

        /// <summary>
        /// The props each theme puts between its enemies: what its corruption swaps (tubes in lab,
        /// flowers in plant, stop lights in car, all three in mess), else juice boxes.
        /// </summary>
        static readonly Dictionary<Theme, string> Props = new Dictionary<Theme, string>
        {
            { Theme.lab, "Tt" },
            { Theme.plant, "F" },
            { Theme.car, "L" },
            { Theme.mess, "TFL" },
        };

        /// <summary>
        /// Room ID to the secret mask lying near its Exit.
        /// </summary>
        static readonly Dictionary<int, int> RoomMasks = new Dictionary<int, int>
        {
            { 6969, 62 },                                                               // cloth
            { 98, 13 }, { 97, 16 }, { 95, 18 }, { 298, 19 },                            // weighed on MasksUnlock by World
            { 153, 9 }, { 666, 12 }, { 273, 10 }, { 667, 8 }, { 668, 11 }, { 670, 2 },  // fixed indices
            { 99, 17 }, { 317, 20 }, { 90, 21 },
            { 2411, 61 }, { 2412, 59 }, { 2413, 64 }, { 2414, 65 }, { 2415, 66 }, { 2416, 67 }, { 2417, 68 }, { 2418, 69 },
        };

        /// <summary>
        /// Tutorials 1 to 5 (World.LoadTuto puts the player in them): the floor, then what stands
        /// along it: a Translator key is a line of text, a single letter an object (see Place).
        /// </summary>
        static readonly (int[] floor, (string what, int x)[] along)[] Tutorials =
        {
            // 1, slug, starts at x 153
            (new[] { -700, 0, 1800, -130, 2650, 0, 5800 },
             new[] { ("S_press_right", 0), ("S_press_left", 700), ("S_charge_jump", 1450), ("S_air_control", 2250), ("S_double_tap", 3000),
                     ("S_attack_move", 3800), ("T", 4300), ("S_attack_air", 4600), ("t", 5100) }),
            // 2, human, starts at x 460; the gap at 3950 sends a fall back before it
            (new[] { -300, 0, 2900, -200, 3950, 400, 4350, -200, 6450 },
             new[] { ("H_move", 300), ("H_double_tap", 1100), ("e", 1500), ("H_wait_attack", 1800), ("e", 2200), ("H_charge_jump", 2550),
                     ("H_special_cross", 3450), ("r", 4150), ("H_air_attack", 4650), ("e", 5250) }),
            // 3, buff, starts at x -1200
            (new[] { -1600, 0, 300, -250, 1200, 0, 4450 },
             new[] { ("B_attack", -1300), ("e", -700), ("B_jump", -250), ("B_charge_attack", 600), ("B_land", 1500), ("e", 2000),
                     ("B_bounce", 2400), ("B_auto_attack", 3250), ("e", 3650), ("e", 3850) }),
            // 4, corruption, starts at x 300
            (new[] { -300, 0, 3800 },
             new[] { ("C_intro", 150), ("C_calice", 800), ("c", 1250), ("C_kill", 1650), ("g", 2200), ("g", 2500), ("C_worldgen", 2850) }),
            // 5, bell and box, starts at (220, -60) on the first bell block
            (new[] { -300, 0, 6150 },
             new[] { ("BB_intro", -100), ("k", 220), ("BB_actions", 850), ("BB_break_block", 1700), ("k", 2150), ("BB_dog", 2600), ("d", 3200),
                     ("BB_box", 3650), ("x", 4000), ("BB_box2", 4400), ("p", 4900), ("BB_box3", 5300) }),
        };

        void BuildLayout()
        {
            Ground = new List<Rectangle>();
            CameraAnchors = new List<Vector2>();
            Stuff = new List<PhysicalObject>();
            NewStuff = new List<PhysicalObject>();
            RemovedStuff = new List<PhysicalObject>();
            StuffToAddNextRoom = new List<PhysicalObject>();
            Particles = new List<PhysicalObject>();
            RemovedParticles = new List<PhysicalObject>();
            furniture = new List<Furniture>();

            if (ID > 1000 && ID <= 1000 + Tutorials.Length)
                BuildTutorial(ID - 1000);
            else
                BuildRoom();

            if (RoomMasks.TryGetValue(ID, out int mask))
                Stuff.Add(new SecretMask(mask, At((int)Exit.X - 250), this));

            TopBG = (int)Math.Min(Entrance.Y, Exit.Y);
            HeightBG = Math.Abs((int)Entrance.Y - (int)Exit.Y);
            GetFurniture(theme, 30);
        }

        void BuildRoom()
        {
            int level = PoolLevel();
            switch (ID)
            {
                case 96: // the white room Wall puts before the first room
                    Floor(0, 0, 2000);
                    break;
                case 100:
                case 101: // short rock links
                    Floor(0, 0, 600);
                    break;
                case >= 55 and <= 66: // arenas
                    Floor(0, 0, 3200);
                    Populate(8, false);
                    break;
                case 90:
                    Floor(Shapes[1]);
                    Populate(3, false);
                    break;
                case 91:
                    Floor(Shapes[0]);
                    Stuff.Add(new BirdPinata(new Vector2(1400, -260), this));
                    break;
                case 92:
                    Floor(Shapes[0]);
                    Stuff.Add(new Icebloc(this, At(1400)));
                    break;
                case 153:
                case 273:
                case 666:
                case 667:
                case 668:
                case 670:
                case 671:
                    Floor(Shapes[ID % Shapes.Length]);
                    Populate(6, false);
                    break;
                case 669: // a pit into purgatory
                    Floor(0, 0, 1200, 600, 1500, 0, 2700);
                    Stuff.Add(new PurgatoryEntrance(new Vector2(1350, 100), this));
                    break;
                case 672: // 21 in a row from index 899
                    Floor(Shapes[0]);
                    Populate(7, false);
                    break;
                case 673:
                    Floor(Shapes[0]);
                    Stuff.Add(new Statue(this, At(1400), 12));
                    break;
                case 665: // end of the traditional biomes
                    Floor(Shapes[0]);
                    Stuff.Add(new Statue(this, At(1400), 0));
                    break;
                case 674:
                case 675: // saber, shotgun
                    Floor(0, 0, 1600);
                    Stuff.Add(new WeaponStand(At(800), this, ID - 674));
                    break;
                case 680: // Shop adds its dispensers at 600 and 850
                    Floor(0, 0, 1500);
                    Stuff.Add(new Shopkeeper(this, At(250)));
                    break;
                case 1680: // DarkShop adds its dispensers, fox and juice boxes
                    Floor(0, 0, 1600);
                    break;
                case 690: // purgatory: every room
                    Floor(Shapes[0]);
                    Populate(5);
                    break;
                case 300: // first car room: lights only
                    Floor(Shapes[0]);
                    Row("L..L..L", 600, 2100);
                    break;
                case 404: // Tron Ovni: drones over a mess room
                    Floor(Shapes[0]);
                    Populate(level);
                    Row("o.o.o", 900, 1900);
                    break;
                case 423: // frog room
                    Floor(Shapes[0]);
                    Populate(level);
                    Stuff.Add(new InvertedJukebox(At(1900), this));
                    break;
                case 2408: // a mess room with a shop in it, goods falling at 1800
                    Floor(Shapes[0]);
                    Stuff.Add(new Shopkeeper(this, At(900)));
                    Stuff.Add(new Dispenser(this, At(1300), new Flower(this, Vector2.Zero), 30, new Vector2(1800, -700)));
                    Stuff.Add(new Dispenser(this, At(1550), new JuiceBox(Vector2.Zero, this), 20, new Vector2(1800, -700)));
                    break;
                default: // pool rooms, and a plain floor for any other ID
                    Floor(Shapes[level > 0 ? ID % Shapes.Length : 0]);
                    if (level > 0)
                        Populate(level);
                    break;
            }
        }

        void BuildTutorial(int n)
        {
            var tutorial = Tutorials[n - 1];
            Floor(tutorial.floor);
            foreach (var (what, x) in tutorial.along)
            {
                if (what.Length == 1)
                    Place(what[0], x);
                else
                    furniture.Add(new TutorialText(what, At(x) - new Vector2(0, 330)));
            }
            Stuff.Add(new Flag(this, At((int)Exit.X - 250), n));
            // Walls at both ends, since the player never leaves a tutorial room.
            Ground.Add(new Rectangle((int)Entrance.X - 300, -3000, 300, 4000));
            Ground.Add(new Rectangle((int)Exit.X, -3000, 300, 4000));
        }

        /// <summary>
        /// The enemy count of a pool room, 0 for other IDs.
        /// </summary>
        int PoolLevel()
        {
            foreach (var b in PoolBlocks)
            {
                if (ID >= b.first && ID <= b.last)
                    return b.first == b.last ? b.from : b.from + (b.to - b.from) * (ID - b.first) / (b.last - b.first);
            }
            return 0;
        }

        /// <summary>
        /// Lays a floor shape (see Shapes), one block per step reaching down to y 1000 so there is
        /// no hole under the steps. Each step wider than 400 gets a camera anchor at its middle.
        /// </summary>
        void Floor(params int[] steps)
        {
            for (int i = 0; i + 2 < steps.Length; i += 2)
            {
                int x = steps[i], y = steps[i + 1], width = steps[i + 2] - x;
                Ground.Add(new Rectangle(x, y, width, 1000 - y));
                if (width > 400)
                    CameraAnchors.Add(new Vector2(x + width / 2, y));
            }
            Entrance = new Vector2(steps[0], steps[1]);
            Exit = new Vector2(steps[steps.Length - 1], steps[steps.Length - 2]);
        }

        /// <summary>
        /// The point on the floor at x: the highest floor top within 75 of x, so that an object by
        /// a step stands on it rather than inside it. Walls (tops above -1000) are left out.
        /// </summary>
        Vector2 At(int x)
        {
            int y = 1000;
            foreach (Rectangle r in Ground)
            {
                if (r.Y > -1000 && r.Left < x + 75 && r.Right > x - 75)
                    y = Math.Min(y, r.Y);
            }
            return new Vector2(x, y);
        }

        /// <summary>
        /// A juice box near the Entrance, then enemies of the theme with a prop after every other
        /// one, spread from x 700 to 300 before the Exit.
        /// </summary>
        void Populate(int enemies, bool drones = true)
        {
            string kinds = Enemies.TryGetValue(theme, out string k) ? k : "gdsb";
            if (!drones)
                kinds = kinds.Replace("o", "");
            string props = Props.TryGetValue(theme, out string p) ? p : "J";
            string row = "";
            for (int i = 0; i < enemies; i++)
            {
                row += kinds[(ID + i) % kinds.Length];
                if (i % 2 == 0)
                    row += props[(ID + i) % props.Length];
            }
            Place('J', 350);
            Row(row, 700, (int)Exit.X - 300);
        }

        /// <summary>
        /// Places the letters of row evenly from x from to x to.
        /// </summary>
        void Row(string row, int from, int to)
        {
            for (int i = 0; i < row.Length; i++)
                Place(row[i], row.Length == 1 ? from : from + (to - from) * i / (row.Length - 1));
        }

        /// <summary>
        /// Puts one object on the floor at x: g EnnemyGuy, d Dog, D BigDog, e Bear, b BombGuy,
        /// o Drone, s ShootGuy, h HeartGuy, T and t small and tall Tube, F Flower, L StopLight,
        /// J JuiceBox, k BellBlock, p PinkBox, c chalice and x box WeaponStand, r RespawnBloc over
        /// the pit floor at x sending the player 200 before the pit. Other letters leave a gap.
        /// </summary>
        void Place(char c, int x)
        {
            Vector2 at = At(x);
            switch (c)
            {
                case 'g': Stuff.Add(new EnnemyGuy(at, this)); break;
                case 'd': Stuff.Add(new Dog(at, this)); break;
                case 'D': Stuff.Add(new BigDog(at, this)); break;
                case 'e': Stuff.Add(new Bear(this, at)); break;
                case 'b': Stuff.Add(new BombGuy(at, this)); break;
                case 'o': Stuff.Add(new Drone(at, this)); break;
                case 's': Stuff.Add(new ShootGuy(at, this)); break;
                case 'h': Stuff.Add(new HeartGuy(at, this)); break;
                case 'T': Stuff.Add(new Tube(at, this, 1)); break;
                case 't': Stuff.Add(new Tube(at, this, 2)); break;
                case 'F': Stuff.Add(new Flower(at, this, new Vector2(0, -1))); break;
                case 'L': Stuff.Add(new StopLight(at, this)); break;
                case 'J': Stuff.Add(new JuiceBox(at, this)); break;
                case 'k': Stuff.Add(new BellBlock(at, this)); break;
                case 'p': Stuff.Add(new PinkBox(at, this)); break;
                case 'c': Stuff.Add(new WeaponStand(at, this, 12)); break;
                case 'x': Stuff.Add(new WeaponStand(at, this, 13)); break;
                case 'r':
                    Rectangle pit = Ground.First(g => g.Left <= x && x < g.Right);
                    Stuff.Add(new RespawnBloc(new Rectangle(pit.X, pit.Y - 150, pit.Width, 150), this, At(pit.X - 200) - new Vector2(0, 1)));
                    break;
            }
        }
    }
}
