/*
 * Keeps a fixed list of five pets with base stats and tracks which pet is current. A SetPetAs
 * method checks PlayerData for the unlock, then loads the saved distance, which sets the level
 * through the DistanceRanWithPet setter, and takes the mesh from MeshManager. GetStat scales the
 * current pet's base stat by that level. ApplyDistanceToCurrentPet adds run distance and writes
 * the total back to PlayerData.
 */
using System.Collections.Generic;
using UnityEngine;

public class Pet
{
	/// <summary>
	/// Set in PetMeshManager.Awake. The SetPetAs methods read it without a null check, so that
	/// Awake must run before any pet is selected.
	/// </summary>
	public static PetMeshManager MeshManager = null;
	
	public static Pet CurrentPet = null;
    /// <summary>
    /// The SetPetAs methods depend on the index order of these shared entries, and
    /// ApplyDistanceToCurrentPet depends on their m_Name strings, so reordering or renaming them
    /// means updating both.
    /// </summary>
    public static Pet[] PetList = new Pet[]
    {
        new Pet()
        {
            m_Name = "Siamese Cat",
            m_PetStats = new Dictionary<string, int> {{"PickupChance", 5 }}
        },
        new Pet()
        {
            m_Name = "Chihuahua Dog",
            m_PetStats = new Dictionary<string, int>{ { "BonusPoints", 1 } }
        },
        new Pet()
        {
            m_Name = "Claude The Crab",
            m_PetStats = new Dictionary<string, int>{ { "BonusGold", 2 } }
        },
        new Pet()
        {
            m_Name = "Toy Soldier",
            m_PetStats = new Dictionary<string, int>{ { "PowerupTime", 1},  { "PowerupDistance", 100} }
        },
        new Pet()
        {
            m_Name = "Angry Grandad Ghost",
            m_PetStats = new Dictionary<string, int>{ { "ResurrectChance", 5 } }
        },
    };

    /// <summary>
    /// Index i is the minimum distance for level i. The two leading zeros make any non-negative
    /// distance at least level 1.
    /// </summary>
    private static int[] PetDistanceBarriers = new int[]
    {
        0,
        0,
        10000,
        50000,
        100000,
        250000
    };

    /// <summary>
    /// Returns the base stat times the level, or 0 when no pet is current or the pet lacks the
    /// stat. For example, Toy Soldier at distance 60000 is level 3, so PowerupDistance gives 100 *
    /// 3 = 300.
    /// </summary>
    public static int GetStat(string stat)
    {
        if (CurrentPet != null && CurrentPet.m_PetStats.ContainsKey(stat))
            return CurrentPet.m_PetStats[stat] * CurrentPet.m_Level;

        return 0;
    }

    private int m_Level;
    private int m_DistanceRanWithPet;
    private string m_Name;
    private Dictionary<string, int> m_PetStats;

    public GameObject MeshPrefab;
    

    public int DistanceRanWithPet
    {
        get { return m_DistanceRanWithPet; }
        // Every assignment recalculates m_Level, including the += in ApplyDistanceToCurrentPet.
        set { m_DistanceRanWithPet = value; UpdateLevel(); }
    }

    public string Name
    {
        get { return m_Name; }
    }

    /// <summary>
    /// Walks the barriers upward and keeps the last index reached. At distance 12000 it passes 0, 0
    /// and 10000, stops at 50000 and gives level 2. A negative distance fails at index 0, so
    /// m_Level keeps its previous value.
    /// </summary>
    void UpdateLevel()
    {
        for(int i = 0; i < PetDistanceBarriers.Length; ++i)
        {
            if (m_DistanceRanWithPet >= PetDistanceBarriers[i])
                m_Level = i;
            else
                break;
        }
    }




    public static void SetPetAsSiameseCat()
    {
        // Each SetPetAs method follows this pattern. An unlocked pet becomes current with its
        // saved distance and mesh; a locked pet only shows a message, and CurrentPet stays as it
        // was.
        if(PlayerData.PetSiameseCatUnlocked)
        {
            CurrentPet = PetList[0];
            CurrentPet.DistanceRanWithPet = PlayerData.PetSiameseCatDistance;
            CurrentPet.MeshPrefab = MeshManager.SiameseCatMesh;
        }
        else
            AVMsgBox.Show("Angry Gran Run", "You haven't yet unlocked the Siamese Cat Pet");                   
    }

    public static void SetPetAsChihuahuaDog()
    {
        if(PlayerData.PetChihuahuaDogUnlocked)
        {
            CurrentPet = PetList[1];
            CurrentPet.DistanceRanWithPet = PlayerData.PetChihuahuaDogDistance;
            CurrentPet.MeshPrefab = MeshManager.ChihuahuaDogMesh;
        }
        else
            AVMsgBox.Show("Angry Gran Run", "You haven't yet unlocked the Chihuahua Dog Pet");                   
    }

    public static void SetPetAsClaudeTheCrab()
    {
        if(PlayerData.PetClaudeTheCrabUnlocked)
        {
            CurrentPet = PetList[2];
            CurrentPet.DistanceRanWithPet = PlayerData.PetClaudeTheCrabDistance;
            CurrentPet.MeshPrefab = MeshManager.ClaudeTheCrabMesh;
        }
        else
            AVMsgBox.Show("Angry Gran Run", "You haven't yet unlocked the Claude The Crab Pet");                   
    }

    public static void SetPetAsToySoldier()
    {
        if(PlayerData.PetToySoldierUnlocked)
        {
            CurrentPet = PetList[3];
            CurrentPet.DistanceRanWithPet = PlayerData.PetToySoldierDistance;
            CurrentPet.MeshPrefab = MeshManager.ToySoldierMesh;
        }
        else
            AVMsgBox.Show("Angry Gran Run", "You haven't yet unlocked the Toy Soldier Pet");                   
    }

    public static void SetPetAsAngryGrandad()
    {
        if(PlayerData.PetAngryGrandadUnlocked)
        {
            CurrentPet = PetList[4];
            CurrentPet.DistanceRanWithPet = PlayerData.PetAngryGrandadDistance;
            CurrentPet.MeshPrefab = MeshManager.AngryGrandadMesh;
        }
        else
            AVMsgBox.Show("Angry Gran Run", "You haven't yet unlocked the Angry Grandad Ghost Pet");                   
    }

    /// <summary>
    /// Each check needs an exact match with an m_Name in PetList. If no name matches, the new total
    /// stays on the shared Pet object and is not written to PlayerData.
    /// </summary>
    public static void ApplyDistanceToCurrentPet(int distance)
    {
        if(Pet.CurrentPet != null)
        {
            CurrentPet.DistanceRanWithPet += distance;

            if (Pet.CurrentPet.m_Name == "Siamese Cat")
                PlayerData.PetSiameseCatDistance = CurrentPet.DistanceRanWithPet;

            if (Pet.CurrentPet.m_Name == "Chihuahua Dog")
                PlayerData.PetChihuahuaDogDistance = CurrentPet.DistanceRanWithPet;

            if (Pet.CurrentPet.m_Name == "Claude The Crab")
                PlayerData.PetClaudeTheCrabDistance = CurrentPet.DistanceRanWithPet;

            if (Pet.CurrentPet.m_Name == "Toy Soldier")
                PlayerData.PetToySoldierDistance = CurrentPet.DistanceRanWithPet;

            if (Pet.CurrentPet.m_Name == "Angry Grandad Ghost")
                PlayerData.PetAngryGrandadDistance = CurrentPet.DistanceRanWithPet;
        }
    }
}
