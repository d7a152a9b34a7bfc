/*
 * Builds an endless left-to-right chain of rooms and generates each next room just in time, as the
 * player crosses an exit. The constructor rolls the biome lengths, fills three weighted room pools
 * and schedules special rooms at fixed or random indices in IncomingRooms. RandomRoom turns the
 * current room's index into the following room. It takes a room scheduled at that index, or else
 * draws from a pool by biome, theme and level. Update moves the player along the links, asks rooms
 * to load or unload neighbouring ground and rebuilds the small window of rooms that is updated,
 * drawn and scanned by the CheckCollision methods. RandomRoom also carries state across
 * generations: rescheduled shops, arenas and rock rooms, signs, a cat, a high-score machine and a
 * three-part tag round.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using MaskGame;

namespace MaskUp.Shared;

public class World
{
    public enum PlayState
    {
        tuto,
        game
    }

    public enum RunType
    {
        regular,
        pacifist,
        neutral,
        flank
    }

    /// <summary>
    /// Solid world rectangles tested by every collision method. The constructor fills it with the
    /// ground of the first two rooms, and LoadTuto replaces it with the tutorial room's ground. In
    /// between, rooms receive this World in the ground add and remove calls made by Update.
    /// </summary>
    public List<Rectangle> LoadedWorldHitbox;
    /// <summary>
    /// One random source for biome lengths, scheduling, pool levels, tag placement and every
    /// GetBool draw in this class. The constructor creates a new one for each world. Several
    /// methods declare locals named r, a Room or a Rectangle, that hide this field inside their
    /// scope.
    /// </summary>
    System.Random r;


    /// <summary>
    /// Rolled once in the constructor. When true, the first shop is a Shop(true), a cat spawns ten
    /// indices before it, and the static cat furniture on Room is switched on.
    /// </summary>
    public bool missing_cat;
    public bool cat_spawned;
    public bool IceBlocSpawn = false;
    /// <summary>
    /// When set, RandomRoom returns a new room 690 on every call, so the run is that bedrock room
    /// repeated. It gets no scheduled rooms, signs, cat or tags.
    /// </summary>
    public bool purgatoire = false;
    /// <summary>
    /// Guards the one-time scheduling of room 6969 in Update once player corruption exceeds 5.
    /// </summary>
    public bool cloth_mask_spawned = false;
    /// <summary>
    /// Set only in the missing-cat branch of the constructor, together with scheduling room 91, and
    /// handed to the Cat that RandomRoom spawns.
    /// </summary>
    public bool bird_pinata;
    public RunType runType = RunType.regular;

    /// <summary>
    /// Rooms that Update advances and Draw renders. Update rebuilds it every frame from the
    /// player's neighbours in left-to-right order. The collision checks with objects_included scan
    /// the solid objects of exactly these rooms.
    /// </summary>
    public List<Room> Rooms;
    public int GeneratedRooms;
    public int KillCount;
    public int InnocentHitCount;
    /// <summary>
    /// Last cumulative biome boundary, for example 34 for lengths 8, 9, 7 and 10. Below it
    /// RandomRoom walks BiomesList in order and GetCorruptProba uses its first formula. From it on,
    /// themes come from NextRoomTheme and the second corruption formula applies.
    /// </summary>
    public int EndOfTraditionnalBiomes;
    /// <summary>
    /// Player last passed to Update while alive and outside a tutorial, or the one given to the
    /// constructor. LoadTuto edits this player directly.
    /// </summary>
    Player saved_player;

    /// <summary>
    /// room_pool serves normal rooms, arene_pool the arenas with IDs 55 to 66, and corrupted_pool
    /// the rooms that RandomRoom corrupts right after drawing them. RandomRoom calls Initialize
    /// with a level and a theme on each pool before every Next draw.
    /// </summary>
    Pool room_pool;
    Pool arene_pool;
    Pool corrupted_pool;

    /// <summary>
    /// Running totals of BiomesLength, so entry i is the last room index of biome i. Update
    /// compares the current index with the first and last entries to grow room_pool and to place
    /// the car arrow.
    /// </summary>
    public List<int> CumulatedBiomesLength;
    public List<int> BiomesLength;

    public List<int> BossIndexThisCent = new List<int> { 0 };
    /// <summary>
    /// Eight counters, zeroed again by the constructor.
    /// </summary>
    public List<int> EnnemiesKilled = new List<int>() { 0, 0, 0, 0, 0, 0, 0, 0 };

    /// <summary>
    /// Theme order of the four traditional biomes. Positions match BiomesLength and
    /// CumulatedBiomesLength, so biome 0 is pipe and biome 3 is car. The constructor assigns the
    /// same list again.
    /// </summary>
    List<Room.Theme> BiomesList = new List<Room.Theme>() { Room.Theme.pipe, Room.Theme.lab, Room.Theme.plant, Room.Theme.car };
    /// <summary>
    /// Biome that RandomRoom is filling. It moves forward by at most one step per call, once the
    /// current index passes that biome's cumulative end.
    /// </summary>
    int BiomeIndex;

    /// <summary>
    /// Index of the missing-cat Shop(true), from 18 to 29. It stays 0 when the cat is not missing,
    /// and the cat check also requires missing_cat, so 0 is never acted on.
    /// </summary>
    int FirstShopIndex;

    /// <summary>
    /// Static, so shared by every World. The constructor resets both, setting next_tag_room to a
    /// random 3 to 9, and RandomRoom pushes next_tag_room forward as tags are placed.
    /// </summary>
    public static int drones_created = 0;
    public static int next_tag_room = 1;


    /// <summary>
    /// Scheduled rooms as (index, room) pairs. RandomRoom takes the pair whose index equals the
    /// current room's index, so a room keyed at N becomes the room attached after room N.
    /// AddFutureRoom keeps the indices distinct, and the fixed pairs the constructor writes
    /// directly are distinct as well.
    /// </summary>
    List<(int, Room)> IncomingRooms;

    /// <summary>
    /// Per-frame step. Crossing the current room's exit moves the player one room right and
    /// generates a new neighbour if the chain ends there. Crossing its entrance moves the player
    /// one room left. Both moves are skipped while the player is dead or in a Tutorial, but the
    /// room window below is rebuilt and updated in every case.
    /// </summary>
    public void Update(GameTime gameTime, Player player)
    {
        if (!player.death && player.ObjectRoom is not Tutorial)
        {
            saved_player = player;
            // Moving right: the current room first drops its predecessor's ground, when it has
            // one, so only the neighbourhood of the room being entered stays loaded.
            if (player.FeetPosition.X > player.ObjectRoom.Exit.X)
            {
                if (player.ObjectRoom.PreviousRoom != null)
                {
                    player.ObjectRoom.RemovePreviousRoomGround(this);
                }
                player.ObjectRoom = player.ObjectRoom.NextRoom;


                // The chain ends at the room just entered, so one more room is generated now, a
                // room ahead of the player. Walking back and forth never regenerates, because
                // NextRoom is then already set.
                if (player.ObjectRoom.NextRoom == null)
                {
                    // Scheduled at the current index, so the RandomRoom call below normally
                    // returns it at once. If that index is already taken, the room scheduled there
                    // is used now and AddFutureRoom moves this one to the next free index.
                    if (!cloth_mask_spawned && player.corruption > 5)
                    {
                        cloth_mask_spawned = true;
                        AddFutureRoom((player.ObjectRoom.index, new Room(6969, Room.Theme.bedrock)));
                    }

                    Room r = AttachNewRoom(player);

                    // At the last traditional biome boundary, the newly linked room gets the car
                    // arrow furniture at the current room's Entrance position. A corrupted car
                    // room gets none.
                    if (player.ObjectRoom.index == CumulatedBiomesLength[CumulatedBiomesLength.Count - 1])
                    {
                        if (!(r.is_corrupted && r.theme == Room.Theme.car))
                            player.ObjectRoom.NextRoom.furniture.Add(new Furniture(Furniture.car_special_arrow, player.ObjectRoom.Entrance));
                    }

                    // Generating past the last room of the first biome adds the harder general
                    // rooms to room_pool for the rest of the run.
                    if (player.ObjectRoom.index == CumulatedBiomesLength[0])
                    {
                        AddHarderRoomsToPool(room_pool);
                    }

                }
                // Runs on every rightward step, including into rooms generated earlier, so the
                // ground ahead is loaded again after backtracking.
                player.ObjectRoom.AddNextRoomGround(this);
            }

            // Moving left never generates. The next room's ground is unloaded and, if the room now
            // entered has a predecessor, that ground is loaded, so one neighbour on each side
            // stays solid.
            if (player.FeetPosition.X < player.ObjectRoom.Entrance.X)
            {

                player.ObjectRoom.RemoveNextRoomGround(this, true);
                player.ObjectRoom = player.ObjectRoom.PreviousRoom;
                if (player.ObjectRoom.PreviousRoom != null)
                    player.ObjectRoom.AddPreviousRoomGround(this);
            }
        }
        // Active window in left-to-right order: previous, current and next. A side whose neighbour
        // is a SmallRoom is widened by one more room, so the room beyond a small connector keeps
        // updating and drawing. With SmallRooms on both sides the list holds five rooms.
        Rooms = new List<Room>();
        if (player.ObjectRoom.PreviousRoom is SmallRoom)
            Rooms.Add(player.ObjectRoom.PreviousRoom.PreviousRoom);
        if (player.ObjectRoom.PreviousRoom != null)
            Rooms.Add(player.ObjectRoom.PreviousRoom);
        Rooms.Add(player.ObjectRoom);
        if (player.ObjectRoom.NextRoom != null)
            Rooms.Add(player.ObjectRoom.NextRoom);
        if (player.ObjectRoom.NextRoom is SmallRoom)
            Rooms.Add(player.ObjectRoom.NextRoom.NextRoom);

        // Each active room is advanced with this World and the player.
        foreach (Room r in Rooms)
        {
            r.Update(gameTime, this, player);
        }


    }

    /// <summary>
    /// Generates a room, links it both ways after the player's room and sets its entrance. When
    /// that room is a SmallRoom, a second room is generated and linked after it. During that second
    /// RandomRoom call the player's index is raised by one, so every index-keyed rule treats it as
    /// following index + 1, and the index is then restored. Returns the first new room. The
    /// constructor uses this to build room 2 before any Update.
    /// </summary>
    private Room AttachNewRoom(Player player) // This corectly attach small pipes to room
    {
        Room r = RandomRoom(player);




        player.ObjectRoom.NextRoom = r;
        r.PreviousRoom = player.ObjectRoom;

        r.SetEntrance(true);

        if (r is SmallRoom)
        {
            Console.WriteLine("small room generated, adding next room");
            // RandomRoom reads player.ObjectRoom.index for scheduled rooms, biome, level, signs,
            // cat and tags. At index 40, for example, the room after the SmallRoom is chosen as if
            // from 41. The decrement must follow, or the current room would keep the wrong index.
            player.ObjectRoom.index += 1;
            Room next = RandomRoom(player);
            player.ObjectRoom.index -= 1;
            r.NextRoom = next;
            next.PreviousRoom = r;
            next.SetEntrance(true);
        }

        return r;
    }

    /// <summary>
    /// Sets up a fresh run. The order matters: biome lengths, pools, the schedule, missing_cat and
    /// FirstShopIndex must all exist before AttachNewRoom, because that call runs RandomRoom for
    /// room 2. With purgatoire the run starts in room 690 instead of room 1.
    /// </summary>
    public World(Player player, bool purgatoire = false)
    {
        GeneratedRooms = 2;

        BiomesList = new List<Room.Theme>() { Room.Theme.pipe, Room.Theme.lab, Room.Theme.plant, Room.Theme.car };
        r = new Random();
        BiomeIndex = 0;
        this.purgatoire = purgatoire;

        // Random.Next upper bounds are exclusive, so the first biome has 7 or 8 rooms and the
        // others 7 to 10.
        BiomesLength = new List<int>
        {
            r.Next(7, 9),
            r.Next(7, 11),
            r.Next(7, 11),
            r.Next(7, 11),
        };

        room_pool = new Pool();
        arene_pool = new Pool();
        corrupted_pool = new Pool();

        AddRoomsToPool(room_pool);
        AddArenesToPool(arene_pool);
        AddCorruptedRoomsToPool(corrupted_pool);

        // room_pool starts initialized at level 0 for three themes. RandomRoom initializes it
        // again before each of its draws.
        room_pool.Initialize(0f, Room.Theme.pipe, Room.Theme.plant, Room.Theme.lab);

        // Example: lengths 8, 9, 7 and 10 give totals 8, 17, 24 and 34, so EndOfTraditionnalBiomes
        // is 34.
        CumulatedBiomesLength = new List<int>();
        for (int i = 0; i < BiomesLength.Count; i++)
        {
            CumulatedBiomesLength.Add((i > 0 ? CumulatedBiomesLength[i - 1] : 0) + BiomesLength[i]);
        }
        EndOfTraditionnalBiomes = CumulatedBiomesLength[CumulatedBiomesLength.Count - 1];

        EnnemiesKilled = new List<int>() { 0, 0, 0, 0, 0, 0, 0, 0 };

        // These statics outlive a World, so each run resets them here. RandomRoom raises
        // DarkShop.DarkShopIndex once per finished tag round.
        drones_created = 0;
        next_tag_room = r.Next(3, 10);
        DarkShop.DarkShopIndex = 0;


        saved_player = player;

        LoadedWorldHitbox = new List<Rectangle>();
        KillCount = 0;
        InnocentHitCount = 0;

        // Fixed schedule: one special room near each hundred and room 673 at 999. The loop below
        // adds 21 rooms with ID 672 at indices 899 to 919, pipe on odd indices and car on even
        // ones. These pairs are written directly, so later AddFutureRoom calls probe around them.
        IncomingRooms = new List<(int, Room)>()
        {
            (99, new Room(153, Room.Theme.lab)),
            (199, new Room(666, Room.Theme.bedrock)),
            (299, new Room(273, Room.Theme.plant)),
            (399, new Room(667, Room.Theme.pipe)),
            (499, new Room(668, Room.Theme.car)),
            (599, new Room(669, Room.Theme.bedrock)),
            (699, new Room(670, Room.Theme.car)),
            (799, new Room(671, Room.Theme.pipe)),
            (999, new Room(673, Room.Theme.tuto))

        };
        for (int i = 899; i < 920; i++)
        {
            IncomingRooms.Add((i, new Room(672, i % 2 == 1 ? Room.Theme.pipe : Room.Theme.car)));
        }




        // Room 90 in mess at a random index from 100 to 299, shifted up if that index is taken.
        AddFutureRoom((r.Next(100, 300), new Room(90, Room.Theme.mess)));

        // Marble room 665 right after the last traditional biome. RandomRoom never corrupts ID
        // 665.
        AddFutureRoom(
            (EndOfTraditionnalBiomes,
            new Room(665, Room.Theme.marble)));

        // Car room 300 at the plant-to-car boundary, the third cumulative total.
        AddFutureRoom((CumulatedBiomesLength[2], new Room(300, Room.Theme.car)));

        // A rock SmallRoom six rooms past the lab biome. Drawing it schedules further rock
        // SmallRooms for the rest of the run.
        AddFutureRoom((CumulatedBiomesLength[1] + 6, new SmallRoom(101, Room.Theme.rock)));

        // Missing-cat odds depend on the save: certain while mask 24 is locked, a 0.6 draw while
        // mask 39 is locked, otherwise a 0.15 draw.
        if (!Save.Instance.MasksUnlock[24])
        {
            missing_cat = true;
        }
        else if (!Save.Instance.MasksUnlock[39])
        {
            missing_cat = Game1.GetBool(r, 0.6f);

        }
        else
        {
            missing_cat = Game1.GetBool(r, 0.15f);
        }
        // Room's cat furniture switch is static, so it is set here, before any room is generated.
        if (missing_cat)
        {
            Room.AddMissingCatFurniture();
        }
        else
        {
            Room.RemoveMissingCatFurniture();
        }
        cat_spawned = false;
        bird_pinata = false;
        if (missing_cat)
        {
            // The cat spawns at FirstShopIndex - 10, which lies from 8 to 19.
            FirstShopIndex = r.Next(18, 30);
            AddFutureRoom((FirstShopIndex, new Shop(true)));
            // The FirstShopIndex > 21 check keeps FirstShopIndex - 20 at 2 or more, the 5%
            // fallback included, since the chain only reaches indices from 1 up.
            if (FirstShopIndex > 21 && ((!Save.Instance.MasksUnlock[39] && Game1.GetBool(r, 0.5f)) || Game1.GetBool(r, 0.05f)))
            {
                AddFutureRoom((FirstShopIndex - 20, new Room(91, Room.Theme.mess)));
                bird_pinata = true;
            }
        }
        else
        {
            // Without the cat, the first regular shop usually falls at 10 to 26 and on a 0.05 draw
            // anywhere from 3 to 32. Either way, drawing it schedules the next shop.
            if (Game1.GetBool(r, 0.95f))
            {
                AddFutureRoom((r.Next(10, 27), new Shop(false)));
            }
            else
            {
                AddFutureRoom((r.Next(3, 33), new Shop(false)));
            }
            // Room 92 in lab, two indices after the first biome ends. It is a 0.6 draw while mask
            // 25 is locked, and a 0.05 draw either way.
            if ((!Save.Instance.MasksUnlock[25] && Game1.GetBool(r, 0.6f)) || Game1.GetBool(r, 0.05f))
            {
                AddFutureRoom((CumulatedBiomesLength[0] + 2, new Room(92, Room.Theme.lab)));
            }
        }

        // First arena, 12 rooms past the last traditional biome. Its ID comes from arene_pool
        // initialized for the theme NextRoomTheme gives that index, and drawing it later schedules
        // the next arena.
        int arena_index = CumulatedBiomesLength[3] + 12;
        arene_pool.Initialize(1f, NextRoomTheme(arena_index));
        Room arena = new Room(arene_pool.Next(), NextRoomTheme(arena_index));
        AddFutureRoom((arena_index, arena));




        if (purgatoire)
        {
            player.ObjectRoom = new Room(690, Room.Theme.bedrock);
        }
        else
        {
            player.ObjectRoom = new Room(1, Room.Theme.pipe);
            // Flying mask in the start room: a 0.1 draw while mask 46 is locked, plus a 0.01 draw
            // either way.
            if ((!Save.Instance.MasksUnlock[46] && Game1.GetBool(r, 0.1f)) || Game1.GetBool(r, 0.01f))
                player.ObjectRoom.Stuff.Add(new FlyingMask(new Vector2(500, 150), player.ObjectRoom));
        }

        // The index must be set before AttachNewRoom, because RandomRoom keys every rule on it.
        // Both start rooms get index 1.
        player.ObjectRoom.index = 1;
        AttachNewRoom(player);
        player.ObjectRoom.Wall(this);
        // Only the ground of the first two rooms is loaded at start. Update loads more as the
        // player moves.
        LoadedWorldHitbox.AddRange(player.ObjectRoom.Ground.Cast<Rectangle>().ToList());
        LoadedWorldHitbox.AddRange(player.ObjectRoom.NextRoom.Ground.Cast<Rectangle>().ToList());

        // Enemies in the start room are collected into RemovedStuff in one pass and removed from
        // Stuff in a second. Removing them inside the first loop would change Stuff while it is
        // being enumerated, which throws.
        foreach (PhysicalObject o in player.ObjectRoom.Stuff)
        {
            if (o is Ennemy)
            {
                player.ObjectRoom.RemovedStuff.Add(o);
            }
        }
        foreach (PhysicalObject o in player.ObjectRoom.RemovedStuff)
        {
            player.ObjectRoom.Stuff.Remove(o);
        }

        // Initial window. Update rebuilds it in left-to-right order on its first call.
        Rooms = new List<Room>
        {
            player.ObjectRoom.NextRoom,
            player.ObjectRoom
        };
    }

    /// <summary>
    /// Schedules a room at the requested index or, if that index is taken, at the nearest free
    /// index above it. Example: with 99 and 100 taken, a request for 99 lands on 101. Each probe
    /// scans the whole list, so an index is accepted only after a full pass without a match.
    /// </summary>
    void AddFutureRoom((int, Room) t)
    {
        bool ok;
        int int2 = t.Item1;
        do
        {
            ok = true;
            foreach ((int, Room) t2 in IncomingRooms)
            {
                if (t2.Item1 == int2)
                    ok = false;
            }
            if (!ok)
                int2++;
        } while (!ok);
        IncomingRooms.Add((int2, t.Item2));
    }

    public static void LoadContent(ContentManager Content)
    {
        Room.LoadContent(Content);
    }



    /// <summary>
    /// All backgrounds are drawn before any room's foreground, so a neighbour's background cannot
    /// cover content that reaches across a room boundary.
    /// </summary>
    public void Draw(SpriteBatch spriteBatch)
    {
        foreach (Room r in Rooms)
        {
            r.DrawBG(spriteBatch);
        }
        foreach (Room r in Rooms)
        {
            r.Draw(spriteBatch);
        }
    }

    /// <summary>
    /// Produces the room that follows the player's current room, keyed on player.ObjectRoom.index.
    /// Choice order: the purgatory room; a room scheduled at that index; a rare weapon room; a pool
    /// draw by biome inside the traditional biomes; a pool draw by NextRoomTheme after them.
    /// Per-index side effects follow and may touch the new room, the current room or its next room:
    /// signs, high-score machine, cat and tags.
    /// </summary>
    public Room RandomRoom(Player player)
    {
        if (purgatoire)
        {
            return new Room(690, Room.Theme.bedrock);
        }
        Room room;

        bool future_room = false;
        (int, Room) future_room_temp = (0, new Room(0, Room.Theme.bedrock));
        // Scheduled indices are kept distinct, so at most one entry matches.
        foreach ((int, Room) t in IncomingRooms)
        {
            if (t.Item1 == player.ObjectRoom.index)
            {
                future_room_temp = t;
                future_room = true;
            }
        }

        if (future_room)
        {
            room = future_room_temp.Item2;
            IncomingRooms.Remove(future_room_temp);
            // Scheduled rooms are corrupted with the same odds as pool rooms, except the marble
            // room 665, shops, and arenas 55 to 66.
            if (Game1.GetBool(r, GetCorruptProba(player)) && room.ID != 665 && !(room is Shop))
            {
                if (room.ID < 55 || room.ID > 66)
                    room.Corrupt();
            }
            // Shops, arenas and rock SmallRooms each schedule their successor, so they recur for
            // the whole run. The next shop lands 6 to 48 rooms later: the nested draws pick a
            // lower bound from 6 to 19 and an exclusive upper bound from 30 to 49.
            if (room is Shop)
            {
                AddFutureRoom((future_room_temp.Item1 + r.Next(r.Next(6, 20), r.Next(30, 50)), new Shop(false)));
            }
            else if (55 <= room.ID && room.ID <= 66)
            {
                // The next arena goes 20 to 49 rooms later, with its ID drawn for the theme of
                // that index.
                int arena_index = future_room_temp.Item1 + r.Next(20, 50);
                arene_pool.Initialize(1f, NextRoomTheme(arena_index));
                Room arena = new Room(arene_pool.Next(), NextRoomTheme(arena_index));
                AddFutureRoom((arena_index, arena));
            }
            else if (room.ID == 100 || room.ID == 101)
            {
                // Both rock SmallRoom IDs schedule a SmallRoom 100 between 35 and 54 rooms later.
                AddFutureRoom((future_room_temp.Item1 + r.Next(35, 55), new SmallRoom(100, Room.Theme.rock)));
            }
        }
        else
        {
            // Weapon room: a 0.0005 chance per generation, tried only while the player lacks the
            // saber or the shotgun.
            if ((!player.has_saber || !player.has_shotgun) && r.NextDouble() <= 0.0005f)
            {
                room = GetWeaponRoom(player);
            }
            else if (player.ObjectRoom.index < EndOfTraditionnalBiomes)
            {
                Room.Theme theme = Room.Theme.pipe;
                // index_biome_limit works out to CumulatedBiomesLength[BiomeIndex], the current
                // biome's last index. With totals 8, 17, 24 and 34 and BiomeIndex 0, the call at
                // index 9 moves to biome 1, lab. Only one step is taken per call.
                int index_biome_limit = (BiomeIndex == 0 ? 0 : CumulatedBiomesLength[(BiomeIndex - 1) % BiomesLength.Count]) + BiomesLength[BiomeIndex % BiomesLength.Count];

                if (player.ObjectRoom.index > index_biome_limit)
                {
                    BiomeIndex++;
                }
                BiomeIndex %= BiomesList.Count;
                theme = BiomesList[BiomeIndex];

                // Bounds of the chosen biome: the previous cumulative total (0 for the first
                // biome) and its own total.
                int limit_inf = BiomeIndex == 0 ? 0 : CumulatedBiomesLength[BiomeIndex - 1];
                int limit_max = CumulatedBiomesLength[BiomeIndex];
                // The corruption level uses integer arithmetic. With an end of 34, index 20 gives
                // 60 / 34 = 1 and index 10 gives 0. A result of 0 is raised to 0.5, so the
                // corrupted pool always receives at least 0.5.
                if (Game1.GetBool(r, GetCorruptProba(player)))
                {
                    float corruption = 0f;
                    corruption = 3 * (player.ObjectRoom.index) / (EndOfTraditionnalBiomes);
                    if (corruption <= 0.5f) corruption = 0.5f;
                    corrupted_pool.Initialize(corruption, theme);
                    room = new Room(corrupted_pool.Next(), theme);
                    room.Corrupt();
                }
                else
                {
                    // Float arithmetic, so the level climbs from 1 at a biome's first index toward
                    // 5 at its last. With bounds 8 and 17: index 9 gives 1, index 12 gives 4 * 3 /
                    // 9 + 1 ≈ 2.33, and index 17 gives 4 * 8 / 9 + 1 ≈ 4.56.
                    float difficulty = 0f;
                    difficulty = 4f * ((player.ObjectRoom.index) - 1 - limit_inf) / (limit_max - limit_inf) + 1;
                    if (difficulty <= 0.5f) difficulty = 0.5f;
                    room_pool.Initialize(difficulty, theme);
                    room = new Room(room_pool.Next(), theme);
                }
            }
            else
            {

                // After the traditional biomes, the theme comes from the current index and the
                // level grows with it. The corrupted and normal draws below use the same level.
                Room.Theme next_theme = NextRoomTheme(player);



                float corruption = 0f;
                // Mess rooms use index / 27, so 54 gives 2. Other themes use index * 0.1 * 0.66,
                // so 50 gives 3.3; the cap of 1000 is reached at index 10000 and becomes 660 after
                // the 0.66 factor.
                if (next_theme == Room.Theme.mess)
                {
                    corruption = player.ObjectRoom.index / 27f;
                }
                else
                {
                    corruption = Math.Min(player.ObjectRoom.index * 0.1f, 1000f);
                    corruption *= 0.66f;
                }


                if (Game1.GetBool(r, GetCorruptProba(player)))
                {
                    corrupted_pool.Initialize(corruption, next_theme);
                    room = new Room(corrupted_pool.Next(), next_theme);
                    room.Corrupt();
                }
                else
                {
                    room_pool.Initialize(corruption, next_theme);
                    room = new Room(room_pool.Next(), next_theme);
                }
            }

        }
        // A sign goes into the new room at every index divisible by 4, carrying index + 1. This
        // happens when the theme continues or the run is past the traditional biomes. Corrupted
        // car rooms get no sign.
        if (player.ObjectRoom.theme == room.theme || player.ObjectRoom.index > CumulatedBiomesLength[CumulatedBiomesLength.Count - 1])
        {
            if (player.ObjectRoom.index % 4 == 0)
            {
                if (!(room.is_corrupted && room.theme == Room.Theme.car))
                    room.furniture.Add(new Panneau(room.theme, room.Entrance, player.ObjectRoom.index + 1));
            }
        }

        // The high-score machine goes at the exit of the room whose index equals the saved high
        // score. Nothing is placed when the high score is 0. On the draw after a SmallRoom the
        // raised index is the SmallRoom's, already linked as the next room.
        if (player.ObjectRoom.index == Save.Instance.HighScore && Save.Instance.HighScore > 0)
        {
            // When Update generates, the new room is not linked yet and NextRoom is null, so the
            // machine goes at the current room's exit.
            Room machine_room = player.ObjectRoom.NextRoom ?? player.ObjectRoom;
            machine_room.Stuff.Add(new HighScoreMachine(machine_room.Exit, machine_room, false));
        }

        // The cat goes into the current room at its exit, not into the new room, once per world
        // when the index reaches FirstShopIndex - 10.
        if (missing_cat && player.ObjectRoom.index == FirstShopIndex - 10 && !cat_spawned)
        {
            player.ObjectRoom.Stuff.Add(new Cat(player.ObjectRoom, player.ObjectRoom.Exit, bird_pinata));
            cat_spawned = true;
        }

        // Tag round: once the index reaches next_tag_room, each generation places one tag in the
        // new room, in the order tag 2, tag 3, tag 1 given by the log text. Between placements
        // next_tag_room is set to index + 1, so the following generation continues the round.
        // Placing tag 1 ends the round and starts the wait for the next one. Tags are inserted at
        // the front of Stuff.
        if (next_tag_room <= player.ObjectRoom.index)
        {
            if (LastTagSpawned == null)
            {
                // First round only: the trio is built here, each Tag constructed with the one
                // before it. t3's link to t2 is what the later branches follow.
                t1 = new Tag(null, new Vector2(150, 0), null);
                t2 = new Tag(room, new Vector2(150, 0), t1);

                t3 = new Tag(null, new Vector2(150, 0), t2);
                t2.ObjectRoom = room;
                // Tag 2 lands in the half of the room next to the exit, tag 3 within 400 of the
                // exit, tag 1 within 120.
                t2.FeetPosition = GetTagPosition(room, (int)room.Exit.X / 2);
                room.Stuff.Insert(0, t2);
                Console.WriteLine("Last tag was null. Added tag 2 in " + room.ID);
                LastTagSpawned = t2;
                next_tag_room = player.ObjectRoom.index + 1;
            }
            else if (LastTagSpawned.number == 3)
            {
                t1.ObjectRoom = room;
                t1.FeetPosition = GetTagPosition(room, (int)room.Exit.X - 120);
                room.Stuff.Insert(0, t1);
                Console.WriteLine("Last tag was 3. Added tag 1 in " + room.ID);
                LastTagSpawned = t1;
                // Ending the round: the next round starts 15 to 24 indices later, a fresh linked
                // trio replaces the placed tags, and DarkShop.DarkShopIndex rises by one.
                next_tag_room = player.ObjectRoom.index + r.Next(15, 25);


                t1 = new Tag(null, new Vector2(150, 0), null);
                t2 = new Tag(room, new Vector2(150, 0), t1);

                t3 = new Tag(null, new Vector2(150, 0), t2);

                DarkShop.DarkShopIndex++;
            }
            else if (LastTagSpawned.number == 2)
            {
                t3.ObjectRoom = room;
                t3.FeetPosition = GetTagPosition(room, 400);
                room.Stuff.Insert(0, t3);
                Console.WriteLine("Last tag was 2. Added tag 3 in " + room.ID);
                LastTagSpawned = t3;
                next_tag_room = player.ObjectRoom.index + 1;
            }
            else if (LastTagSpawned.number == 1)
            {
                t2.ObjectRoom = room;
                t2.FeetPosition = GetTagPosition(room, (int)room.Exit.X / 2);
                room.Stuff.Insert(0, t2);
                Console.WriteLine("Last tag was 1. Added tag 2 in " + room.ID);
                next_tag_room = player.ObjectRoom.index + 1;
                LastTagSpawned = t2;
            }
        }

        return room;
    }

    /// <summary>
    /// Maps player corruption to a chance. Inside the traditional biomes 0.5 gives 0, 0.75 gives
    /// 0.5 and 1 gives 1. Afterwards 0.3 gives 0, 0.65 gives 0.5 and 1 gives 1. Values below those
    /// thresholds give negatives and values above 1 give more than 1.
    /// </summary>
    float GetCorruptProba(Player player)
    {
        if (player.ObjectRoom.index < EndOfTraditionnalBiomes)
            return (player.corruption - 0.5f) * 2f;
        else return (player.corruption - 0.3f) * 1f / 0.7f;
    }

    /// <summary>
    /// Picks a weapon room by what the player lacks: 674 when only the saber is missing, 675 when
    /// only the shotgun is missing, and a 0.5 draw between them when both are missing.
    /// </summary>
    Room GetWeaponRoom(Player player)
    {
        if (player.has_saber && !player.has_shotgun)
        {
            return new Room(675, Room.Theme.japan);
        }
        if (!player.has_saber && player.has_shotgun)
        {
            return new Room(674, Room.Theme.japan);
        }
        if (Game1.GetBool(r, 0.5f))
        {
            return new Room(674, Room.Theme.japan);
        }
        else
        {
            return new Room(675, Room.Theme.japan);
        }
    }

    private Room.Theme NextRoomTheme(Player player)
    {
        return NextRoomTheme(player.ObjectRoom.index);
    }
    /// <summary>
    /// Theme for an index after the traditional biomes; it also themes arenas. Past
    /// EndOfTraditionnalBiomes + 5, multiples of 9 and indices ending in 49, 50 or 51 are mess.
    /// Otherwise v = Index % 9 + (Index % 81) / 9f is taken mod 8, which gives a value in [0, 8),
    /// so the last test always holds. Example: 40 gives 4 + 4.44 = 8.44, which mod 8 is 0.44, so
    /// car; 47 gives 2 + 5.22 = 7.22, so plant.
    /// </summary>
    private Room.Theme NextRoomTheme(int Index)
    {
        Room.Theme theme = Room.Theme.pipe;

        if (Index > EndOfTraditionnalBiomes + 5 && (Index % 9 == 0 || (48 < Index % 100 && Index % 100 < 52)))
        {
            theme = Room.Theme.mess;
        }
        else if (((Index % 9) + (Index % 81 / 9f)) % 8 < 2)
        {
            theme = Room.Theme.car;
        }
        else if (((Index % 9) + (Index % 81 / 9f)) % 8 < 4)
        {
            theme = Room.Theme.pipe;
        }
        else if (((Index % 9) + (Index % 81 / 9f)) % 8 < 6)
        {
            theme = Room.Theme.lab;
        }
        else if (((Index % 9) + (Index % 81 / 9f)) % 8 < 8)
        {
            theme = Room.Theme.plant;
        }
        return theme;
    }


    /// <summary>
    /// Returns true if the moved copy of the rectangle intersects any loaded world rectangle. With
    /// objects_included, a hit on any solid object's Hurtbox in the active rooms also counts.
    /// Rectangle is a value type, so the caller's rectangle is not moved. Example: (10, 10, 20, 20)
    /// with movement (5, 0) tests (15, 10, 20, 20).
    /// </summary>
    public bool CheckCollision(Rectangle rectangle, Vector2 movement, bool objects_included = false)
    {
        /*
         * Simule un deplacement pour voir si il entre en colision avec le monde
         * 
         * rectangle    |    Le rectangle a testaer
         * movement     |    Le deplacement du rectangle
         * 
         * */
        Rectangle test = rectangle;
        test.Offset(movement);

        bool b = false;
        foreach (Rectangle r in LoadedWorldHitbox)
        {
            if (test.Intersects(r))
            {
                b = true;
            }
        }

        if (objects_included)
        {
            foreach (Room r in Rooms)
            {
                foreach (PhysicalObject o in r.Stuff)
                {
                    if (o.is_solid && o.Hurtbox.Intersects(test))
                    {
                        b = true;
                    }
                }
            }
        }

        return b;
    }

    /// <summary>
    /// Same test for a box whose bottom centre sits at FeetPosition. Feet at (100, 200) with size
    /// (30, 50) give a 30 by 50 rectangle at (85, 150). Flooring moves fractional positions toward
    /// negative infinity, not toward zero.
    /// </summary>
    public bool CheckCollision(Vector2 FeetPosition, Vector2 Size, bool objects_included = false)
    {
       
        Rectangle test = new Rectangle();
        test.X = (int)Math.Floor(FeetPosition.X - (Size.X / 2));
        test.Y = (int)Math.Floor(FeetPosition.Y - Size.Y);
        test.Width = (int)Math.Floor(Size.X);
        test.Height = (int)Math.Floor(Size.Y);

        bool b = false;
        foreach (Rectangle r in LoadedWorldHitbox)
        {
            if (test.Intersects(r))
            {
                b = true;
            }
        }

        if (objects_included)
        {
            foreach (Room r in Rooms)
            {
                foreach (PhysicalObject o in r.Stuff)
                {
                    if (o.is_solid && o.Hurtbox.Intersects(test))
                    {
                        b = true;
                    }
                }
            }
        }

        return b;
    }

    /// <summary>
    /// World-only version of the first overload. It returns every intersecting loaded rectangle, or
    /// an empty list when nothing hits, so a caller can respond to each one.
    /// </summary>
    public List<Rectangle> CheckCollisionReturnRectangles(Rectangle rectangle, Vector2 movement)
    {
        /*
         * Simule un deplacement pour voir si il entre en colision avec le monde
         * 
         * rectangle    |    Le rectangle a testaer
         * movement     |    Le deplacement du rectangle
         * 
         * */
        Rectangle test = rectangle;
        test.Offset(movement);
        List<Rectangle> l = new List<Rectangle>();
        foreach (Rectangle r in LoadedWorldHitbox)
        {
            if (test.Intersects(r))
            {
                l.Add(r);

            }
        }
        return l;
    }

    /// <summary>
    /// Replaces the saved player's room with Tutorial 1000 + tutoID and reloads the hitbox with
    /// only that room's ground. Each ID sets a spawn point, form and state. From 4 up the player is
    /// an idle human with the human hurtbox, and IDs above 5 keep the current FeetPosition. Update
    /// skips room transitions inside a Tutorial, so this room is never chained to others.
    /// </summary>
    public void LoadTuto(int tutoID)
    {
        LoadedWorldHitbox = new List<Rectangle>();
        saved_player.ObjectRoom = new Tutorial(1000 + tutoID);
        if (tutoID == 1)
        {
            saved_player.FeetPosition = new Vector2(153, -1);
            saved_player.CurrentForm = Player.PlayerForm.slug;
            saved_player.CurrentState = Player.PlayerState.idle;

        }
        if (tutoID == 2)
        {
            saved_player.FeetPosition = new Vector2(460, -1);
            saved_player.CurrentForm = Player.PlayerForm.human;
            saved_player.HurtboxSize = Player.human_hurtboxSize;
            saved_player.CurrentState = Player.PlayerState.slime_to_human;

        }
        if (tutoID == 3)
        {
            saved_player.FeetPosition = new Vector2(-1200, -1);
            saved_player.CurrentForm = Player.PlayerForm.buff;
            saved_player.CurrentState = Player.PlayerState.idle;
        }
        if (tutoID >= 4)
        {
            saved_player.HurtboxSize = Player.human_hurtboxSize;
            saved_player.CurrentForm = Player.PlayerForm.human;
            saved_player.CurrentState = Player.PlayerState.idle;
            if (tutoID == 4)
            {
                saved_player.FeetPosition = new Vector2(300, -1);
            }
            if (tutoID == 5)
            {
                saved_player.FeetPosition = new Vector2(220, -60);
            }

        }

        LoadedWorldHitbox.AddRange(saved_player.ObjectRoom.Ground.Cast<Rectangle>().ToList());
        // Centre and destination both take the spawn point, so the camera starts with no gap
        // between them.
        Camera.CenterPosition = saved_player.FeetPosition;
        Camera.CenterPositionDestination = Camera.CenterPosition;
        saved_player.ObjectRoom.GetFurniture(Room.Theme.tuto, 1000, true);

    }

    /// <summary>
    /// Tag trio for the current round and the last tag placed. All are null until RandomRoom starts
    /// the first round.
    /// </summary>
    Tag LastTagSpawned;
    Tag t1;
    Tag t2;
    Tag t3;

    /// <summary>
    /// A distance equal to Exit.X lets the point fall anywhere from x 0 up to the exit.
    /// </summary>
    private Vector2 GetTagPosition(Room room)
    {
        return GetTagPosition(room, (int)room.Exit.X);
    }
    /// <summary>
    /// Rejection sampling. Each draw takes x in [0, Exit.X) and y from min(entrance, exit Y) - 350
    /// up to max + 200. A point is accepted only when x is at least Exit.X - DistanceFromExit and a
    /// 40 by 120 box around it touches no ground rectangle. Example: exit (2000, 300), entrance Y
    /// 500, distance 1000 give y in [-50, 700) and x in [1000, 2000).
    /// </summary>
    private Vector2 GetTagPosition(Room room, int DistanceFromExit)
    {
        int minY = (int)Math.Min(room.Entrance.Y, room.Exit.Y);
        int maxY = (int)Math.Max(room.Entrance.Y, room.Exit.Y);
        minY -= 350;
        maxY += 200;

        Rectangle pos_interval = new Rectangle((int)room.Exit.X - DistanceFromExit, minY, (int)room.Exit.X, maxY - minY);

        Point pos = new Point(0, 0);
        bool first = true;

        // The non-short-circuit | evaluates both sides. first doubles as the retry flag: it forces
        // the first draw and is set again when the box hits ground.
        while (!(pos_interval.Contains(pos)) | first)
        {
            pos = new Point(r.Next(0, (int)room.Exit.X), r.Next(minY, maxY));
            first = false;


            foreach (Rectangle rect in room.Ground)
            {
                Rectangle pos_test = new Rectangle(pos.X - 20, pos.Y - 40, 40, 120); //Possibly too high, but prevents innocents left under tag
                if (pos_test.Intersects(rect))
                {
                    first = true;
                }
            }
        }

        return pos.ToVector2();
    }

    /// <summary>
    /// Arena IDs 55 to 66, the same range RandomRoom checks to chain arenas and to skip corruption.
    /// Every entry passes 1f as its first number. Each arena lists the themes it may appear under,
    /// and 63 appears only in mess.
    /// </summary>
    private void AddArenesToPool(Pool pool)
    {
        pool.addRoom(55, 1f, 1f, Room.Theme.pipe, Room.Theme.plant, Room.Theme.lab, Room.Theme.car, Room.Theme.mess);
        pool.addRoom(56, 1f, 1f, Room.Theme.pipe, Room.Theme.plant, Room.Theme.lab, Room.Theme.car, Room.Theme.mess);
        pool.addRoom(57, 1f, 1f, Room.Theme.pipe, Room.Theme.plant, Room.Theme.lab, Room.Theme.car, Room.Theme.mess);
        pool.addRoom(58, 1f, 1f, Room.Theme.pipe, Room.Theme.plant, Room.Theme.lab, Room.Theme.car, Room.Theme.mess);
        pool.addRoom(59, 1f, 1f, Room.Theme.pipe, Room.Theme.plant, Room.Theme.lab, Room.Theme.car, Room.Theme.mess);
        pool.addRoom(60, 1f, 3f, Room.Theme.plant, Room.Theme.mess);
        pool.addRoom(61, 1f, 3f, Room.Theme.lab, Room.Theme.mess);
        pool.addRoom(62, 1f, 1f, Room.Theme.car, Room.Theme.mess);
        pool.addRoom(63, 1f, 4f, Room.Theme.mess);
        pool.addRoom(64, 1f, 3f, Room.Theme.lab, Room.Theme.mess);
        pool.addRoom(65, 1f, 3f, Room.Theme.plant, Room.Theme.mess);
        pool.addRoom(66, 1f, 2f, Room.Theme.pipe, Room.Theme.plant, Room.Theme.lab, Room.Theme.car, Room.Theme.mess);
    }

    /// <summary>
    /// Normal-room catalogue. Each entry gives a room ID, a number on the same 0 to 8 scale as the
    /// levels RandomRoom passes to Initialize, a second number, then the allowed themes. General
    /// IDs 1 to 47 and 77 serve several themes. The blocks in the 130s to 170s, 250s to 280s, 300s
    /// and 400s each serve one theme.
    /// </summary>
    private void AddRoomsToPool(Pool pool)
    {
        //Room Distribution
        pool.addRoom(1, 0f, 1, Room.Theme.pipe, Room.Theme.plant, Room.Theme.lab, Room.Theme.car);
        pool.addRoom(2, 0f, 1, Room.Theme.pipe, Room.Theme.plant, Room.Theme.lab, Room.Theme.car);
        pool.addRoom(3, 1f, 1, Room.Theme.pipe, Room.Theme.plant, Room.Theme.lab, Room.Theme.car);
        pool.addRoom(4, 2f, 1, Room.Theme.pipe, Room.Theme.plant, Room.Theme.lab, Room.Theme.car);
        pool.addRoom(5, 3f, 1, Room.Theme.pipe, Room.Theme.plant, Room.Theme.car);
        pool.addRoom(6, 1f, 1, Room.Theme.pipe, Room.Theme.plant, Room.Theme.lab, Room.Theme.car);//RoomPumpkin
        pool.addRoom(7, 3f, 0.5f, Room.Theme.pipe, Room.Theme.plant, Room.Theme.car);//RoomPumpkin2
        pool.addRoom(8, 1f, 0.7f, Room.Theme.pipe, Room.Theme.plant, Room.Theme.lab, Room.Theme.car);
        pool.addRoom(9, 1f, 1, Room.Theme.pipe, Room.Theme.plant, Room.Theme.lab, Room.Theme.car);
        pool.addRoom(10, 3f, 0.75f, Room.Theme.pipe, Room.Theme.plant, Room.Theme.lab, Room.Theme.car);
        pool.addRoom(11, 1f, 1, Room.Theme.pipe, Room.Theme.plant, Room.Theme.lab, Room.Theme.car);
        pool.addRoom(12, 1f, 1, Room.Theme.pipe, Room.Theme.plant, Room.Theme.lab, Room.Theme.car);
        pool.addRoom(13, 3f, 1, Room.Theme.pipe, Room.Theme.plant, Room.Theme.lab, Room.Theme.car);
        pool.addRoom(14, 2f, 0.8f, Room.Theme.pipe, Room.Theme.plant, Room.Theme.lab, Room.Theme.car);
        pool.addRoom(15, 3f, 1, Room.Theme.pipe, Room.Theme.plant, Room.Theme.lab, Room.Theme.car);
        pool.addRoom(16, 4f, 0.8f, Room.Theme.pipe, Room.Theme.plant, Room.Theme.lab, Room.Theme.car);
        pool.addRoom(17, 5f, 1, Room.Theme.pipe, Room.Theme.plant, Room.Theme.lab, Room.Theme.car);
        pool.addRoom(18, 0f, 1, Room.Theme.pipe, Room.Theme.plant, Room.Theme.lab, Room.Theme.car);
        pool.addRoom(19, 3f, 1, Room.Theme.pipe, Room.Theme.plant, Room.Theme.lab, Room.Theme.car);
        pool.addRoom(20, 3f, 1, Room.Theme.pipe, Room.Theme.plant, Room.Theme.lab, Room.Theme.car);
        pool.addRoom(21, 3f, 0.1f, Room.Theme.pipe, Room.Theme.plant, Room.Theme.car);
        pool.addRoom(22, 3f, 0.01f, Room.Theme.pipe, Room.Theme.car);
        pool.addRoom(23, 5.5f, 1, Room.Theme.pipe, Room.Theme.plant, Room.Theme.lab, Room.Theme.car);
        pool.addRoom(24, 5.5f, 1, Room.Theme.pipe, Room.Theme.plant, Room.Theme.lab, Room.Theme.car);
        pool.addRoom(25, 2.2f, 0.5f, Room.Theme.pipe);
        pool.addRoom(26, 4f, 1, Room.Theme.pipe, Room.Theme.plant, Room.Theme.lab, Room.Theme.car);
        pool.addRoom(27, 5f, 1, Room.Theme.pipe, Room.Theme.plant, Room.Theme.lab, Room.Theme.car);
        pool.addRoom(28, 3f, 1, Room.Theme.pipe, Room.Theme.plant, Room.Theme.lab, Room.Theme.car);
        pool.addRoom(29, 3.2f, 1, Room.Theme.pipe, Room.Theme.plant, Room.Theme.lab, Room.Theme.car);
        pool.addRoom(30, 2.5f, 0.5f, Room.Theme.pipe, Room.Theme.plant, Room.Theme.lab, Room.Theme.car);
        pool.addRoom(31, 3f, 1, Room.Theme.pipe, Room.Theme.plant, Room.Theme.lab, Room.Theme.car);
        pool.addRoom(32, 6f, 0.6f, Room.Theme.pipe, Room.Theme.plant, Room.Theme.lab, Room.Theme.car);
        pool.addRoom(33, 2.5f, 0.5f, Room.Theme.pipe, Room.Theme.plant, Room.Theme.lab, Room.Theme.car);
        pool.addRoom(34, 3f, 0.01f, Room.Theme.pipe);
        pool.addRoom(35, 2.5f, 1f, Room.Theme.pipe, Room.Theme.plant, Room.Theme.lab, Room.Theme.car);
        pool.addRoom(36, 4.5f, 1f, Room.Theme.pipe, Room.Theme.plant, Room.Theme.lab, Room.Theme.car);
        pool.addRoom(37, 3f, 0.8f, Room.Theme.pipe, Room.Theme.plant, Room.Theme.lab, Room.Theme.car);
        pool.addRoom(38, 3f, 0.25f, Room.Theme.pipe, Room.Theme.plant, Room.Theme.lab, Room.Theme.car);
        pool.addRoom(39, 1.5f, 0.4f, Room.Theme.pipe, Room.Theme.plant, Room.Theme.lab, Room.Theme.car);
        pool.addRoom(40, 4.5f, 1f, Room.Theme.pipe, Room.Theme.plant, Room.Theme.lab, Room.Theme.car);
        pool.addRoom(41, 3f, 0.8f, Room.Theme.pipe, Room.Theme.plant, Room.Theme.lab, Room.Theme.car);
        pool.addRoom(42, 2.5f, 0.5f, Room.Theme.pipe, Room.Theme.plant, Room.Theme.lab, Room.Theme.car);
        pool.addRoom(43, 2.5f, 0.7f, Room.Theme.pipe, Room.Theme.plant, Room.Theme.lab, Room.Theme.car);
        pool.addRoom(44, 4.5f, 0.7f, Room.Theme.pipe, Room.Theme.plant, Room.Theme.lab, Room.Theme.car);
        pool.addRoom(45, 3f, 0.5f, Room.Theme.pipe, Room.Theme.plant, Room.Theme.lab, Room.Theme.car);
        pool.addRoom(46, 5f, 0.4f, Room.Theme.pipe, Room.Theme.plant, Room.Theme.lab, Room.Theme.car);
        pool.addRoom(47, 5f, 0.05f, Room.Theme.pipe, Room.Theme.plant, Room.Theme.lab, Room.Theme.car);
        pool.addRoom(77, 4f, 1f, Room.Theme.pipe, Room.Theme.plant, Room.Theme.lab, Room.Theme.car);//exitDoor room

        //Lab rooms + doors
        pool.addRoom(130, 2f, 30, Room.Theme.lab);
        pool.addRoom(131, 2.5f, 30, Room.Theme.lab);
        pool.addRoom(132, 3f, 30, Room.Theme.lab);
        pool.addRoom(133, 3f, 15, Room.Theme.lab);
        pool.addRoom(134, 2f, 15, Room.Theme.lab);
        pool.addRoom(135, 3f, 15, Room.Theme.lab);
        pool.addRoom(136, 3f, 30, Room.Theme.lab);
        pool.addRoom(137, 2.8f, 30, Room.Theme.lab);
        pool.addRoom(138, 4f, 30, Room.Theme.lab);
        pool.addRoom(139, 2.5f, 30, Room.Theme.lab);
        pool.addRoom(140, 2.5f, 35, Room.Theme.lab);
        pool.addRoom(141, 2.5f, 30, Room.Theme.lab);
        pool.addRoom(142, 2.2f, 30, Room.Theme.lab);
        pool.addRoom(143, 2.7f, 15, Room.Theme.lab);
        pool.addRoom(144, 5f, 30, Room.Theme.lab);
        pool.addRoom(145, 5f, 30, Room.Theme.lab);
        pool.addRoom(146, 4f, 20, Room.Theme.lab);
        pool.addRoom(147, 5f, 30, Room.Theme.lab);
        pool.addRoom(148, 5.5f, 15, Room.Theme.lab);
        pool.addRoom(149, 3.5f, 3, Room.Theme.lab);
        pool.addRoom(150, 4.5f, 30, Room.Theme.lab);
        pool.addRoom(151, 2.2f, 20, Room.Theme.lab);
        pool.addRoom(152, 3f, 10, Room.Theme.lab);
        pool.addRoom(154, 4f, 30, Room.Theme.lab);
        pool.addRoom(155, 4f, 30, Room.Theme.lab);
        pool.addRoom(156, 2f, 30, Room.Theme.lab);
        pool.addRoom(157, 2.7f, 20, Room.Theme.lab);
        pool.addRoom(158, 3.5f, 15, Room.Theme.lab);
        pool.addRoom(159, 7f, 6, Room.Theme.lab);
        pool.addRoom(160, 5.5f, 4, Room.Theme.lab);
        pool.addRoom(161, 2.8f, 30, Room.Theme.lab);
        pool.addRoom(162, 3f, 20, Room.Theme.lab);
        pool.addRoom(163, 3.3f, 20, Room.Theme.lab);
        pool.addRoom(164, 3f, 30, Room.Theme.lab);
        pool.addRoom(165, 6f, 30, Room.Theme.lab);
        pool.addRoom(166, 6f, 30, Room.Theme.lab);
        pool.addRoom(167, 6f, 30, Room.Theme.lab);
        pool.addRoom(168, 7.5f, 30, Room.Theme.lab);
        pool.addRoom(169, 6f, 30, Room.Theme.lab);
        pool.addRoom(170, 5.5f, 30, Room.Theme.lab);
        pool.addRoom(171, 6f, 30, Room.Theme.lab);
        pool.addRoom(172, 5f, 30, Room.Theme.lab);

        //Plant rooms + doors
        pool.addRoom(250, 3f, 30, Room.Theme.plant);
        pool.addRoom(251, 3f, 30, Room.Theme.plant);
        pool.addRoom(252, 3.2f, 30, Room.Theme.plant);
        pool.addRoom(253, 3.5f, 20, Room.Theme.plant);
        pool.addRoom(254, 2.5f, 30, Room.Theme.plant);
        pool.addRoom(255, 2.2f, 30, Room.Theme.plant);
        pool.addRoom(256, 3f, 30, Room.Theme.plant);
        pool.addRoom(257, 4.8f, 15, Room.Theme.plant);
        pool.addRoom(258, 3.5f, 20, Room.Theme.plant);
        pool.addRoom(259, 3.2f, 20, Room.Theme.plant);
        pool.addRoom(260, 2f, 30, Room.Theme.plant);
        pool.addRoom(261, 2.5f, 20, Room.Theme.plant);
        pool.addRoom(262, 4f, 30, Room.Theme.plant);
        pool.addRoom(263, 4f, 30, Room.Theme.plant);
        pool.addRoom(264, 5f, 30, Room.Theme.plant);
        pool.addRoom(265, 5f, 30, Room.Theme.plant);
        pool.addRoom(266, 2.2f, 30, Room.Theme.plant);
        pool.addRoom(268, 3.5f, 30, Room.Theme.plant);
        pool.addRoom(269, 3.2f, 30, Room.Theme.plant);
        pool.addRoom(270, 2.2f, 30, Room.Theme.plant);
        pool.addRoom(271, 3.5f, 4, Room.Theme.plant); // PumpkinRoom
        pool.addRoom(272, 2.8f, 30, Room.Theme.plant);
        pool.addRoom(274, 3.5f, 30, Room.Theme.plant);
        pool.addRoom(275, 4.5f, 30, Room.Theme.plant);
        pool.addRoom(276, 2.6f, 32, Room.Theme.plant);
        pool.addRoom(277, 3f, 4, Room.Theme.plant); // PumpkinRoom2
        pool.addRoom(278, 3.5f, 8, Room.Theme.plant);
        pool.addRoom(279, 3f, 30, Room.Theme.plant);
        pool.addRoom(280, 4.3f, 6, Room.Theme.plant);
        pool.addRoom(281, 2.5f, 30, Room.Theme.plant);
        pool.addRoom(282, 3f, 15, Room.Theme.plant);
        pool.addRoom(283, 4f, 30, Room.Theme.plant);
        pool.addRoom(284, 4.3f, 30, Room.Theme.plant);
        pool.addRoom(285, 8f, 30, Room.Theme.plant);
        pool.addRoom(286, 7.5f, 30, Room.Theme.plant);
        pool.addRoom(287, 6f, 30, Room.Theme.plant);
        pool.addRoom(288, 6.5f, 30, Room.Theme.plant);
        pool.addRoom(289, 7.5f, 30, Room.Theme.plant);

        //Car rooms + doors
        pool.addRoom(300, 0f, 10, Room.Theme.car); // startCar room
        pool.addRoom(301, 2.5f, 30, Room.Theme.car);
        pool.addRoom(302, 1f, 30, Room.Theme.car);
        pool.addRoom(303, 3f, 30, Room.Theme.car);
        pool.addRoom(304, 2f, 30, Room.Theme.car);
        pool.addRoom(305, 2f, 30, Room.Theme.car);
        pool.addRoom(306, 3f, 30, Room.Theme.car);
        pool.addRoom(307, 2f, 30, Room.Theme.car);
        pool.addRoom(308, 2.5f, 30, Room.Theme.car);
        pool.addRoom(309, 3f, 30, Room.Theme.car);
        pool.addRoom(310, 3.5f, 6, Room.Theme.car);
        pool.addRoom(311, 4.5f, 25, Room.Theme.car);
        pool.addRoom(312, 2f, 6, Room.Theme.car);
        pool.addRoom(313, 4f, 30, Room.Theme.car);
        pool.addRoom(314, 4.8f, 15, Room.Theme.car);
        pool.addRoom(315, 3.2f, 20, Room.Theme.car);
        pool.addRoom(316, 3.2f, 30, Room.Theme.car);
        pool.addRoom(318, 3.8f, 6, Room.Theme.car);
        pool.addRoom(319, 3f, 6, Room.Theme.car);
        pool.addRoom(320, 4f, 30, Room.Theme.car);
        pool.addRoom(321, 1.5f, 30, Room.Theme.car);
        pool.addRoom(322, 5.2f, 30, Room.Theme.car);
        pool.addRoom(323, 3f, 20, Room.Theme.car);
        pool.addRoom(324, 3.2f, 20, Room.Theme.car);
        pool.addRoom(325, 4.5f, 5, Room.Theme.car);
        pool.addRoom(326, 4f, 30, Room.Theme.car);
        pool.addRoom(327, 3f, 15, Room.Theme.car);
        pool.addRoom(328, 2.5f, 20, Room.Theme.car);
        pool.addRoom(329, 6f, 30, Room.Theme.car);
        pool.addRoom(330, 7.5f, 30, Room.Theme.car);
        pool.addRoom(331, 6.5f, 25, Room.Theme.car);
        pool.addRoom(332, 6.5f, 25, Room.Theme.car);
        pool.addRoom(333, 6f, 30, Room.Theme.car);

        //Mess rooms
        pool.addRoom(401, 2f, 30, Room.Theme.mess);
        pool.addRoom(402, 6f, 30, Room.Theme.mess);
        pool.addRoom(403, 5f, 30, Room.Theme.mess);
        pool.addRoom(405, 2f, 10, Room.Theme.mess);
        pool.addRoom(406, 4f, 30, Room.Theme.mess);
        pool.addRoom(407, 2.5f, 30, Room.Theme.mess);
        pool.addRoom(408, 2.8f, 30, Room.Theme.mess);
        pool.addRoom(409, 3.2f, 30, Room.Theme.mess);
        pool.addRoom(410, 2.5f, 30, Room.Theme.mess);
        pool.addRoom(411, 2.2f, 65, Room.Theme.mess);
        pool.addRoom(412, 5f, 30, Room.Theme.mess);
        pool.addRoom(413, 2f, 30, Room.Theme.mess);
        pool.addRoom(414, 3f, 30, Room.Theme.mess);
        pool.addRoom(415, 3f, 30, Room.Theme.mess);
        pool.addRoom(416, 2.5f, 40, Room.Theme.mess);
        pool.addRoom(417, 3f, 30, Room.Theme.mess);
        pool.addRoom(418, 2.5f, 30, Room.Theme.mess);
        pool.addRoom(419, 3.8f, 30, Room.Theme.mess);
        pool.addRoom(420, 2.2f, 30, Room.Theme.mess);
        pool.addRoom(421, 2.2f, 30, Room.Theme.mess);
        pool.addRoom(422, 4f, 30, Room.Theme.mess);
        // The second number drops from 45 to 5 once mask 36 is unlocked.
        pool.addRoom(423, 3f, Save.Instance.MasksUnlock[36] ? 5 : 45, Room.Theme.mess); // frog room
        pool.addRoom(424, 5.5f, 30, Room.Theme.mess);
        pool.addRoom(425, 2.5f, 5, Room.Theme.mess);
        pool.addRoom(426, 3.6f, 30, Room.Theme.mess);

        //Fake Mess rooms (for rare appearance of shop)
        pool.addRoom(2408, 3f, 15, Room.Theme.mess);

        //Special rooms
        pool.addRoom(99, 4.5f, 0.07f, Room.Theme.pipe);
        // This entry and the next two drop from 1 to 0.4 once masks 13, 16 and 18 are unlocked.
        pool.addRoom(98, 4f, Save.Instance.MasksUnlock[13] ? 0.4f : 1f, Room.Theme.pipe, Room.Theme.lab, Room.Theme.car);
        pool.addRoom(97, 4f, Save.Instance.MasksUnlock[16] ? 0.4f : 1f, Room.Theme.pipe, Room.Theme.lab, Room.Theme.car);
        pool.addRoom(95, 4f, Save.Instance.MasksUnlock[18] ? 0.4f : 1f, Room.Theme.pipe, Room.Theme.plant, Room.Theme.lab, Room.Theme.car);
        pool.addRoom(317, 4f, 7, Room.Theme.car); // biker room
        pool.addRoom(199, 4.5f, 2.1f, Room.Theme.lab);
        // 15, or 8 once mask 19 is unlocked.
        pool.addRoom(298, 4.5f, Save.Instance.MasksUnlock[19] ? 8f : 15, Room.Theme.plant); //run2
        pool.addRoom(299, 4f, 2.1f, Room.Theme.plant); //run3
        pool.addRoom(399, 4f, 2.1f, Room.Theme.car); //run4
        pool.addRoom(404, 1.8f, 20, Room.Theme.mess); //Tron Ovni - alternate to 411

    }

    /// <summary>
    /// Update adds these to room_pool when the first biome is left. IDs 48 to 54 and 67 to 76 avoid
    /// 55 to 66, which RandomRoom treats as arenas.
    /// </summary>
    private void AddHarderRoomsToPool(Pool pool)
    {
        pool.addRoom(48, 6f, 0.8f, Room.Theme.pipe, Room.Theme.plant, Room.Theme.lab, Room.Theme.car);
        pool.addRoom(49, 6f, 0.7f, Room.Theme.pipe, Room.Theme.plant, Room.Theme.lab, Room.Theme.car);
        pool.addRoom(50, 6f, 0.7f, Room.Theme.pipe, Room.Theme.plant, Room.Theme.lab, Room.Theme.car);
        pool.addRoom(51, 6f, 0.05f, Room.Theme.pipe, Room.Theme.plant, Room.Theme.lab, Room.Theme.car);
        pool.addRoom(52, 3f, 1f, Room.Theme.pipe, Room.Theme.plant, Room.Theme.lab, Room.Theme.car);
        pool.addRoom(53, 4.5f, 1f, Room.Theme.pipe, Room.Theme.plant, Room.Theme.lab, Room.Theme.car);
        pool.addRoom(54, 5f, 1f, Room.Theme.pipe, Room.Theme.plant, Room.Theme.lab, Room.Theme.car);
        pool.addRoom(67, 3.3f, 1f, Room.Theme.pipe, Room.Theme.plant, Room.Theme.lab, Room.Theme.car);
        pool.addRoom(68, 3.3f, 1f, Room.Theme.pipe, Room.Theme.plant, Room.Theme.lab, Room.Theme.car);
        pool.addRoom(70, 6.5f, 1f, Room.Theme.pipe, Room.Theme.plant, Room.Theme.lab, Room.Theme.car);
        pool.addRoom(71, 5.5f, 1f, Room.Theme.pipe, Room.Theme.plant, Room.Theme.lab, Room.Theme.car);
        pool.addRoom(72, 5.5f, 1f, Room.Theme.pipe, Room.Theme.plant, Room.Theme.lab, Room.Theme.car);
        pool.addRoom(73, 5.5f, 1f, Room.Theme.pipe, Room.Theme.plant, Room.Theme.lab, Room.Theme.car);
        pool.addRoom(74, 8.5f, 0.3f, Room.Theme.pipe, Room.Theme.plant, Room.Theme.lab, Room.Theme.car);
        pool.addRoom(75, 4f, 0.15f, Room.Theme.pipe, Room.Theme.plant, Room.Theme.lab, Room.Theme.car);
        pool.addRoom(76, 4f, 0.001f, Room.Theme.pipe, Room.Theme.plant, Room.Theme.lab, Room.Theme.car);
    }

    /// <summary>
    /// Catalogue for rooms that RandomRoom corrupts right after drawing them. It mixes normal IDs
    /// with corrupted-only blocks per theme: 2000s pipe, 2100s lab, 2200s plant, 2300s car and
    /// 2400s mess. No entry uses an arena ID, and 2408 also appears under mess in room_pool.
    /// </summary>
    private void AddCorruptedRoomsToPool(Pool pool)
    {
        //Room Distribution


        //Pipe
        pool.addRoom(3, 1f, 1, Room.Theme.pipe);
        pool.addRoom(4, 2f, 1, Room.Theme.pipe);


        pool.addRoom(5, 3f, 1, Room.Theme.pipe);
        pool.addRoom(6, 1f, 1, Room.Theme.pipe);//RoomPumpkin
        pool.addRoom(7, 3f, 0.5f, Room.Theme.pipe);//RoomPumpkin2
        pool.addRoom(9, 1f, 1, Room.Theme.pipe);
        pool.addRoom(10, 3f, 0.75f, Room.Theme.pipe);
        pool.addRoom(11, 1f, 1, Room.Theme.pipe);
        pool.addRoom(12, 1f, 1, Room.Theme.pipe);
        pool.addRoom(13, 3f, 1, Room.Theme.pipe);
        pool.addRoom(14, 2f, 0.8f, Room.Theme.pipe);
        pool.addRoom(15, 3f, 1, Room.Theme.pipe);
        pool.addRoom(16, 4f, 0.8f, Room.Theme.pipe);
        pool.addRoom(17, 5f, 1, Room.Theme.pipe);
        pool.addRoom(19, 3f, 1, Room.Theme.pipe);
        pool.addRoom(20, 3f, 1, Room.Theme.pipe);
        pool.addRoom(23, 5.5f, 1, Room.Theme.pipe);
        pool.addRoom(24, 5.5f, 1, Room.Theme.pipe);
        pool.addRoom(25, 2.2f, 0.5f, Room.Theme.pipe);
        pool.addRoom(26, 4f, 1, Room.Theme.pipe);
        pool.addRoom(27, 5f, 1, Room.Theme.pipe);
        pool.addRoom(28, 3f, 1, Room.Theme.pipe);
        pool.addRoom(29, 3.2f, 1, Room.Theme.pipe);
        pool.addRoom(30, 2.5f, 0.5f, Room.Theme.pipe);
        pool.addRoom(31, 3f, 1, Room.Theme.pipe);
        pool.addRoom(32, 6f, 0.6f, Room.Theme.pipe);
        pool.addRoom(33, 2.5f, 0.5f, Room.Theme.pipe);
        pool.addRoom(34, 3f, 0.01f, Room.Theme.pipe);
        pool.addRoom(35, 2.5f, 1f, Room.Theme.pipe);
        pool.addRoom(36, 4.5f, 1f, Room.Theme.pipe);
        pool.addRoom(37, 3f, 0.8f, Room.Theme.pipe);
        pool.addRoom(38, 3f, 0.25f, Room.Theme.pipe);
        pool.addRoom(39, 1.5f, 0.4f, Room.Theme.pipe);
        pool.addRoom(40, 4.5f, 1f, Room.Theme.pipe);
        pool.addRoom(41, 3f, 0.8f, Room.Theme.pipe);
        pool.addRoom(42, 2.5f, 0.5f, Room.Theme.pipe);
        pool.addRoom(43, 2.5f, 0.7f, Room.Theme.pipe);
        pool.addRoom(44, 4.5f, 0.7f, Room.Theme.pipe);
        pool.addRoom(45, 3f, 0.5f, Room.Theme.pipe);
        pool.addRoom(46, 5f, 0.5f, Room.Theme.pipe);
        pool.addRoom(47, 5f, 0.05f, Room.Theme.pipe);
        pool.addRoom(70, 6.5f, 1f, Room.Theme.pipe);
        pool.addRoom(71, 5.5f, 1f, Room.Theme.pipe);
        pool.addRoom(72, 5.5f, 1f, Room.Theme.pipe);
        pool.addRoom(73, 5.5f, 1f, Room.Theme.pipe);
        pool.addRoom(74, 8.5f, 0.3f, Room.Theme.pipe);
        pool.addRoom(75, 4f, 0.15f, Room.Theme.pipe);
        pool.addRoom(76, 4f, 0.001f, Room.Theme.pipe);
        pool.addRoom(77, 4f, 1f, Room.Theme.pipe);
        pool.addRoom(2000, 5f, 1.2f, Room.Theme.pipe);
        pool.addRoom(2001, 5f, 1.2f, Room.Theme.pipe);
        pool.addRoom(2002, 5f, 1.2f, Room.Theme.pipe);
        pool.addRoom(2003, 6f, 1.2f, Room.Theme.pipe);
        pool.addRoom(2004, 6f, 1.2f, Room.Theme.pipe);
        pool.addRoom(2005, 5f, 1.2f, Room.Theme.pipe);
        pool.addRoom(2006, 6f, 1.2f, Room.Theme.pipe);
        pool.addRoom(2007, 5f, 0.7f, Room.Theme.pipe);
        pool.addRoom(2008, 6f, 1.2f, Room.Theme.pipe);
        pool.addRoom(2009, 5f, 1.2f, Room.Theme.pipe);

        //Lab 

        pool.addRoom(131, 3f, 30, Room.Theme.lab);
        pool.addRoom(133, 4f, 20, Room.Theme.lab);
        pool.addRoom(135, 2f, 12, Room.Theme.lab);
        pool.addRoom(139, 5f, 30, Room.Theme.lab);
        pool.addRoom(141, 3.5f, 30, Room.Theme.lab);
        pool.addRoom(143, 3f, 15, Room.Theme.lab);
        pool.addRoom(144, 2f, 30, Room.Theme.lab);

        pool.addRoom(149, 3f, 3, Room.Theme.lab);
        pool.addRoom(151, 3f, 15, Room.Theme.lab);
        pool.addRoom(152, 2f, 8, Room.Theme.lab);
        pool.addRoom(155, 4f, 30, Room.Theme.lab);
        pool.addRoom(156, 3f, 30, Room.Theme.lab);
        pool.addRoom(159, 7f, 6, Room.Theme.lab);
        pool.addRoom(160, 5.5f, 7, Room.Theme.lab);
        pool.addRoom(161, 4f, 30, Room.Theme.lab);
        pool.addRoom(162, 4f, 20, Room.Theme.lab);
        pool.addRoom(163, 3.3f, 20, Room.Theme.lab);

        pool.addRoom(165, 3f, 30, Room.Theme.lab);
        pool.addRoom(166, 6f, 30, Room.Theme.lab);
        pool.addRoom(167, 6f, 30, Room.Theme.lab);
        pool.addRoom(169, 6f, 25, Room.Theme.lab);
        pool.addRoom(170, 6f, 25, Room.Theme.lab);
        pool.addRoom(171, 6f, 25, Room.Theme.lab);
        pool.addRoom(172, 5f, 30, Room.Theme.lab);

        pool.addRoom(2100, 6f, 35, Room.Theme.lab);
        pool.addRoom(2101, 6f, 35, Room.Theme.lab);
        pool.addRoom(2102, 3f, 15, Room.Theme.lab);
        pool.addRoom(2103, 4f, 35, Room.Theme.lab);
        pool.addRoom(2104, 5f, 35, Room.Theme.lab);
        pool.addRoom(2105, 4f, 35, Room.Theme.lab);
        pool.addRoom(2106, 7f, 35, Room.Theme.lab);
        pool.addRoom(2107, 7f, 35, Room.Theme.lab);
        pool.addRoom(2108, 7f, 35, Room.Theme.lab);
        pool.addRoom(2109, 6f, 35, Room.Theme.lab);
        pool.addRoom(2110, 4.5f, 15, Room.Theme.lab);
        pool.addRoom(2111, 7f, 30, Room.Theme.lab);





        //Plant

        pool.addRoom(251, 6f, 30, Room.Theme.plant);
        pool.addRoom(252, 3f, 30, Room.Theme.plant);
        pool.addRoom(254, 3f, 30, Room.Theme.plant);
        pool.addRoom(255, 4f, 30, Room.Theme.plant);
        pool.addRoom(256, 4f, 30, Room.Theme.plant);
        pool.addRoom(257, 5f, 15, Room.Theme.plant);
        pool.addRoom(258, 5f, 20, Room.Theme.plant);
        pool.addRoom(259, 4f, 20, Room.Theme.plant);
        pool.addRoom(260, 3f, 30, Room.Theme.plant);
        pool.addRoom(261, 1f, 20, Room.Theme.plant);
        pool.addRoom(262, 4f, 30, Room.Theme.plant);
        pool.addRoom(263, 3f, 30, Room.Theme.plant);
        pool.addRoom(264, 5f, 6, Room.Theme.plant);
        pool.addRoom(266, 4f, 30, Room.Theme.plant);
        pool.addRoom(268, 4f, 30, Room.Theme.plant);
        pool.addRoom(269, 5f, 30, Room.Theme.plant);
        pool.addRoom(270, 4f, 30, Room.Theme.plant);
        pool.addRoom(272, 4f, 30, Room.Theme.plant);
        pool.addRoom(274, 2f, 30, Room.Theme.plant);
        pool.addRoom(275, 3f, 30, Room.Theme.plant);
        pool.addRoom(276, 4f, 32, Room.Theme.plant);
        pool.addRoom(278, 5f, 8, Room.Theme.plant);
        pool.addRoom(279, 5f, 30, Room.Theme.plant);
        pool.addRoom(280, 4f, 6, Room.Theme.plant);
        pool.addRoom(281, 6f, 30, Room.Theme.plant);
        pool.addRoom(282, 2f, 15, Room.Theme.plant);
        pool.addRoom(283, 5f, 35, Room.Theme.plant);
        pool.addRoom(284, 4.3f, 30, Room.Theme.plant);
        pool.addRoom(285, 6f, 30, Room.Theme.plant);
        pool.addRoom(286, 6f, 30, Room.Theme.plant);
        pool.addRoom(288, 5f, 30, Room.Theme.plant);
        pool.addRoom(289, 6f, 30, Room.Theme.plant);
        pool.addRoom(2200, 6f, 35, Room.Theme.plant);
        pool.addRoom(2201, 7f, 35, Room.Theme.plant);
        pool.addRoom(2202, 5.5f, 35, Room.Theme.plant);
        pool.addRoom(2203, 5f, 35, Room.Theme.plant);
        pool.addRoom(2204, 4f, 35, Room.Theme.plant);
        pool.addRoom(2205, 6f, 35, Room.Theme.plant);
        pool.addRoom(2206, 6f, 35, Room.Theme.plant);
        pool.addRoom(2207, 6.2f, 35, Room.Theme.plant);
        pool.addRoom(2208, 4.5f, 35, Room.Theme.plant);
        pool.addRoom(2209, 5.5f, 35, Room.Theme.plant);
        pool.addRoom(2210, 7f, 30, Room.Theme.plant);
        pool.addRoom(2211, 3f, 35, Room.Theme.plant);
        pool.addRoom(2212, 2f, 35, Room.Theme.plant);



        //Car
        pool.addRoom(300, 0f, 10, Room.Theme.car); // startCar room
        pool.addRoom(301, 2.5f, 30, Room.Theme.car);
        pool.addRoom(302, 1f, 30, Room.Theme.car);
        pool.addRoom(303, 3f, 30, Room.Theme.car);
        pool.addRoom(304, 1f, 30, Room.Theme.car);
        pool.addRoom(305, 2f, 30, Room.Theme.car);
        pool.addRoom(306, 2f, 30, Room.Theme.car);
        pool.addRoom(307, 2f, 30, Room.Theme.car);
        pool.addRoom(308, 2.5f, 30, Room.Theme.car);
        pool.addRoom(309, 3f, 30, Room.Theme.car);
        pool.addRoom(310, 3.5f, 6, Room.Theme.car);
        pool.addRoom(311, 4.5f, 25, Room.Theme.car);
        pool.addRoom(313, 4f, 30, Room.Theme.car);
        pool.addRoom(315, 3.2f, 20, Room.Theme.car);
        pool.addRoom(316, 3.2f, 30, Room.Theme.car);
        pool.addRoom(320, 4f, 30, Room.Theme.car);
        pool.addRoom(321, 1.5f, 30, Room.Theme.car);
        pool.addRoom(322, 5.2f, 30, Room.Theme.car);
        pool.addRoom(324, 3.2f, 20, Room.Theme.car);
        pool.addRoom(325, 3f, 5, Room.Theme.car);
        pool.addRoom(326, 4f, 30, Room.Theme.car);
        pool.addRoom(327, 3f, 15, Room.Theme.car);
        pool.addRoom(328, 2.5f, 20, Room.Theme.car);
        pool.addRoom(329, 6f, 30, Room.Theme.car);
        pool.addRoom(330, 7.5f, 30, Room.Theme.car);
        pool.addRoom(331, 6.5f, 25, Room.Theme.car);
        pool.addRoom(332, 6.5f, 25, Room.Theme.car);
        pool.addRoom(333, 6f, 30, Room.Theme.car);
        pool.addRoom(2300, 6f, 35, Room.Theme.car);
        pool.addRoom(2301, 6.5f, 35, Room.Theme.car);
        pool.addRoom(2302, 7f, 35, Room.Theme.car);
        pool.addRoom(2303, 7f, 35, Room.Theme.car);
        pool.addRoom(2304, 7f, 35, Room.Theme.car);
        pool.addRoom(2305, 6f, 30, Room.Theme.car);
        pool.addRoom(2306, 7f, 35, Room.Theme.car);
        pool.addRoom(2307, 7f, 35, Room.Theme.car);
        pool.addRoom(2308, 7f, 25, Room.Theme.car);
        pool.addRoom(2309, 8f, 25, Room.Theme.car);

        //Mess
        pool.addRoom(414, 3f, 20, Room.Theme.mess);
        pool.addRoom(415, 3f, 20, Room.Theme.mess);
        pool.addRoom(416, 2.5f, 20, Room.Theme.mess);
        pool.addRoom(419, 3.8f, 30, Room.Theme.mess);
        pool.addRoom(421, 2.2f, 30, Room.Theme.mess);
        pool.addRoom(426, 5f, 30, Room.Theme.mess);

        pool.addRoom(2400, 5f, 30, Room.Theme.mess);
        pool.addRoom(2401, 6f, 30, Room.Theme.mess);
        pool.addRoom(2402, 5f, 30, Room.Theme.mess);
        pool.addRoom(2403, 5f, 30, Room.Theme.mess);
        pool.addRoom(2404, 4f, 30, Room.Theme.mess);
        pool.addRoom(2405, 1f, 15, Room.Theme.mess);
        pool.addRoom(2406, 3f, 30, Room.Theme.mess);
        pool.addRoom(2407, 3.5f, 30, Room.Theme.mess);
        pool.addRoom(2408, 2f, 12, Room.Theme.mess);
        pool.addRoom(2409, 2f, 12, Room.Theme.mess);
        pool.addRoom(2410, 2.5f, 20, Room.Theme.mess);
        // Each of these adds 25 to the second number while the mask named in its trailing comment
        // is still locked.
        pool.addRoom(2411, 4f, 30 + (Save.Instance.MasksUnlock[61] ? 0 : 25), Room.Theme.mess); // Pirouette 61
        pool.addRoom(2412, 5f,  30 + (Save.Instance.MasksUnlock[59] ? 0 : 25), Room.Theme.mess); // Noisy Plate 59
        pool.addRoom(2413, 5f,  30 + (Save.Instance.MasksUnlock[64] ? 0 : 25), Room.Theme.mess); // Tank 64
        pool.addRoom(2414, 3f,  30 + (Save.Instance.MasksUnlock[65] ? 0 : 25), Room.Theme.mess); // Eye 65
        pool.addRoom(2415, 3f,  30 + (Save.Instance.MasksUnlock[66] ? 0 : 25), Room.Theme.mess); // Trapper 66
        pool.addRoom(2416, 5f,  30 + (Save.Instance.MasksUnlock[67] ? 0 : 25), Room.Theme.mess); // Bolt 67
        pool.addRoom(2417, 4f,  30 + (Save.Instance.MasksUnlock[68] ? 0 : 25), Room.Theme.mess); // Fish 68
        pool.addRoom(2418, 3f,  30 + (Save.Instance.MasksUnlock[69] ? 0 : 25), Room.Theme.mess); // Flame 69
        pool.addRoom(2419, 3f, 30, Room.Theme.mess);
        pool.addRoom(2420, 3f, 30, Room.Theme.mess);
        pool.addRoom(2421, 4.5f, 20, Room.Theme.mess);
        pool.addRoom(2422, 1f, 11, Room.Theme.mess);
        pool.addRoom(2423, 3f, 30, Room.Theme.mess);
        pool.addRoom(2424, 4f, 30, Room.Theme.mess);


    }




}
