/*
 * Keeps two active missions, each an index into six mission kinds whose targets grow each time one
 * is completed. Start loads or seeds every target and both slot assignments from PlayerPrefs, and
 * it builds the display names. During play, callers reset counters with StartGame, feed running
 * totals through the setters, and call CheckMissions, which marks and persists any slot whose
 * target is met. A passed slot pays out once through SetMission_X_GetCoins, and ChooseNewMission
 * raises that kind's stored target and draws a different kind for the slot.
 */
using UnityEngine;

public class Missions_CS : MonoBehaviour {


	private int mission=0;

	/// <summary>
	/// Number of mission kinds; it sizes every array and bounds the random draws, and CheckMission
	/// handles kinds 0 to 5.
	/// </summary>
	int missionsTot = 6;
	/// <summary>
	/// Public, but Start replaces all five arrays, so values set in the Inspector are discarded.
	/// </summary>
	public string[] missionsNames;
	public string[] missionsSaveNames;
	public int[] missionsValues;
	public int[] missionsIncreaseValues;
	public int[] missionsLevels;

	/// <summary>
	/// Stats for the current run, zeroed by StartGame and overwritten by the setters at the bottom.
	/// </summary>
	int distance;
	int time;
	int enemiesKilled;
	int buildingsDestroyed;

	/// <summary>
	/// Kind index held by each slot, persisted under the keys mission_1 and mission_2.
	/// </summary>
	int mission_1;
	int mission_2;
	bool mission_1_passed;
	bool mission_2_passed;

	/// <summary>
	/// Claim latches for the coin reward, kept only in memory, unlike the passed flags.
	/// </summary>
	bool mission_1_saved;
	bool mission_2_saved;

	bool missions_setted = false;

	void Start () {

		missionsNames = new string[missionsTot];
		missionsSaveNames = new string[missionsTot];
		missionsValues = new int[missionsTot];
		missionsIncreaseValues = new int[missionsTot];
		missionsLevels = new int[missionsTot];

		int recValue = 0;

		// GetInt returns 0 for a missing key, so 0 means no target is stored yet and the default
		// is written back. Example: the first launch stores 100 meters.
		recValue = PlayerPrefs.GetInt ("Mission_RunForMeters");
		if (recValue == 0) {
			recValue = 100;
			PlayerPrefs.SetInt ("Mission_RunForMeters", recValue);
		}
		missionsSaveNames [0] = "Mission_RunForMeters";
		missionsValues[0] = recValue;
		missionsNames[0] = "RUN FOR\n" +recValue + " METERS";
		// Step that ChooseNewMission adds to the stored target, so the meters goal after 100 is
		// 200.
		missionsIncreaseValues[0] = 100;

		recValue = PlayerPrefs.GetInt ("Mission_RunForSeconds");
		if (recValue == 0) {
			recValue = 30;
			PlayerPrefs.SetInt ("Mission_RunForSeconds", recValue);
		}
		missionsSaveNames [1] = "Mission_RunForSeconds";
		missionsValues[1] = recValue;
		missionsNames[1] = "RUN FOR\n" +recValue + " SECONDS";
		missionsIncreaseValues[1] = 30;

		recValue = PlayerPrefs.GetInt ("Mission_RunForMetersNoKill");
		if (recValue == 0) {
			recValue = 100;
			PlayerPrefs.SetInt ("Mission_RunForMetersNoKill", recValue);
		}
		missionsSaveNames [2] = "Mission_RunForMetersNoKill";
		missionsValues[2] = recValue;
		missionsNames[2] = ""+recValue + " METERS\nWITH NO KILL";
		missionsIncreaseValues[2] = 100;

		recValue = PlayerPrefs.GetInt ("Mission_RunForSecondsNoKill");
		if (recValue == 0) {
			recValue = 30;
			PlayerPrefs.SetInt ("Mission_RunForSecondsNoKill", recValue);
		}
		missionsSaveNames [3] = "Mission_RunForSecondsNoKill";
		missionsValues[3] = recValue;
		missionsNames[3] = ""+recValue + " SECONDS\nWITH NO KILL";
		missionsIncreaseValues[3] = 30;

		recValue = PlayerPrefs.GetInt ("Mission_KillEnemies");
		if (recValue == 0) {
			recValue = 10;
			PlayerPrefs.SetInt ("Mission_KillEnemies", recValue);
		}
		missionsSaveNames [4] = "Mission_KillEnemies";
		missionsValues[4] = recValue;
		missionsNames[4] = "KILL\n" +recValue + " ENEMIES";
		missionsIncreaseValues[4] = 10;

		recValue = PlayerPrefs.GetInt ("Mission_DestroyBuildings");
		if (recValue == 0) {
			recValue = 10;
			PlayerPrefs.SetInt ("Mission_DestroyBuildings", recValue);
		}
		missionsSaveNames [5] = "Mission_DestroyBuildings";
		missionsValues[5] = recValue;
		missionsNames[5] = "DESTROY\n" +recValue + " BUILDINGS";
		missionsIncreaseValues[5] = 10;

		PlayerPrefs.Save ();

		mission_1 = PlayerPrefs.GetInt ("mission_1");
		mission_2 = PlayerPrefs.GetInt ("mission_2");
		// Both slots at 0 means no assignment was stored. The default pair is kinds 0 and 1, and
		// only slot 2 needs writing, because 0 is what a missing key reads as.
		if (mission_1 == 0 && mission_2 == 0) {
			//if missions not setted
			mission_2 = 1;
			PlayerPrefs.SetInt ("mission_2", mission_2);
			PlayerPrefs.Save ();
		}
		else
		{
			//get mission 1
			recValue = PlayerPrefs.GetInt("mission_1_passed");
			if (recValue > 0)
			{
				mission_1_passed = true;
			}
			//get mission 2
			recValue = PlayerPrefs.GetInt("mission_2_passed");
			if (recValue > 0)
			{
				mission_2_passed = true;
			}
		}

		missions_setted = true;

	}

	void Update () {
	
	}

	public void SkipMission(int missionToSkip)
	{//missionToSkip 1 or 2
		int missionRec = 0;
		bool checkFlag = true;
		// Redraws until the kind differs from both slots; with six kinds and two taken, four
		// remain, so the loop ends quickly.
		while (checkFlag) {
			int randomVal = UnityEngine.Random.Range (0, missionsTot);
			if (randomVal == mission_1 || randomVal == mission_2) {
				checkFlag = true;
			} else {
				checkFlag = false;
				missionRec = randomVal;
			}
		}
		// Any value other than 1 replaces slot 2. Unlike ChooseNewMission, skipping keeps the
		// target and leaves the slot's passed and saved flags as they were.
		if (missionToSkip == 1) {
			mission_1 = missionRec;
			PlayerPrefs.SetInt ("mission_1", mission_1);
		} else {
			mission_2 = missionRec;
			PlayerPrefs.SetInt ("mission_2", mission_2);
		}
		PlayerPrefs.Save ();
	}

	public void ChooseNewMission(int missionToRemove)
	{//missionToRemove 1 or 2
		int missionRec = 0;
		bool checkFlag = true;
		while (checkFlag) {
			int randomVal = UnityEngine.Random.Range (0, missionsTot);
			if (randomVal == mission_1 || randomVal == mission_2) {
				checkFlag = true;
			} else {
				checkFlag = false;
				missionRec = randomVal;
			}
		}

		if (missionToRemove == 1) {
			//increase mission value for next levels
			int recVal = missionsValues [mission_1] + missionsIncreaseValues [mission_1];
			// Only PlayerPrefs gets the raised target; missionsValues and missionsNames keep the
			// old one until the next Start reads it back. Example: meters 100 + 100 stores 200.
			PlayerPrefs.SetInt (missionsSaveNames [mission_1], recVal);

			mission_1 = missionRec;
			// The new kind starts unpassed and unclaimed, both in memory and in storage.
			mission_1_passed = false;
			mission_1_saved = false;
			PlayerPrefs.SetInt ("mission_1", mission_1);
			PlayerPrefs.SetInt ("mission_1_passed", 0);
		} else {
			//increase mission value for next levels
			int recVal = missionsValues [mission_2] + missionsIncreaseValues [mission_2];
			PlayerPrefs.SetInt (missionsSaveNames [mission_2], recVal);

			mission_2 = missionRec;
			mission_2_passed = false;
			mission_2_saved = false;
			PlayerPrefs.SetInt ("mission_2", mission_2);
			PlayerPrefs.SetInt ("mission_2_passed", 0);
		}
		PlayerPrefs.Save ();
	}

	public bool IsMissionsSetted()
	{
		return missions_setted;
	}

	public bool IsMission_1_Passed()
	{
		return mission_1_passed;
	}

	public bool IsMission_2_Passed()
	{
		return mission_2_passed;
	}

	public bool SetMission_1_GetCoins()
	{
		// Returns true only on the first call after a pass, so the reward is granted once per
		// completion while this component lives.
		if (mission_1_passed && !mission_1_saved) {
			mission_1_saved = true;
			return true;
		}
		return false;
	}

	public bool SetMission_2_GetCoins()
	{
		if (mission_2_passed && !mission_2_saved) {
			mission_2_saved = true;
			return true;
		}
		return false;
	}

	public string GetMission_1_Name()
	{
		string nameRec = string.Empty;
		if (missionsNames != null) {
			nameRec = missionsNames [mission_1];
		}
		return nameRec;
	}

	public string GetMission_2_Name()
	{
		string nameRec = string.Empty;
		if (missionsNames != null) {
			nameRec = missionsNames [mission_2];
		}
		return nameRec;
	}

	/// <summary>
	/// Does not clear the passed flags, so a slot passed in an earlier run stays passed until
	/// ChooseNewMission replaces it.
	/// </summary>
	public void StartGame()
	{
		distance = 0;
		time = 0;
		enemiesKilled = 0;
		buildingsDestroyed = 0;
	}

	public void SaveMission(int missionToSave)
	{
		// missionToSave is a kind index from 0 to 5, not a slot; the method writes the in-memory
		// target back under that kind's key.
		PlayerPrefs.SetInt (missionsSaveNames[missionToSave],missionsValues[missionToSave]);
	}

	public void CheckMissions()
	{
		//MISSION 1
		if (!mission_1_passed) {
			// Slots that have already passed are skipped, so a later, weaker run never undoes a
			// pass; a new pass is saved at once.
			mission_1_passed = CheckMission (mission_1);
			if (mission_1_passed) {
				PlayerPrefs.SetInt ("mission_1_passed", 1);
				PlayerPrefs.Save ();
			} else {
			}
		}

		// MISSION 2
		if (!mission_2_passed) {
			mission_2_passed = CheckMission (mission_2);
			if (mission_2_passed) {
				PlayerPrefs.SetInt ("mission_2_passed", 1);
				PlayerPrefs.Save ();
			} else {
			}
		}
	}

	bool CheckMission(int missionToCheck)
	{
		bool missionPassed = false;
		// Example: a distance of 120 against a target of 100 passes kind 0, but kind 2 also needs
		// enemiesKilled to be 0. Unknown kinds fall to default and fail.
		switch (missionToCheck) {
		case 0:
			//RUN FOR # METERS
			if (distance >= missionsValues[0])
			{
				missionPassed = true;
			}
			break;
		case 1:
			//RUN FOR # SECONDS
			if (time >= missionsValues[1])
			{
				missionPassed = true;
			}
			break;
		case 2:
			//RUN FOR # METERS WITHOUT KILLING ANYONE
			if (distance >= missionsValues[2] && enemiesKilled==0)
			{
				missionPassed = true;
			}
			break;
		case 3:
			//RUN FOR # SECONDS WITHOUT KILLING ANYONE
			if (time >= missionsValues[3] && enemiesKilled==0)
			{
				missionPassed = true;
			}
			break;
		case 4:
			//KILL # ENEMIES
			if (enemiesKilled >= missionsValues[4])
			{
				missionPassed = true;
			}
			break;
		case 5:
			//DESTROY  # BUILDINGS
			if (buildingsDestroyed >= missionsValues[5])
			{
				missionPassed = true;
			}
			break;
		default:
			break;
		}
		return missionPassed;
	}

	public void SetDistance(int val)
	{
		// The setters replace rather than add, so callers pass running totals for the run.
		distance = val;
	}

	public void SetTime(int val)
	{
		time = val;
	}

	public void SetEnemiesKilled(int val)
	{
		enemiesKilled = val;
	}

	public void SetBuildingsDestroyed(int val)
	{
		buildingsDestroyed = val;
	}

}
