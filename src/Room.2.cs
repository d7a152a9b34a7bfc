/*
 * Part of the Room class that manages the world's loaded ground hitboxes and the furniture of each
 * room. The four ground methods add or remove the Ground rectangles of the neighbouring rooms in
 * the shared World.LoadedWorldHitbox; when a neighbour is a SmallRoom they also handle the room
 * beyond it, and a SmallRoom itself does nothing. GetFurniture picks the ground and background
 * sprites and a furniture pool for a theme, then places random pieces on the Ground rectangles
 * without overlap. The two static methods change the shared pipe and japan pools that later
 * GetFurniture calls read.
 */
using Microsoft.Xna.Framework;
using System;
using System.Collections.Generic;

namespace MaskUp.Shared
{
    public partial class Room
    {
        /// <summary>
        /// Pool that the last GetFurniture call drew from. It is the static theme list itself, not
        /// a copy, so AddMissingCatFurniture and RemoveMissingCatFurniture change it too. It is
        /// null for bedrock and an empty new list for white and dark_shop, so no pieces are placed
        /// for those themes.
        /// </summary>
        public List<Sprite> furnitureSpriteList;

        /// <summary>
        /// Needs PreviousRoom set, and also PreviousRoom.PreviousRoom when the previous room is a
        /// SmallRoom. Each ground rectangle gets one Remove call, so a rectangle that was added
        /// twice leaves a copy in the hitbox list.
        /// </summary>
        public void RemovePreviousRoomGround(World world)
        {
            if (this is SmallRoom)
            {
                return;
            }
            if (PreviousRoom is SmallRoom)
            {
                foreach (var item in PreviousRoom.PreviousRoom.Ground)
                {
                    if (world.LoadedWorldHitbox.Contains(item))
                    {
                        world.LoadedWorldHitbox.Remove(item);
                    }
                }
            }
            // The room next door is always cleared, whether or not a SmallRoom sat between.
            foreach (var item in PreviousRoom.Ground)
            {
                if (world.LoadedWorldHitbox.Contains(item))
                {
                    world.LoadedWorldHitbox.Remove(item);
                }
            }
        }

        /// <summary>
        /// AddRange does not check for entries already present. Calling this twice without
        /// RemoveNextRoomGround in between adds each rectangle twice.
        /// </summary>
        public void AddNextRoomGround(World world)
        {
            if (this is SmallRoom)
            {
                return;
            }

            if (NextRoom is SmallRoom)
            {
                world.LoadedWorldHitbox.AddRange(NextRoom.NextRoom.Ground);
            }
            world.LoadedWorldHitbox.AddRange(NextRoom.Ground);
        }

        /// <summary>
        /// Mirror of AddNextRoomGround for the previous side, with the same rule of skipping past a
        /// SmallRoom neighbour.
        /// </summary>
        public void AddPreviousRoomGround(World world)
        {
            if (this is SmallRoom)
            {
                return;
            }

            if (PreviousRoom is SmallRoom)
            {
                world.LoadedWorldHitbox.AddRange(PreviousRoom.PreviousRoom.Ground);
            }
            world.LoadedWorldHitbox.AddRange(PreviousRoom.Ground);
        }

        /// <summary>
        /// Passing ignore_if_small_room as false lets a SmallRoom clear its next room's ground,
        /// which the other three methods never do for a SmallRoom.
        /// </summary>
        public void RemoveNextRoomGround(World world, bool ignore_if_small_room = true)
        {
            if (this is SmallRoom && ignore_if_small_room)
            {
                return;
            }

            if (NextRoom is SmallRoom)
            {
                foreach (var item in NextRoom.NextRoom.Ground)
                {
                    if (world.LoadedWorldHitbox.Contains(item))
                    {
                        world.LoadedWorldHitbox.Remove(item);
                    }
                }
            }

            foreach (var item in NextRoom.Ground)
            {
                if (world.LoadedWorldHitbox.Contains(item))
                {
                    world.LoadedWorldHitbox.Remove(item);
                }
            }
        }

        /// <summary>
        /// Reads the room's theme field, not a parameter. Only lab, pipe and plant have their own
        /// colour; every other theme falls through to white.
        /// </summary>
        public Color GetThemeColor()
        {
            switch (theme)
            {
                case Theme.lab:
                    return new Color(152, 218, 219);
                case Theme.pipe:
                    return new Color(117, 64, 196);
                case Theme.plant:
                    return new Color(109, 208, 136);
                default:
                    break;
            }

            return Color.White;
        }

        /// <summary>
        /// Changes the static pools shared by every room: it adds the missing variants and takes
        /// japan_kano out of the japan pool. The Contains checks make repeated calls harmless. Only
        /// rooms that run GetFurniture afterwards see the change.
        /// </summary>
        public static void AddMissingCatFurniture()
        {
            if (!pipe_furniture.Contains(Furniture.pipe_missing))
            {
                pipe_furniture.Add(Furniture.pipe_missing);
            }

            if (!japan_furniture.Contains(Furniture.japan_missing))
            {
                japan_furniture.Add(Furniture.japan_missing);
            }
            if (japan_furniture.Contains(Furniture.japan_kano))
            {
                japan_furniture.Remove(Furniture.japan_kano);
            }
        }

        /// <summary>
        /// Undoes AddMissingCatFurniture and is just as safe to repeat. It puts japan_kano back at
        /// the end of the japan pool.
        /// </summary>
        public static void RemoveMissingCatFurniture()
        {
            if (pipe_furniture.Contains(Furniture.pipe_missing))
            {
                pipe_furniture.Remove(Furniture.pipe_missing);
            }

            if (japan_furniture.Contains(Furniture.japan_missing))
            {
                japan_furniture.Remove(Furniture.japan_missing);
            }
            if (!japan_furniture.Contains(Furniture.japan_kano))
            {
                japan_furniture.Add(Furniture.japan_kano);
            }
        }

        /// <summary>
        /// Replaces the list first, so GetFurniture's step that keeps existing pieces has nothing
        /// to keep. The room ends up with only freshly placed furniture.
        /// </summary>
        public void ResetFurniture(Theme theme, int number, bool spread = false)
        {
            furniture = new List<Furniture>();
            GetFurniture(theme, number, spread);
        }

        /// <summary>
        /// The theme parameter hides the theme field, so the sprites follow the argument. Existing
        /// pieces are saved in f and added back after the new ones. New pieces are checked for
        /// overlap only against the ground and against each other, not against the saved pieces.
        /// Ground must hold at least one rectangle.
        /// </summary>
        public void GetFurniture(Theme theme, int number, bool spread = false)
        {
            List<Furniture> f = new List<Furniture>();
            if (furniture.Count > 0)
            {
                f.AddRange(furniture);
            }
            furniture.Clear();
            // No default branch: a theme not listed here leaves the sprites and
            // furnitureSpriteList as they were from the previous call. Lab, pipe, plant, car and
            // mess have corrupted variants; car and mess also switch to a corrupted furniture
            // pool.
            switch (theme)
            {
                case Theme.lab:
                    if (!is_corrupted)
                    {
                        ground_sprite = lab_ground;
                        bg_sprite = lab_bg;
                    }
                    else
                    {
                        ground_sprite = lab_ground_corrupted;
                        bg_sprite = lab_bg_corrupted;
                    }
                    furnitureSpriteList = lab_furniture;
                    break;
                case Theme.pipe:
                    if (!is_corrupted)
                    {
                        ground_sprite = pipe_ground;
                        bg_sprite = pipe_bg;
                    }
                    else
                    {
                        ground_sprite = pipe_ground_corrupted;
                        bg_sprite = pipe_bg_corrupted;
                    }
                    furnitureSpriteList = pipe_furniture;
                    break;
                case Theme.bedrock:
                    ground_sprite = new Sprite(bedrock_ground);
                    bg_sprite = new Sprite(bedrock_bg);
                    furnitureSpriteList = null;
                    break;
                case Theme.tuto:
                    ground_sprite = new Sprite(tuto_ground);
                    bg_sprite = new Sprite(tuto_bg);
                    furnitureSpriteList = tuto_furniture;
                    break;
                case Theme.plant:
                    if (!is_corrupted)
                    {
                        ground_sprite = plant_ground;
                        bg_sprite = plant_bg;
                    }
                    else
                    {
                        ground_sprite = plant_ground_corrupted;
                        bg_sprite = plant_bg_corrupted;
                    }
                    furnitureSpriteList = plant_furniture;
                    break;
                case Theme.car:
                    if (!is_corrupted)
                    {
                        ground_sprite = car_ground;
                        bg_sprite = car_bg;
                        furnitureSpriteList = car_furniture;
                    }
                    else
                    {
                        ground_sprite = car_ground_corrupted;
                        bg_sprite = car_bg_corrupted;
                        furnitureSpriteList = corrupted_car_furniture;
                    }
                    break;
                case Theme.white:
                    ground_sprite = white_ground;
                    bg_sprite = white_bg;
                    furnitureSpriteList = new List<Sprite>();
                    break;
                case Theme.rock:
                    ground_sprite = rock_ground;
                    bg_sprite = rock_bg;
                    furnitureSpriteList = rock_furniture;
                    break;
                case Theme.dark_shop:
                    ground_sprite = dark_shop_ground;
                    bg_sprite = dark_shop_bg;
                    furnitureSpriteList = new List<Sprite>();
                    break;
                case Theme.mess:
                    if (!is_corrupted)
                    {
                        ground_sprite = mess_ground;
                        bg_sprite = mess_bg;
                        furnitureSpriteList = mess_furniture;
                    }
                    else
                    {
                        ground_sprite = mess_ground_corrupted;
                        bg_sprite = mess_bg_corrupted;
                        furnitureSpriteList = corrupted_mess_furniture;
                    }
                    break;
                case Theme.japan:
                    ground_sprite = japan_ground;
                    bg_sprite = japan_bg;
                    furnitureSpriteList = japan_furniture;
                    break;
                case Theme.marble:
                    ground_sprite = marble_ground;
                    bg_sprite = marble_bg;
                    furnitureSpriteList = marble_furniture;
                    break;
            }

            // Working list of rectangles that block placement. It starts with every ground
            // rectangle and grows with each piece placed.
            var currentLoadedWorldHitbox = new List<Rectangle>();
            currentLoadedWorldHitbox.AddRange(Ground);

            if (theme == Theme.mess)
            {
                // Mess rooms get up to about twice as many tries. For example, number 10 with
                // NextDouble 0.5 gives 10 + 5 = 15, with the product truncated by the cast.
                number += (int)(number * r.NextDouble());
            }

            if (theme == Theme.mess && Game1.GetBool(r, 0.45f))
            {
                // A mess room may first get one painting, drawn from the corrupted or normal list.
                // It goes through the same placement steps as the furniture below.
                Sprite tableau;
                Rectangle ground = Ground[0];
                if (is_corrupted)
                {
                    tableau = corrupted_mess_tableaux[r.Next(0, corrupted_mess_tableaux.Count)];
                }
                else
                {
                    tableau = mess_tableaux[r.Next(0, mess_tableaux.Count)];
                }

                int count = 0;
                // Starting from Ground[0], this draws random platforms while the current one is
                // rejected. A platform is rejected if its top is more than 1000 units above the
                // entrance (entrance Y 2000, ground Y 900 gives -1100) or if it is too narrow (a
                // 64-wide frame needs a width of at least 75). After 100 draws it gives up and
                // nothing is placed.
                while (count < 100 && (ground.Y - Entrance.Y < -1000 || ground.Width <= tableau.frameWidth + 10))
                {
                    count++;
                    ground = Ground[r.Next(0, Ground.Count)];
                }
                if (count < 100)
                {
                    // The centre X is chosen so the frame stays on the platform. For ground X 100,
                    // width 200 and frame 40, the centre lies in [120, 280) and the left edge in
                    // [100, 240). The piece stands on ground.Y, with its rectangle reaching
                    // frameHeight above it.
                    var position = new Vector2(ground.X + r.Next(tableau.frameWidth / 2, ground.Width - tableau.frameWidth / 2), ground.Y);
                    var rectangle = new Rectangle((int)position.X - tableau.frameWidth / 2, (int)position.Y - tableau.frameHeight, tableau.frameWidth, tableau.frameHeight);
                    bool intersectsGround = false;
                    // Rectangle.Intersects does not count shared edges, so a piece standing on its
                    // own platform passes. It fails only if it pushes into another rectangle.
                    foreach (var item in Ground)
                    {
                        if (item.Intersects(rectangle))
                        {
                            intersectsGround = true;
                        }
                    }
                    if (!intersectsGround)
                    {
                        furniture.Add(new Furniture(tableau, position));
                        currentLoadedWorldHitbox.Add(rectangle);
                    }
                }
            }

            // A null or empty pool skips placement but still restores the saved pieces at the end.
            if (furnitureSpriteList != null && furnitureSpriteList.Count > 0)
            {
                int count = number;
                if (!spread)
                {
                    // Makes number attempts, not number pieces. Attempts with no fitting platform,
                    // or with an overlap, place nothing, so the room can end up with fewer pieces.
                    for (int i = 0; i < count; i++)
                    {
                        Rectangle ground = Ground[0];
                        Sprite sprite = furnitureSpriteList[r.Next(0, furnitureSpriteList.Count)];
                        int count2 = 0;
                        while (count2 < 100 && (ground.Y - Entrance.Y < -1000 || ground.Width <= sprite.frameWidth + 10))
                        {
                            count2++;
                            ground = Ground[r.Next(0, Ground.Count)];
                        }
                        if (count2 < 100)
                        {
                            var position = new Vector2(ground.X + r.Next(sprite.frameWidth / 2, ground.Width - sprite.frameWidth / 2), ground.Y);
                            var rectangle = new Rectangle((int)position.X - sprite.frameWidth / 2, (int)position.Y - sprite.frameHeight, sprite.frameWidth, sprite.frameHeight);
                            bool intersectsGround = false;
                            foreach (var item in currentLoadedWorldHitbox)
                            {
                                if (item.Intersects(rectangle))
                                {
                                    intersectsGround = true;
                                }
                            }
                            if (!intersectsGround)
                            {
                                furniture.Add(new Furniture(sprite, position));
                                currentLoadedWorldHitbox.Add(rectangle);
                            }
                        }
                    }
                }
                else
                {
                    foreach (var item in Ground)
                    {
                        // Each platform gets a nested random count times three. For example,
                        // number 12 over 4 platforms gives an inner value of 0 to 3, an outer
                        // value below that, and at most 6 attempts. Ground.Count of zero would
                        // divide by zero.
                        int count2 = r.Next(0, r.Next(0, (number / Ground.Count) + 1));
                        count2 *= 3;
                        int count3 = 0;
                        while (count3 < count2)
                        {
                            Sprite sprite = furnitureSpriteList[r.Next(0, furnitureSpriteList.Count)];
                            // Spread placement only needs the platform to be wider than the frame.
                            // It has no 10-unit margin and no height limit relative to the
                            // entrance.
                            if (item.Width > sprite.frameWidth)
                            {
                                var position = new Vector2(item.X + r.Next(sprite.frameWidth / 2, item.Width - sprite.frameWidth / 2), item.Y);
                                var rectangle = new Rectangle((int)position.X - sprite.frameWidth / 2, (int)position.Y - sprite.frameHeight, sprite.frameWidth, sprite.frameHeight);
                                bool intersectsGround = false;
                                foreach (var rectangle1 in currentLoadedWorldHitbox)
                                {
                                    if (rectangle1.Intersects(rectangle))
                                    {
                                        intersectsGround = true;
                                    }
                                }
                                if (!intersectsGround)
                                {
                                    furniture.Add(new Furniture(sprite, position));
                                    currentLoadedWorldHitbox.Add(rectangle);
                                }
                            }
                            // Failed attempts count too, so a platform can receive fewer pieces
                            // than count2.
                            count3++;
                        }
                    }
                }
            }
            // The pieces saved at the start are added back after the new ones, in their old order.
            furniture.AddRange(f);
        }
    }
}
