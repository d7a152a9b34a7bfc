/*
 * Builds a shop room containing two corrupted dispensers that offer different items, a Fox vendor
 * chosen from the save data and the static DarkShopIndex, and optional juice boxes at each end.
 * Items, prices and the vendor type are all picked through r and Game1.GetBool when the room is
 * constructed. TriggerFight turns off the dispensers' attraction and EndFight turns it back on;
 * EndFight also sets boss_beaten.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MaskUp.Shared
{
    public class DarkShop : Room
    {
        /// <summary>
        /// Static, so every DarkShop shares it. This class reads it but never changes it.
        /// </summary>
        public static int DarkShopIndex;
        /// <summary>
        /// Forces the first GetItem call into the special-item branch; later calls choose through
        /// GetBool.
        /// </summary>
        public bool has_special_item;

        public bool is_in_fight;

        public bool boss_music;

        public bool boss_beaten;

        public DarkShop() : base(1680, Theme.dark_shop)
        {
            Vector2 FirstDispenserSpawn = new Vector2(800, -300);

            Vector2 StuffSpawn = new Vector2(1150, -700);

            Stuff.AddRange(GenerateDispensers(StuffSpawn,FirstDispenserSpawn));




            
            // Vendor choice runs in this order. If mask 51 is still locked, the shop gets a plain
            // Fox. Otherwise, shops whose index leaves remainder 4 modulo 5 (4, 9, 14) get the
            // mask-71 Fox variants. All other shops pass through the special, endurance, plain and
            // numbered-type gates in turn.
            if (!MaskGame.Save.Instance.MasksUnlock[51]) // FOX OF SHOP
            {
               Stuff.Add(new Fox(new Vector2(450, 0), this));  // FIRST TIME IN SHOP GIVES SIGN
            }
            else if (DarkShopIndex % 5 == 4)
            {
                if (!MaskGame.Save.Instance.MasksUnlock[71])
                {
                    Stuff.Add(new Fox(new Vector2(450, 0), this,0,true));  // UNLOCK SHOP MASK
                }
                else
                {
                    if (Game1.GetBool(r, 0.8f))
                    {
                        Stuff.Add(new Fox(new Vector2(450, 0), this));   // SHOP MASK is ALREADY OBTAINED
                    }
                    else
                    {
                        Stuff.Add(new Fox(new Vector2(450, 0), this,0,true));     // SAME + ENDURANCE
                    }
                }
             
            }
            else
            {
                if (Game1.GetBool(r, 0.2f))  // SPECIAL MASKS
                {
                    Stuff.Add(new Fox(new Vector2(450, 0), this, 4));  
                }
                else
                {
                    // The endurance gate is only tried when DarkShopIndex is at least 3.
                    if (DarkShopIndex > 2 && Game1.GetBool(r, 0.25f))   // ENDURANCE VENDOR FROM SECOND LOOP ONWARDS
                    {
                        Stuff.Add(new Fox(new Vector2(450, 0), this, 3));
                    }
                    else
                    {
                        if (Game1.GetBool(r, 0.3f))
                        {
                            Stuff.Add(new Fox(new Vector2(450, 0), this));
                        }
                        else
                        {
                            Stuff.Add(new Fox(new Vector2(450, 0), this, r.Next(1,5)));
                        }
                    }
                }
                    
            }

            // Each end of the room is tested on its own: first for a corrupted juice box of value
            // 20, otherwise possibly a plain one.
            if (Game1.GetBool(r, 0.1f))   // CORRUPTED JUICE BOXES
            {
                Stuff.Add(new JuiceBox(new Vector2(250, -1), this, 20, true));
            }
            else
            {
                if (Game1.GetBool(r, 0.2f))
                {
                    Stuff.Add(new JuiceBox(new Vector2(250, -1), this, 0, false));
                }
            }

            if (Game1.GetBool(r, 0.1f))
            {
                Stuff.Add(new JuiceBox(new Vector2(1350, -1), this, 20, true));
            }
            else
            {
                if (Game1.GetBool(r, 0.2f))
                {
                    Stuff.Add(new JuiceBox(new Vector2(1350, -1), this, 0, false));
                }
            }
        }

        public List<PhysicalObject> GenerateDispensers(Vector2 StuffSpawn, Vector2 FirstDispenserSpawn)
        {
            PhysicalObject item = GetItem();
            CorruptedDispenser FirstDispenser = new CorruptedDispenser(this, FirstDispenserSpawn, item, GeneratePrice(item), StuffSpawn);

            PhysicalObject item2 = GetItem();
            // item2 is redrawn until IsEquivalent rejects it, so the two dispensers never offer
            // the same weapon, the same statue, or two items of another shared type. Both
            // dispensers are given the same StuffSpawn.
            while (IsEquivalent(item, item2))
            {
                item2 = GetItem();
            }
            CorruptedDispenser SecondDispenser = new CorruptedDispenser(this, FirstDispenserSpawn + new Vector2(200, 0), item2, GeneratePrice(item2), StuffSpawn);
            return new List<PhysicalObject> { FirstDispenser, SecondDispenser };
        }

        private PhysicalObject GetItem()
        {
            PhysicalObject item;
            if (Game1.GetBool(r, 0.5f) || !has_special_item)
            {
                has_special_item = true;
                // The statue gate grows with the index: at index 3 it is 0.2 + 0.3 = 0.5, and from
                // index 6 onward the 0.6 cap holds it at 0.8.
                if (DarkShopIndex > 2 && Game1.GetBool(r, 0.2f + Math.Min(0.1f * DarkShopIndex, 0.6f)))
                {
                    if (Game1.GetBool(r, 0.65f))
                    {
                        item = new Statue(this, Vector2.Zero,10);
                    }
                    else
                    {
                        item = new Statue(this, Vector2.Zero, 11);
                    }
                }
                else
                {
                    // Otherwise the item is a weapon stand with ID 10, an ID from r.Next(0, 2), or
                    // an ID from r.Next(12, 14).
                    if (Game1.GetBool(r, 0.008f))
                    {
                        item = new WeaponStand(Vector2.Zero,null,10);
                    } else if (Game1.GetBool(r, 0.08f))
                    {
                        item = new WeaponStand(Vector2.Zero, null, r.Next(0,2));    
                    }
                    else
                    {
                        item = new WeaponStand(Vector2.Zero, null, r.Next(12, 14));   //random weapons
                    }

                }
                
            }
            else
            {
                if (Game1.GetBool(r, 0.25f))
                {
                    item = new Flower(this, Vector2.Zero);
                }
                else
                {
                    item = new JuiceBox(Vector2.Zero, this, 35, false);
                }


            }
            return item;
        }

        private int GeneratePrice(PhysicalObject p)
        {
            // 20 is kept for any item type not matched below.
            int price = 20;
            if (p is Flower)
            {
                price = r.Next(5, 51);
            } else if (p is JuiceBox)
            {
                // The upper bound of a JuiceBox price is itself drawn from r.Next(20, 40).
                price = r.Next(5, r.Next(20, 40));
            } else if (p is WeaponStand)
            {
                if ((p as WeaponStand).WeaponID == 12)
                {
                    price = r.Next(10, 20);
                } else if ((p as WeaponStand).WeaponID == 13)
                {
                    price = r.Next(10, 30);
                } else if ((p as WeaponStand).WeaponID < 2)
                {
                    price = r.Next(20, 60);
                }
                else
                {
                    // WeaponStand ID 10 matches none of the 12, 13 or below-2 checks, so it lands
                    // here and gets the highest range.
                    price = r.Next(80, 150); // TROLLIN'
                }
            } else if (p is Statue)
            {
                price = r.Next(20, 40);
            }
            return price;
        }

        public void TriggerFight()
        {
            is_in_fight = true;
            foreach(PhysicalObject p in Stuff)
            {
                // Only the CorruptedDispenser entries in Stuff are changed; EndFight restores the
                // same set.
                if (p is CorruptedDispenser)
                {
                    (p as CorruptedDispenser).enable_attraction = false;
                }
            }
        }

        public void EndFight()
        {
            is_in_fight = false;
            boss_beaten = true;
            foreach (PhysicalObject p in Stuff)
            {
                if (p is CorruptedDispenser)
                {
                    (p as CorruptedDispenser).enable_attraction = true;
                }
            }
        }

        /// <summary>
        /// Two weapon stands match only on equal WeaponID, and two statues only on equal StatueID.
        /// Any other pair matches when the runtime types are equal, so two JuiceBoxes or two
        /// Flowers count as the same, while a WeaponStand and a Statue never do.
        /// </summary>
        private bool IsEquivalent(PhysicalObject A, PhysicalObject B)
        {
            if (A is WeaponStand && B is WeaponStand)
            {
                return (A as WeaponStand).WeaponID == (B as WeaponStand).WeaponID;
            }

            if (A is Statue && B is Statue)
            {
                return (A as Statue).StatueID == (B as Statue).StatueID;
            }
            return A.GetType() == B.GetType();
        }
    }
}
