/*
 * Picks room IDs at random, weighted by how well each room suits a target difficulty and set of
 * themes. Rooms are registered with addRoom. Initialize must run before Next, because it creates
 * the generator and computes every room's weight. Next looks up each current ID in Weight, so
 * Initialize should be rerun after rooms are added or removed.
 */
using System;
using System.Collections.Generic;

namespace MaskUp.Shared;

public class Pool
{
    public static readonly float coefLeft = 0.5f;
    public static readonly float coefRight = 0.5f;

    private List<int> RoomIDs;
    private Dictionary<int, float> Difficulty;
    private Dictionary<int, List<Room.Theme>> Themes;
    private Dictionary<int, float> BaseWeight;

    private Random random;
    private Dictionary<int, float> Weight;

    public Pool()
    {
        RoomIDs = new List<int>(15);
        Difficulty = new Dictionary<int, float>();
        BaseWeight = new Dictionary<int, float>();
        Themes = new Dictionary<int, List<Room.Theme>>();
    }

    /// <summary>
    /// A duplicate id throws from Dictionary.Add after it has already been appended to RoomIDs.
    /// </summary>
    public void addRoom(int id,float difficulty,float baseweight, params Room.Theme[] themes)
    {
        RoomIDs.Add(id);
        Difficulty.Add(id,difficulty);
        BaseWeight.Add(id,baseweight);
        Themes.Add(id, new List<Room.Theme>(themes));
    }

    public void removeRoom(int id)
    {
        RoomIDs.Remove(id);
        Difficulty.Remove(id);
        BaseWeight.Remove(id);
        Themes.Remove(id);
    }

    public void Initialize(float difficulty, params Room.Theme[] themes)
    {
        Console.WriteLine("Room pool initialized with "+difficulty+" difficulty");
        random = new Random();
        Weight = new Dictionary<int, float>();
        for (int i = 0; i < RoomIDs.Count; i++)
        {
            float weight = 0;
            bool isOKtheme = false;
            
            foreach (Room.Theme t1 in Themes[RoomIDs[i]])
            {
                foreach (Room.Theme t2 in themes)
                {
                    if(t1==t2)
                    {
                        isOKtheme = true;
                    }
                }
            }
            // A room sharing none of the requested themes keeps weight 0 and can never be drawn by
            // Next.
            if(isOKtheme)
            {
                // Easier rooms decay geometrically, so a room 2 below the target gets 0.5^2 =
                // 0.25. Harder rooms fall linearly and reach 0 at 1/coefRight = 2 above the
                // target, so 1 above gives 0.5, and 2 or more above stays 0.
                if (Difficulty[RoomIDs[i]] < difficulty)
                {
                    weight = (float)Math.Pow(coefLeft, difficulty - Difficulty[RoomIDs[i]]);
                }
                else if (Difficulty[RoomIDs[i]] < difficulty + 1.0f / coefRight)
                {
                    weight = 1.0f - coefRight * (Difficulty[RoomIDs[i]] - difficulty);
                }
                weight *= BaseWeight[RoomIDs[i]];
            }
            
            Weight.Add(RoomIDs[i], weight);
        }
        
    }

    public int Next()
    {
        
        Dictionary<int, float> Weighted = new Dictionary<int, float>();
        float Total = 0;
        for (int i = 0; i < RoomIDs.Count; i++)
        {
            Total += Weight[RoomIDs[i]];
            Weighted[RoomIDs[i]] = Total;
        }

        // Running totals split [0, Total) into one slice per room. For example, weights 1 and 3
        // give bounds 1 and 4, and a draw of 2.5 skips the first room and returns the second.
        float randomfloat = random.NextSingle() * Total;

        int res = 0;
        for (; res < RoomIDs.Count; res++)
        {
            if (randomfloat >= Weighted[RoomIDs[res]])
                continue;
            break;
        }

        return RoomIDs[res];
    }
    
    public override string ToString()
    {
        string weights = "";
        foreach (int key in Weight.Keys)
        {
            weights += key+":"+Weight[key]+", ";
        }
        return "Pool : Count="+RoomIDs.Count+" weights="+weights;
    }
}
