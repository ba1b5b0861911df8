/*
 * Tracks gameplay missions in sets of three, taken in order from the mission array, and moves to
 * the next set once all three are completed. Start restores the saved set index from PlayerPrefs
 * and loads that set into currentMissionList, which other code reads through
 * GetCurrentMissionList. Each named setter marks the matching current mission as completed, stores
 * the passed value under a PlayerPrefs key equal to the mission name, then calls
 * isCurrentMissionStackDone. When the set is finished, that method clears the list, moves the
 * saved index on and loads the next three missions, and the matching getters read the stored
 * values back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MissionManager : MonoBehaviour
{
    public int TotalMissionStack = 30;
    [HideInInspector]
    public List<Missions> totalMissionList;
    [HideInInspector]
    public List<Missions> currentMissionList;
    /// <summary>
    /// Index of the current set of three: set n covers mission[3n] through mission[3n+2]. It is
    /// saved under the PlayerPrefs key MissionStackNumber.
    /// </summary>
    public int currentMissionStackNumber;
    /// <summary>
    /// All missions in the order they are offered, grouped by three. currentMissionList holds
    /// references to these same objects, so a completed flag set through the list is also seen
    /// here. Entries past the last full group of three are never loaded, because the cap in
    /// isCurrentMissionStackDone uses integer division.
    /// </summary>
    public Missions[] mission;
	
    private void Start()
    {
        this.totalMissionList = new List<Missions>(30);
        // A set always loads exactly three missions.
        this.currentMissionList = new List<Missions>(3);
        // Defaults to 0, the first set, when nothing was saved. A saved index whose set reaches
        // past the end of mission makes AddCurrentMissionList throw.
        this.currentMissionStackNumber = PlayerPrefs.GetInt("MissionStackNumber", 0);
        // The list was just created empty, so this append leaves exactly the three missions of the
        // saved set.
        this.AddCurrentMissionList();
    }
	
    /// <summary>
    /// Returns the live list itself, not a copy, so callers see its contents replaced whenever a
    /// set is completed.
    /// </summary>
    public List<Missions> GetCurrentMissionList()
    {
        return this.currentMissionList;
    }
	
    /// <summary>
    /// Appends the three missions of the current set without clearing first: for
    /// currentMissionStackNumber 2 the loop takes i = 6, 7 and 8. Every caller must start from an
    /// empty list, or the list grows past three and index 0 still points at the old set.
    /// </summary>
    public void AddCurrentMissionList()
    {
        for (int i = 3 * this.currentMissionStackNumber; i < 3 * (this.currentMissionStackNumber + 1); i++)
        {
            this.currentMissionList.Add(this.mission[i]);
        }
    }
	
    /// <summary>
    /// Debug aid that writes each current mission's list index and description to the Unity
    /// console.
    /// </summary>
    public void DisplayCurrentMissionList()
    {
        for (int i = 0; i < this.currentMissionList.Count; i++)
        {
            UnityEngine.Debug.Log("Mission -" + i + " = " + this.currentMissionList[i].m_description);
        }
    }
	
    /// <summary>
    /// Returns nothing. When all three current missions are completed it moves to the next set, and
    /// otherwise it leaves state untouched. Each mission setter calls it right after marking its
    /// mission.
    /// </summary>
    public void isCurrentMissionStackDone()
    {
        // Only indices 0 to 2 are checked, so the list must hold at least three entries or the
        // indexer throws. Any flag value other than 0 counts as completed.
        for (int i = 0; i < 3; i++)
        {
            if (this.currentMissionList[i].isMissionCompleted == 0)
            {
                return;
            }
        }
        // Nulling the slots touches only the list; the Missions objects remain in mission with
        // their completed flags still set.
        for (int j = 0; j < this.currentMissionList.Count; j++)
        {
            this.currentMissionList[j] = null;
        }
        this.currentMissionList.Clear();
        // The increment is saved at once, so the unlock survives a restart. The final set stays
        // current once it is done.
        this.currentMissionStackNumber = Math.Min(this.currentMissionStackNumber + 1, this.mission.Length / 3 - 1);
        PlayerPrefs.SetInt("MissionStackNumber", this.currentMissionStackNumber);
        // Refills the now empty list. On the final set it reloads the same three objects, whose
        // flags are still nonzero, so the set counts as done again on the next setter call.
        this.AddCurrentMissionList();
    }
    /// <summary>
    /// Acts only when a current mission is named Play5Games; otherwise nothing is marked and val is
    /// not saved. Completion does not depend on val: any call while the mission is current marks
    /// it, even with 0, so deciding that the goal is met is left to the caller.
    /// </summary>
    public void SetPlay5Games(int val)
    {
        for (int i = 0; i < this.currentMissionList.Count; i++)
        {
            if ("Play5Games".Equals(this.currentMissionList[i].m_missionName))
            {
                this.currentMissionList[i].isMissionCompleted = 1;
                // The key is the same literal as the mission name and as the key in GetPlay5Games;
                // renaming one of the three breaks the link.
                PlayerPrefs.SetInt("Play5Games", val);
                // Runs after the flag is set so this mission counts toward the check.
                this.isCurrentMissionStackDone();
            }
        }
    }
    /// <summary>
    /// Returns the value last saved by SetPlay5Games, or 0 if none was saved. It reads PlayerPrefs
    /// directly, so the result does not depend on which set is current.
    /// </summary>
    public int GetPlay5Games()
    {
        return PlayerPrefs.GetInt("Play5Games", 0);
    }
    /// <summary>
    /// Same flow as SetPlay5Games, for the mission named Collect50coins.
    /// </summary>
    public void SetCollect50coins(int val)
    {
        for (int i = 0; i < this.currentMissionList.Count; i++)
        {
            if ("Collect50coins".Equals(this.currentMissionList[i].m_missionName))
            {
                this.currentMissionList[i].isMissionCompleted = 1;
                this.mission[i].isMissionCompleted = 1;
                PlayerPrefs.SetInt("Collect50coins", val);
                this.isCurrentMissionStackDone();
            }
        }
    }
    /// <summary>
    /// Returns 0 both when nothing was saved and when 0 was saved, so the two cases cannot be told
    /// apart here.
    /// </summary>
    public int GetCollect50coins()
    {
        return PlayerPrefs.GetInt("Collect50coins", 0);
    }
    /// <summary>
    /// The loop does not stop at the first match, so if two current entries share this name, both
    /// are marked and val is saved twice.
    /// </summary>
    public void Set3rightTurns(int val)
    {
        for (int i = 0; i < this.currentMissionList.Count; i++)
        {
            if ("3rightTurns".Equals(this.currentMissionList[i].m_missionName))
            {
                this.currentMissionList[i].isMissionCompleted = 1;
                PlayerPrefs.SetInt("3rightTurns", val);
                this.isCurrentMissionStackDone();
            }
        }
    }
    public int Get3rightTurns()
    {
        return PlayerPrefs.GetInt("3rightTurns", 0);
    }
    /// <summary>
    /// While Takedown1Car is not in the current set the call has no effect, so values passed before
    /// its set comes up are not stored.
    /// </summary>
    public void SetTakedown1Car(int val)
    {
        for (int i = 0; i < this.currentMissionList.Count; i++)
        {
            if ("Takedown1Car".Equals(this.currentMissionList[i].m_missionName))
            {
                this.currentMissionList[i].isMissionCompleted = 1;
                PlayerPrefs.SetInt("Takedown1Car", val);
                this.isCurrentMissionStackDone();
            }
        }
    }
    /// <summary>
    /// Progress values in PlayerPrefs survive a restart, but this class does not save the completed
    /// flags it sets on the Missions objects.
    /// </summary>
    public int GetTakedown1Car()
    {
        return PlayerPrefs.GetInt("Takedown1Car", 0);
    }
    /// <summary>
    /// Bump10cars and Bump8Cars use separate names and keys, so reporting one never marks or stores
    /// the other.
    /// </summary>
    public void SetBump10cars(int val)
    {
        for (int i = 0; i < this.currentMissionList.Count; i++)
        {
            if ("Bump10cars".Equals(this.currentMissionList[i].m_missionName))
            {
                this.currentMissionList[i].isMissionCompleted = 1;
                PlayerPrefs.SetInt("Bump10cars", val);
                this.isCurrentMissionStackDone();
            }
        }
    }
    public int GetBump10cars()
    {
        return PlayerPrefs.GetInt("Bump10cars", 0);
    }
    /// <summary>
    /// 2powerups, Pickup5powerups and Collect5powerUps are separate missions with separate keys,
    /// and the match is exact and case-sensitive.
    /// </summary>
    public void Set2powerups(int val)
    {
        for (int i = 0; i < this.currentMissionList.Count; i++)
        {
            if ("2powerups".Equals(this.currentMissionList[i].m_missionName))
            {
                this.currentMissionList[i].isMissionCompleted = 1;
                PlayerPrefs.SetInt("2powerups", val);
                this.isCurrentMissionStackDone();
            }
        }
    }
    public int Get2powerups()
    {
        return PlayerPrefs.GetInt("2powerups", 0);
    }
    /// <summary>
    /// Break10barricades is matched exactly, so it is separate from Break20barricades and
    /// Break100obstacles.
    /// </summary>
    public void SetBreak10barricades(int val)
    {
        for (int i = 0; i < this.currentMissionList.Count; i++)
        {
            if ("Break10barricades".Equals(this.currentMissionList[i].m_missionName))
            {
                this.currentMissionList[i].isMissionCompleted = 1;
                PlayerPrefs.SetInt("Break10barricades", val);
                this.isCurrentMissionStackDone();
            }
        }
    }
    public int GetBreak10barricades()
    {
        return PlayerPrefs.GetInt("Break10barricades", 0);
    }
    /// <summary>
    /// Separate from Collect50coins: each name has its own list entry and its own PlayerPrefs key.
    /// </summary>
    public void Set50coinsInAgame(int val)
    {
        for (int i = 0; i < this.currentMissionList.Count; i++)
        {
            if ("50coinsInAgame".Equals(this.currentMissionList[i].m_missionName))
            {
                this.currentMissionList[i].isMissionCompleted = 1;
                PlayerPrefs.SetInt("50coinsInAgame", val);
                this.isCurrentMissionStackDone();
            }
        }
    }
    public int Get50coinsInAgame()
    {
        return PlayerPrefs.GetInt("50coinsInAgame", 0);
    }
    /// <summary>
    /// Takedown1Car, Takedown10cars, Takedown20cars and Takedown30cars are four distinct missions,
    /// and each is marked only by its own setter.
    /// </summary>
    public void SetTakedown10cars(int val)
    {
        for (int i = 0; i < this.currentMissionList.Count; i++)
        {
            if ("Takedown10cars".Equals(this.currentMissionList[i].m_missionName))
            {
                this.currentMissionList[i].isMissionCompleted = 1;
                PlayerPrefs.SetInt("Takedown10cars", val);
                this.isCurrentMissionStackDone();
            }
        }
    }
    public int GetTakedown10cars()
    {
        return PlayerPrefs.GetInt("Takedown10cars", 0);
    }
    public void SetTake15leftTurns(int val)
    {
        for (int i = 0; i < this.currentMissionList.Count; i++)
        {
            if ("Take15leftTurns".Equals(this.currentMissionList[i].m_missionName))
            {
                this.currentMissionList[i].isMissionCompleted = 1;
                PlayerPrefs.SetInt("Take15leftTurns", val);
                this.isCurrentMissionStackDone();
            }
        }
    }
    public int GetTake15leftTurns()
    {
        return PlayerPrefs.GetInt("Take15leftTurns", 0);
    }
    /// <summary>
    /// From this setter on, the value is saved before the flag is set. The order does not change
    /// the outcome, since both happen before isCurrentMissionStackDone runs.
    /// </summary>
    public void SetBreak20barricades(int val)
    {
        for (int i = 0; i < this.currentMissionList.Count; i++)
        {
            if ("Break20barricades".Equals(this.currentMissionList[i].m_missionName))
            {
                PlayerPrefs.SetInt("Break20barricades", val);
                this.currentMissionList[i].isMissionCompleted = 1;
                this.isCurrentMissionStackDone();
            }
        }
    }
    public int GetBreak20barricades()
    {
        return PlayerPrefs.GetInt("Break20barricades", 0);
    }
    public void SetRunover2spike(int val)
    {
        for (int i = 0; i < this.currentMissionList.Count; i++)
        {
            if ("Runover2spike".Equals(this.currentMissionList[i].m_missionName))
            {
                PlayerPrefs.SetInt("Runover2spike", val);
                this.currentMissionList[i].isMissionCompleted = 1;
                this.isCurrentMissionStackDone();
            }
        }
    }
    public int GetRunover2spike()
    {
        return PlayerPrefs.GetInt("Runover2spike", 0);
    }
    /// <summary>
    /// Rush25 and Rush10Times are distinct names and keys.
    /// </summary>
    public void SetRush25(int val)
    {
        for (int i = 0; i < this.currentMissionList.Count; i++)
        {
            if ("Rush25".Equals(this.currentMissionList[i].m_missionName))
            {
                PlayerPrefs.SetInt("Rush25", val);
                this.currentMissionList[i].isMissionCompleted = 1;
                this.isCurrentMissionStackDone();
            }
        }
    }
    public int GetRush25()
    {
        return PlayerPrefs.GetInt("Rush25", 0);
    }
    public void SetRam50boxes(int val)
    {
        for (int i = 0; i < this.currentMissionList.Count; i++)
        {
            if ("Ram50boxes".Equals(this.currentMissionList[i].m_missionName))
            {
                PlayerPrefs.SetInt("Ram50boxes", val);
                this.currentMissionList[i].isMissionCompleted = 1;
                this.isCurrentMissionStackDone();
            }
        }
    }
    public int GetRam50boxes()
    {
        return PlayerPrefs.GetInt("Ram50boxes", 0);
    }
    public void SetTakedown30cars(int val)
    {
        for (int i = 0; i < this.currentMissionList.Count; i++)
        {
            if ("Takedown30cars".Equals(this.currentMissionList[i].m_missionName))
            {
                PlayerPrefs.SetInt("Takedown30cars", val);
                this.currentMissionList[i].isMissionCompleted = 1;
                this.isCurrentMissionStackDone();
            }
        }
    }
    public int GetTakedown30cars()
    {
        return PlayerPrefs.GetInt("Takedown30cars", 0);
    }
    public void SetPickup5powerups(int val)
    {
        for (int i = 0; i < this.currentMissionList.Count; i++)
        {
            if ("Pickup5powerups".Equals(this.currentMissionList[i].m_missionName))
            {
                PlayerPrefs.SetInt("Pickup5powerups", val);
                this.currentMissionList[i].isMissionCompleted = 1;
                this.isCurrentMissionStackDone();
            }
        }
    }
    public int GetPickup5powerups()
    {
        return PlayerPrefs.GetInt("Pickup5powerups", 0);
    }
    /// <summary>
    /// Stores only the value handed in; this class keeps no coin total of its own.
    /// </summary>
    public void SetSpend1000coins(int val)
    {
        for (int i = 0; i < this.currentMissionList.Count; i++)
        {
            if ("Spend1000coins".Equals(this.currentMissionList[i].m_missionName))
            {
                PlayerPrefs.SetInt("Spend1000coins", val);
                this.currentMissionList[i].isMissionCompleted = 1;
                this.isCurrentMissionStackDone();
            }
        }
    }
    public int GetSpend1000coins()
    {
        return PlayerPrefs.GetInt("Spend1000coins", 0);
    }
    public void Set10spikestrips(int val)
    {
        for (int i = 0; i < this.currentMissionList.Count; i++)
        {
            if ("10spikestrips".Equals(this.currentMissionList[i].m_missionName))
            {
                PlayerPrefs.SetInt("10spikestrips", val);
                this.currentMissionList[i].isMissionCompleted = 1;
                this.isCurrentMissionStackDone();
            }
        }
    }
    public int Get10spikestrips()
    {
        return PlayerPrefs.GetInt("10spikestrips", 0);
    }
    public void SetEscapeSniper5times(int val)
    {
        for (int i = 0; i < this.currentMissionList.Count; i++)
        {
            if ("EscapeSniper5times".Equals(this.currentMissionList[i].m_missionName))
            {
                PlayerPrefs.SetInt("EscapeSniper5times", val);
                this.currentMissionList[i].isMissionCompleted = 1;
                this.isCurrentMissionStackDone();
            }
        }
    }
    public int GetEscapeSniper5times()
    {
        return PlayerPrefs.GetInt("EscapeSniper5times", 0);
    }
    /// <summary>
    /// PlayerPrefs.SetInt stores an int, so any distance passed as val must already be a whole
    /// number.
    /// </summary>
    public void SetTravel1000MilesWOPowerup(int val)
    {
        for (int i = 0; i < this.currentMissionList.Count; i++)
        {
            if ("Travel1000MilesWOPowerup".Equals(this.currentMissionList[i].m_missionName))
            {
                PlayerPrefs.SetInt("Travel1000MilesWOPowerup", val);
                this.currentMissionList[i].isMissionCompleted = 1;
                this.isCurrentMissionStackDone();
            }
        }
    }
    public int GetTravel1000MilesWOPowerup()
    {
        return PlayerPrefs.GetInt("Travel1000MilesWOPowerup", 0);
    }
    public void SetHitByAggressiveCar2(int val)
    {
        for (int i = 0; i < this.currentMissionList.Count; i++)
        {
            if ("HitByAggressiveCar2".Equals(this.currentMissionList[i].m_missionName))
            {
                PlayerPrefs.SetInt("HitByAggressiveCar2", val);
                this.currentMissionList[i].isMissionCompleted = 1;
                this.isCurrentMissionStackDone();
            }
        }
    }
    public int GetHitByAggressiveCar2()
    {
        return PlayerPrefs.GetInt("HitByAggressiveCar2", 0);
    }
    public void SetBump8Cars(int val)
    {
        for (int i = 0; i < this.currentMissionList.Count; i++)
        {
            if ("Bump8Cars".Equals(this.currentMissionList[i].m_missionName))
            {
                PlayerPrefs.SetInt("Bump8Cars", val);
                this.currentMissionList[i].isMissionCompleted = 1;
                this.isCurrentMissionStackDone();
            }
        }
    }
    public int GetBump8Cars()
    {
        return PlayerPrefs.GetInt("Bump8Cars", 0);
    }
    public void SetCollect5powerUps(int val)
    {
        for (int i = 0; i < this.currentMissionList.Count; i++)
        {
            if ("Collect5powerUps".Equals(this.currentMissionList[i].m_missionName))
            {
                PlayerPrefs.SetInt("Collect5powerUps", val);
                this.currentMissionList[i].isMissionCompleted = 1;
                this.isCurrentMissionStackDone();
            }
        }
    }
    public int GetCollect5powerUps()
    {
        return PlayerPrefs.GetInt("Collect5powerUps", 0);
    }
    /// <summary>
    /// EscapeSniper5times and EvadeSniper3times are distinct missions with distinct keys.
    /// </summary>
    public void SetEvadeSniper3times(int val)
    {
        for (int i = 0; i < this.currentMissionList.Count; i++)
        {
            if ("EvadeSniper3times".Equals(this.currentMissionList[i].m_missionName))
            {
                PlayerPrefs.SetInt("EvadeSniper3times", val);
                this.currentMissionList[i].isMissionCompleted = 1;
                this.isCurrentMissionStackDone();
            }
        }
    }
    public int GetEvadeSniper3times()
    {
        return PlayerPrefs.GetInt("EvadeSniper3times", 0);
    }
    public void SetRush10Times(int val)
    {
        for (int i = 0; i < this.currentMissionList.Count; i++)
        {
            if ("Rush10Times".Equals(this.currentMissionList[i].m_missionName))
            {
                PlayerPrefs.SetInt("Rush10Times", val);
                this.currentMissionList[i].isMissionCompleted = 1;
                this.isCurrentMissionStackDone();
            }
        }
    }
    public int GetRush10Times()
    {
        return PlayerPrefs.GetInt("Rush10Times", 0);
    }
    public void SetBreak100obstacles(int val)
    {
        for (int i = 0; i < this.currentMissionList.Count; i++)
        {
            if ("Break100obstacles".Equals(this.currentMissionList[i].m_missionName))
            {
                PlayerPrefs.SetInt("Break100obstacles", val);
                this.currentMissionList[i].isMissionCompleted = 1;
                this.isCurrentMissionStackDone();
            }
        }
    }
    public int GetBreak100obstacles()
    {
        return PlayerPrefs.GetInt("Break100obstacles", 0);
    }
    public void SetTravel10000MilesOverall(int val)
    {
        for (int i = 0; i < this.currentMissionList.Count; i++)
        {
            if ("Travel10000MilesOverall".Equals(this.currentMissionList[i].m_missionName))
            {
                PlayerPrefs.SetInt("Travel10000MilesOverall", val);
                this.currentMissionList[i].isMissionCompleted = 1;
                this.isCurrentMissionStackDone();
            }
        }
    }
    public int GetTravel10000MilesOverall()
    {
        return PlayerPrefs.GetInt("Travel10000MilesOverall", 0);
    }
    public void SetCollect1000CoinsOverall(int val)
    {
        for (int i = 0; i < this.currentMissionList.Count; i++)
        {
            if ("Collect1000CoinsOverall".Equals(this.currentMissionList[i].m_missionName))
            {
                PlayerPrefs.SetInt("Collect1000CoinsOverall", val);
                this.currentMissionList[i].isMissionCompleted = 1;
                this.isCurrentMissionStackDone();
            }
        }
    }
    public int GetCollect1000CoinsOverall()
    {
        return PlayerPrefs.GetInt("Collect1000CoinsOverall", 0);
    }
    /// <summary>
    /// The time value is saved exactly as passed; this class applies no unit or limit to it.
    /// </summary>
    public void SetSurviveFor6Minutes(int val)
    {
        for (int i = 0; i < this.currentMissionList.Count; i++)
        {
            if ("SurviveFor6Minutes".Equals(this.currentMissionList[i].m_missionName))
            {
                PlayerPrefs.SetInt("SurviveFor6Minutes", val);
                this.currentMissionList[i].isMissionCompleted = 1;
                this.isCurrentMissionStackDone();
            }
        }
    }
    public int GetSurviveFor6Minutes()
    {
        return PlayerPrefs.GetInt("SurviveFor6Minutes", 0);
    }
    /// <summary>
    /// Like the other setters it returns nothing, so a caller cannot tell from the call whether the
    /// mission was current.
    /// </summary>
    public void SetTakedown20cars(int val)
    {
        for (int i = 0; i < this.currentMissionList.Count; i++)
        {
            if ("Takedown20cars".Equals(this.currentMissionList[i].m_missionName))
            {
                PlayerPrefs.SetInt("Takedown20cars", val);
                this.currentMissionList[i].isMissionCompleted = 1;
                this.isCurrentMissionStackDone();
            }
        }
    }
    /// <summary>
    /// Returns the saved value for Takedown20cars, or 0 if none was saved.
    /// </summary>
    public int GetTakedown20cars()
    {
        return PlayerPrefs.GetInt("Takedown20cars", 0);
    }
}
