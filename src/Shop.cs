/*
 * Builds a japan-themed shop room holding two randomly stocked dispensers, each with a randomly
 * generated price. The constructor bumps a static shop counter and asks GenerateDispensers for
 * both dispensers. That method picks each item either as a weapon stand or through
 * NonWeaponObject, prices it with GeneratePrice, then adjusts and rounds the prices.
 * NonWeaponObject draws from a chain of random checks weighted by which masks the save has
 * unlocked, and it may itself return a dispenser holding another item. All randomness comes from
 * the shared Room.r generator.
 */
namespace MaskUp.Shared
{
    using System.Collections.Generic;

    using Microsoft.Xna.Framework;


    using MaskGame;

    public class Shop : Room
    {
        #region Static Fields

        /// <summary>
        /// Incremented on every Shop construction and never reset in this class. Once above 1, it
        /// raises the chance of weapon stand 14 in NonWeaponObject.
        /// </summary>
        public static int ShopIndex;

        #endregion Static Fields

        #region Public Constructors

        public Shop(bool SellsCatfood = false) : base(680, Room.Theme.japan)
        {
            Shop.ShopIndex++;
            // The third spawn is passed as the item spawn point and the second as the first
            // dispenser slot, so the two dispensers end up at X 600 and 850.
            var secondDispenserSpawn = new Vector2(600, -300);
            var thirdDispenserSpawn = new Vector2(1070, -700);
            this.Stuff.AddRange(GenerateDispensers(thirdDispenserSpawn, secondDispenserSpawn, SellsCatfood));

        }
        #endregion Public Constructors

        #region Public Methods and Operators
        public List<PhysicalObject> GenerateDispensers(Vector2 StuffSpawn, Vector2 FirstDispenserSpawn, bool catfood = false)
        {
            // Randomly 0 or 1, this decides which dispenser takes the left slot. For example, 1
            // puts dispenser1 at (850, -300) and dispenser2 at (600, -300).
            int SecondIndex = Room.r.Next(0, 2);

            PhysicalObject stuff1;
            // The catfood flag forces weapon stand 11 as the first item. Otherwise, 65% of the
            // time it is weapon stand 0 or 1, built with no room.
            if (catfood)
            {
                stuff1 = new WeaponStand(Vector2.Zero, this, 11);
            }
            else if (Game1.GetBool(Room.r, .65f))
            {
                stuff1 = new WeaponStand(Vector2.Zero, null, Room.r.Next(0, 2));
            }
            else
            {
                stuff1 = this.NonWeaponObject(StuffSpawn);
            }
            
            int price1 = this.GeneratePrice(stuff1);

            // Evaluated as price1 - (price1 % 5) > 0, this rounds down to a multiple of 5 unless
            // that would reach 0: 47 becomes 45, and 3 stays 3.
            if (price1 - (price1 % 5) % 5 > 0)
                price1 = price1 - (price1 % 5);

            Dispenser dispenser1;
            // The constructor without the default icon is chosen with 65% odds, rising to 93% when
            // catfood is set (0.65 + 0.35 × 0.8).
            if (Game1.GetBool(Room.r, .65f) || (catfood && Game1.GetBool(Room.r, .8f)))
                dispenser1 = new Dispenser(this, FirstDispenserSpawn + SecondIndex * new Vector2(250, 0), stuff1, price1, StuffSpawn);
            else
                dispenser1 = new Dispenser(this, FirstDispenserSpawn + SecondIndex * new Vector2(250, 0), stuff1, price1, StuffSpawn, PhysicalObject.DefaultIcon);

            //2
            PhysicalObject stuff2;
            // A quarter of the time the second item is a weapon stand: ID 0 if the first item is
            // stand 1, ID 1 if the first is any other stand, and otherwise 0 or 1 at random.
            if (Game1.GetBool(Room.r, .25f))
            {
                var item = stuff1 as WeaponStand;
                if (item != null)
                {
                    if (item.WeaponID == 1)
                    {
                        stuff2 = new WeaponStand(Vector2.Zero, this, 0);
                    }
                    else
                    {
                        stuff2 = new WeaponStand(Vector2.Zero + new Vector2(300, 0), this, 1);
                    }
                }
                else
                {
                    stuff2 = new WeaponStand(Vector2.Zero, this, Room.r.Next(0, 2));
                }
            }
            else
            {
                stuff2 = this.NonWeaponObject(StuffSpawn);
                // With catfood set, a weapon stand other than ID 11 is rerolled; any other item,
                // or stand 11, ends the loop.
                while (catfood)
                {
                    if (stuff2 is WeaponStand)
                    {
                        if (((WeaponStand)stuff2).WeaponID != 11)
                        {
                            stuff2 = this.NonWeaponObject(StuffSpawn);
                        }
                        else
                        {
                            catfood = false;
                        }
                    }
                    else
                    {
                        catfood = false;
                    }
                }
            }

            int price2 = this.GeneratePrice(stuff2);
            if (!(stuff2 is SecretMask))
            {
                // Masks keep their price. If both items are over 100, the second price is cut to
                // 65%, so 140 becomes 91. If both are under 100, it rises by half on a coin flip.
                if (price1 > 100 && price2 > 100)
                {
                    price2 = (int)(price2 * .65f);
                }
                else if (price1 < 100 && price2 < 100 && Game1.GetBool(Room.r, .5f))
                {
                    price2 = (int)(price2 * 1.5f);
                }
            }

            // Rounds down to a multiple of 10 when the result stays positive, so 91 becomes 90.
            if (price2 - (price2 % 10) > 0)
                price2 = price2 - (price2 % 10);

            var dispenser2 = new Dispenser(this, FirstDispenserSpawn + ((SecondIndex + 1) % 2) * new Vector2(250, 0), stuff2, price2, StuffSpawn);
            return new List<PhysicalObject>() { dispenser1, dispenser2 };

            
        }


        #endregion Public Methods and Operators

        #region Methods

        private int GeneratePrice(PhysicalObject p)
        {
            int price;
            if (p is Flower)
            {
                // Random.Next excludes its upper bound, and here that bound is itself drawn from
                // 40 to 60, so a flower costs between 10 and at most 59.
                price = Room.r.Next(10, Room.r.Next(40, 61));
            }
            else if (p is Dispenser)
            {
                price = Room.r.Next(6, 40);
            }
            else if (p is WeaponStand)
            {
                var wstand = p as WeaponStand;
                if (wstand.WeaponID == 10)
                {
                    price = Room.r.Next(100, 201);
                }
                else if (wstand.WeaponID == 14)
                {
                    price = Room.r.Next(50, 150);
                }
                else if (wstand.WeaponID == 11)
                {
                    price = Room.r.Next(15, 101);
                }
                else
                {
                    // Other stands draw a price between a random low of 25 to 60 and a random high
                    // of 85 to 150.
                    price = Room.r.Next(Room.r.Next(25, 61), Room.r.Next(85, 151));
                }
                
            }
            else if (p is SecretMask)
            {
                if ((p as SecretMask).ID == 34)
                {
                    price = 250;
                }
                else
                {
                    price = Room.r.Next(70, 201);
                }
            }
            else
            {
                price = Room.r.Next(30, 171);
            }
            // One roll in a hundred replaces any price with the fixed value 9647, which the later
            // rounding in the callers still adjusts.
            if (Game1.GetBool(Room.r, .01f))
            {
                price = 9647;
            }
            return price;
        }

        private PhysicalObject NonWeaponObject(Vector2 StuffSpawn)
        {
            PhysicalObject stuff1;
            // True only when masks 58, 32, 33, 34 and 35 are all unlocked; it cuts the secret-mask
            // chance from 16% to 6%.
            bool all_out = Save.Instance.MasksUnlock[58] && Save.Instance.MasksUnlock[32] && Save.Instance.MasksUnlock[33] && Save.Instance.MasksUnlock[34] && Save.Instance.MasksUnlock[35]; 
            if (Game1.GetBool(Room.r, all_out ? .06f : .16f))
            {
                // Mask 34 is offered when 32, 33 and 35 are unlocked but 34 is not, or on a 25%
                // roll once 34 is unlocked. Otherwise 32 and then 33 are tried, each at 70% while
                // still locked and 40% once unlocked, with 35 as the fallback.
                if ((Save.Instance.MasksUnlock[32] && Save.Instance.MasksUnlock[33] && Save.Instance.MasksUnlock[35] && !Save.Instance.MasksUnlock[34]) || (Game1.GetBool(Room.r, .25f) && Save.Instance.MasksUnlock[34]))
                {
                    stuff1 = new SecretMask(34, Vector2.Zero, this);
                }
                else
                {
                    if (Game1.GetBool(Room.r, !Save.Instance.MasksUnlock[32] ? .7f : .4f))
                    {
                        stuff1 = new SecretMask(32, Vector2.Zero, this);
                    }
                    else if (Game1.GetBool(Room.r, !Save.Instance.MasksUnlock[33] ? .7f : .4f))
                    {
                        stuff1 = new SecretMask(33, Vector2.Zero, this);
                    }
                    else
                    {
                        stuff1 = new SecretMask(35, Vector2.Zero, this);
                    }
                }
            }
            else if (Game1.GetBool(Room.r, .55f))
            {
                stuff1 = new Flower(this, Vector2.Zero);
            }
            else
            {
                // In this branch, 40% of draws wrap another item in a dispenser. Rerolling while
                // the draw is a Dispenser keeps dispensers from nesting. The wrapped price is
                // rounded down to a multiple of 5, and a price above 30 drops to 20 on a 30% roll.
                if (Game1.GetBool(Room.r, .4f))
                {
                    PhysicalObject p = this.NonWeaponObject(StuffSpawn);
                    while (p is Dispenser)
                    {
                        p = this.NonWeaponObject(StuffSpawn);
                    }
                    var price = GeneratePrice(p);
                    price -= price % 5;
                    if (price > 30)
                    {
                        if (Game1.GetBool(Room.r, .3f))
                        {
                            price = 20;
                        }
                    }
                      
                    return new Dispenser(this, Vector2.Zero, p, price, StuffSpawn);
                }
                else if ((ShopIndex > 1 && Game1.GetBool(Room.r, .6f)) || Game1.GetBool(Room.r, .4f))
                {
                    stuff1 = new WeaponStand(Vector2.Zero, this, 14);
                }
                else if (Game1.GetBool(Room.r, .4f))
                {
                    stuff1 = new WeaponStand(Vector2.Zero, this, 10);
                }
                else if (Game1.GetBool(Room.r, .7f))
                {
                    stuff1 = new WeaponStand(Vector2.Zero, this, 11);


                }
                else if (Game1.GetBool(Room.r, .7f))
                {
                    stuff1 = new JuiceBox(Vector2.Zero, this);
                }
                else if (Game1.GetBool(Room.r, .3f))
                {
                    stuff1 = new Tube(Vector2.Zero, this, 1);
                }
                else if (Game1.GetBool(Room.r, .4f))
                {
                    stuff1 = new StopLight(Vector2.Zero, this);
                }
                else if (Game1.GetBool(Room.r, .2f))
                {
                    stuff1 = new SecretMask(22, Vector2.Zero, this);
                }
                else
                {
                    stuff1 = new HeartGuy(Vector2.Zero, this, 1);
                }
            }


            return stuff1;

        }

        #endregion
    }
}
