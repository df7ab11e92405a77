/*
 * Runs a round once a character is chosen. SetCharacter shows only that character, leaves home
 * view, starts missions, the player and enemy spawning, and zeroes the counters. Each frame while
 * playing, it adds elapsed seconds and the horizontal distance moved (x and z only), raises
 * difficulty by one per full minute, and passes whole metres and seconds to the HUD and missions.
 * Coins live in PlayerPrefs: a finished video adds 50 and saves.
 */
using UnityEngine;

public class GameController_CS : MonoBehaviour {

	public Transform player;
	public GameObject[] characters;
	public BlocksController_CS blocksController;
	public EnemiesController_CS enemiesController;
	public Missions_CS missions;
	public InGameUiContoller_CS inGameUi;

	private bool playing = false;
	private Vector3 lastPosition;
	private float seconds = 0f;
	private float metres = 0f;
	private int coins = 0;
	private int videoReward = 50;

	void Start () {
		WwiseController_CS.Instance.SetInitialized ();
		coins = PlayerPrefs.GetInt ("coins");
	}

	void Update () {
		blocksController.SetPlayerTransform (player);

		if (playing) {
			seconds += Time.deltaTime;
			Vector3 step = player.position - lastPosition;
			metres += new Vector2 (step.x, step.z).magnitude;
			lastPosition = player.position;

			// 1 at the start, 1 more each minute
			int difficult = 1 + (int)(seconds / 60f);
			blocksController.SetDifficult (difficult);
			enemiesController.SetDifficult (difficult);

			inGameUi.SetMetersInGameText ((int)metres);
			missions.SetDistance ((int)metres);
			missions.SetTime ((int)seconds);
			missions.CheckMissions ();
		}
	}

	public bool IsPlaying () {
		return playing;
	}

	public void SetCharacter (int indexRec) {
		for (int i = 0; i < characters.Length; i++) {
			characters [i].SetActive (i == indexRec);
		}
		blocksController.SetHomeView (false);
		missions.StartGame ();
		player.GetComponent <PlayerController_CS> ().StartGame ();
		enemiesController.StartSpawning ();

		seconds = 0f;
		metres = 0f;
		// Resetting lastPosition here keeps the first frame's step from measuring from wherever
		// the last position was left.
		lastPosition = player.position;
		playing = true;
	}

	public void VideoEndTrue () {
		coins = PlayerPrefs.GetInt ("coins") + videoReward;
		PlayerPrefs.SetInt ("coins", coins);
		PlayerPrefs.Save ();
		inGameUi.SetCoinsInGameTextWithAnimation (coins);
	}

	public void VideoEndFalse () {
		coins = PlayerPrefs.GetInt ("coins");
		inGameUi.SetCoinsInGameText (coins);
	}
}
