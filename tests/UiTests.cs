using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class UiTests {
	[Fact]
	public void CameraFollowsZoomsOutWithSpeedAndBlursInTurbo () {
		GameScene s = TestScene.Build ();
		Camera cam = s.cameraManager.gameCamera;
		float start = cam.orthographicSize;
		// Moving at 3 units per second, the camera is at (0, 10, -8.5) after 0.5 s and has zoomed
		// out without motion blur. After 3 more seconds its size is exactly 2.
		s.playerBody.velocity = new Vector3 (0f, 0f, 3f);
		Host.Run (0.5f);
		Assert.Equal (new Vector3 (0f, 10f, -8.5f), cam.transform.position);
		Assert.True (cam.orthographicSize > start);
		Assert.False (s.cameraManager.effectMotionBlur.enabled);
		Host.Run (3f);
		Assert.Equal (2f, cam.orthographicSize);
		// Turbo with the player at rest takes the size back to its starting value and turns the
		// blur on.
		s.playerController.turbo = true;
		s.playerBody.velocity = Vector3.zero;
		Host.Run (3f);
		Assert.Equal (start, cam.orthographicSize);
		Assert.True (s.cameraManager.effectMotionBlur.enabled);
	}

	[Fact]
	public void HudShowsHeadsFrom0To6AndBack () {
		InGameUiContoller_CS hud = TestScene.Build ().hud;
		for (int n = 0; n <= 6; n++) {
			hud.SetHeads (n);
			Host.Run (0.2f);
			// With n heads, n + 1 icons are active, spaced 45 apart and centred on zero at x = 45i
			// - 22.5n. For example, n = 2 gives -45, 0 and 45.
			Assert.Equal (n + 1, hud.heads.Count (h => h.gameObject.activeSelf));
			for (int i = 0; i <= n; i++)
				Assert.Equal (45f * i - 22.5f * n, hud.heads [i].transform.localPosition.x, 3);
			// After 0.2 s the newest head has scale 1, except the seventh (index 6), whose scale
			// is above 1.1 after another 0.1 s.
			if (n < 6)
				Assert.Equal (Vector3.one, hud.heads [n].transform.localScale);
		}
		Host.Run (0.1f);
		Assert.True (hud.heads [6].transform.localScale.x > 1.1f);
		// Going back to 1 leaves two icons, at -22.5 and 22.5, and freezes the scale of the
		// seventh icon.
		hud.SetHeads (1);
		Assert.Equal (2, hud.heads.Count (h => h.gameObject.activeSelf));
		Assert.Equal (22.5f, hud.heads [1].transform.localPosition.x, 3);
		Vector3 scale = hud.heads [6].transform.localScale;
		Host.Run (0.1f);
		Assert.Equal (scale, hud.heads [6].transform.localScale);
	}

	[Fact]
	public void HudCoinsMetresBloodAndDeath () {
		GameScene s = TestScene.Build ();
		InGameUiContoller_CS hud = s.hud;
		// The animated coin update posts coin_add on the Canvas and shows the number given.
		Assert.Contains ("Wwise PostEvent coin_add on Canvas", TestScene.Log (() => hud.SetCoinsInGameTextWithAnimation (7)));
		Assert.Equal ("7", hud.coinsInGameText.text);
		s.shop.OnClick (0);
		s.playerBody.velocity = new Vector3 (0f, 0f, 5f);
		Host.Run (1.1f);
		// At 5 units per second for 1.1 s, the metres read "5 M".
		Assert.Equal ("5 M", hud.metersInGameText.text);
		Image blood = hud.bloodImg;
		Assert.False (blood.gameObject.activeSelf);
		// Blood at 1 shows the image at alpha 0.6 after 0.3 s and keeps it between 0.5 and 0.85
		// after 0.6 s more. Blood at 0 fades it to 0 and hides it within 0.6 s.
		hud.SetBloodValue (1f);
		Host.Run (0.3f);
		Assert.True (blood.gameObject.activeSelf);
		Assert.Equal (0.6f, blood.color.a, 3);
		Host.Run (0.6f);
		Assert.InRange (blood.color.a, 0.5f, 0.85f);
		hud.SetBloodValue (0f);
		Host.Run (0.6f);
		Assert.Equal (0f, blood.color.a);
		Assert.False (blood.gameObject.activeSelf);
		// Death takes the blood to full alpha, hides the metres and tints the game light to (1,
		// 0.6, 0.6).
		hud.SetDeath ();
		Host.Run (0.6f);
		Assert.Equal (1f, blood.color.a);
		Assert.False (hud.metersInGameText.gameObject.activeSelf);
		Assert.Equal (new Color (1f, 0.6f, 0.6f, 1f), hud.gameLight.color);
	}

	[Fact]
	public void MissionsPassOnTheRunsMetresAndSeconds () {
		GameScene s = TestScene.Build ();
		Missions_CS m = s.missions;
		Assert.Equal ("RUN FOR\n100 METERS", m.GetMission_1_Name ());
		Assert.Equal ("RUN FOR\n30 SECONDS", m.GetMission_2_Name ());
		s.shop.OnClick (0);
		// At 10 units per second, 10.1 s passes the 100-metre mission but not the 30-second one.
		// The pass is saved, and its coins can be claimed only once.
		s.playerBody.velocity = new Vector3 (0f, 0f, 10f);
		Host.Run (10.1f);
		Assert.True (m.IsMission_1_Passed ());
		Assert.False (m.IsMission_2_Passed ());
		Assert.Equal (1, PlayerPrefs.GetInt ("mission_1_passed"));
		Assert.True (m.SetMission_1_GetCoins ());
		Assert.False (m.SetMission_1_GetCoins ());
		Assert.False (m.SetMission_2_GetCoins ());
		// seed 1: the next mission 1 is 100 metres with no kill, passed at once
		Random.InitState (1);
		m.ChooseNewMission (1);
		s.playerBody.velocity = Vector3.zero;
		// The 20 extra seconds bring the run to 30.1 s, passing mission 2, although the player is
		// at rest.
		Host.Run (20f);
		Assert.True (m.IsMission_2_Passed ());
		Assert.Equal ("100 METERS\nWITH NO KILL", m.GetMission_1_Name ());
		Assert.True (m.SetMission_1_GetCoins ());
	}

	[Fact]
	public void MissionsLoadSavedTargetsRaiseThemAndSkip () {
		// A restart of the game with saved values.
		TestScene.Build ();
		// Saved values on restart: Mission_RunForMeters sets mission 1's target to 300, mission_2
		// selects entry 5 ("DESTROY 10 BUILDINGS"), and mission_2_passed keeps it passed.
		PlayerPrefs.SetInt ("Mission_RunForMeters", 300);
		PlayerPrefs.SetInt ("mission_2", 5);
		PlayerPrefs.SetInt ("mission_2_passed", 1);
		Missions_CS m = GameScene.Build ().missions;
		Host.Run (Host.step);
		Assert.Equal ("RUN FOR\n300 METERS", m.GetMission_1_Name ());
		Assert.Equal ("DESTROY\n10 BUILDINGS", m.GetMission_2_Name ());
		Assert.False (m.IsMission_1_Passed ());
		Assert.True (m.IsMission_2_Passed ());
		// A new mission 2 doubles Mission_DestroyBuildings from 10 to 20, clears the saved pass,
		// and gets a name unlike both mission 1's and the old one.
		m.ChooseNewMission (2);
		Assert.Equal (20, PlayerPrefs.GetInt ("Mission_DestroyBuildings"));
		Assert.False (m.IsMission_2_Passed ());
		Assert.Equal (0, PlayerPrefs.GetInt ("mission_2_passed"));
		string[] names = { m.GetMission_1_Name (), m.GetMission_2_Name () };
		Assert.DoesNotContain (names [1], new [] { names [0], "DESTROY\n10 BUILDINGS" });
		// Skipping mission 1 picks a name unlike both current names, keeps the saved metres target
		// of 300, and saves the new name's index in missionsNames under mission_1.
		m.SkipMission (1);
		Assert.DoesNotContain (m.GetMission_1_Name (), names);
		Assert.Equal (300, PlayerPrefs.GetInt ("Mission_RunForMeters"));
		Assert.Equal (System.Array.IndexOf (m.missionsNames, m.GetMission_1_Name ()), PlayerPrefs.GetInt ("mission_1"));
	}

	[Fact]
	public void ShopSnapsToTheNearestElementOnReleaseWithItsPrice () {
		GameScene s = TestScene.Build ();
		Transform content = s.shop.GetComponent<ScrollRect> ().content;
		Host.Run (1f);
		// Elements sit 200 apart. Released at -260, the content snaps to -200 (ROBOT, priced BUY,
		// no play arrow). Released at -90, it snaps to 0 (HERO, no price, with the play arrow).
		Drag (content, -260f);
		Assert.Equal (-200f, content.localPosition.x, 3);
		Assert.Equal ("ROBOT", s.shop.characterNameText.text);
		Assert.Equal ("BUY", s.shop.priceText.text);
		Assert.True (s.shop.priceText.gameObject.activeSelf);
		Assert.False (s.shop.playArrowImage.activeSelf);
		Drag (content, -90f);
		Assert.Equal (0f, content.localPosition.x, 3);
		Assert.Equal ("HERO", s.shop.characterNameText.text);
		Assert.False (s.shop.priceText.gameObject.activeSelf);
		Assert.True (s.shop.playArrowImage.activeSelf);
	}

	/// <summary>
	/// Changes the input, runs one frame, moves the content to x, changes the input back and gives
	/// the shop 0.2 s to snap.
	/// </summary>
	static void Drag (Transform content, float x) {
		Host.SetInput (1, false);
		Host.Run (Host.step);
		content.localPosition = new Vector3 (x, 0f, 0f);
		Host.SetInput (0, false);
		Host.Run (0.2f);
	}

	[Fact]
	public void LockedCharacterAsksTheStoreAndUnlocksOnlyWhenPaid () {
		GameScene s = TestScene.Build ();
		MyScrollElement_CS robot = s.shop.GetComponentsInChildren<MyScrollElement_CS> () [1];
		Transform content = s.shop.GetComponent<ScrollRect> ().content;
		// Clicking element 1 scrolls the shop to -200.
		s.shop.OnClick (1);
		Host.Run (0.2f);
		Assert.Equal (-200f, content.localPosition.x, 3);
		// Each click on the locked robot goes to the store, which declines it. The robot stays
		// locked and no run starts.
		for (int i = 0; i < 2; i++)
			Assert.Contains ("OnPurchaseFailed: character_1, PaymentDeclined", TestScene.Log (() => robot.OnClick ()));
		Assert.False (robot.IsUnlocked ());
		Assert.False (s.gameController.IsPlaying ());
		// A purchase of character_1 fed straight to the store listener unlocks the robot, saves
		// character_1 as 1 and shows the play arrow. The next click then selects ROBOT and
		// activates character 1.
		s.store.ProcessPurchase (new PurchaseEventArgs (new Product ("character_1")));
		Assert.True (robot.IsUnlocked ());
		Assert.Equal (1, PlayerPrefs.GetInt ("character_1"));
		Assert.True (s.shop.playArrowImage.activeSelf);
		Assert.Contains ("cd=Selected+Character+ROBOT", TestScene.Log (() => robot.OnClick ()));
		Assert.True (s.gameController.characters [1].activeSelf);
		// The first restore logs True, and a second restore logs nothing.
		Assert.Contains ("RestorePurchases: True", TestScene.Log (s.shop.RestorePurchase));
		Assert.Equal ("", TestScene.Log (s.shop.RestorePurchase));
	}

	[Fact]
	public void WatchedVideoAddsTheRewardAndSkippedAddsNothing () {
		GameScene s = TestScene.Build ();
		// A watched video posts advert_on and advert_off on UnityAds and adds 50 coins, both saved
		// and shown.
		string log = TestScene.Log (() => s.unityAds.PlayVideo (s.gameController));
		Assert.Contains ("advert_on on UnityAds", log);
		Assert.Contains ("advert_off on UnityAds", log);
		Assert.Contains ("coin_add", log);
		Assert.Equal (50, PlayerPrefs.GetInt ("coins"));
		Assert.Equal ("50", s.hud.coinsInGameText.text);
		// The text is blanked so the next check shows that Skipped writes the saved 50 back into
		// it while adding no coins.
		s.hud.coinsInGameText.text = "";
		s.unityAds.OnVideoCallBack (ShowResult.Skipped);
		Assert.Equal (50, PlayerPrefs.GetInt ("coins"));
		Assert.Equal ("50", s.hud.coinsInGameText.text);
	}

	[Fact]
	public void InterstitialShowsWithSoundsAndLoadsAgainAfterClosing () {
		GameScene s = TestScene.Build ();
		// Two interstitials in a row both play, so a new one is ready after the first closes.
		for (int i = 0; i < 2; i++)
			Assert.Equal ("Wwise PostEvent advert_on on GoogleAds\nWwise PostEvent advert_off on GoogleAds\n", TestScene.Log (s.googleAds.ShowInterstitial));
	}

	[Fact]
	public void AnalyticsSendsTwoCollectRequestsWithTheEscapedTitle () {
		GameScene s = TestScene.Build ();
		// One LogScreen sends two collect requests that differ only between cid and the tail, with
		// the title escaped as Game+Over.
		string[] lines = TestScene.Log (() => s.analytics.LogScreen ("Game Over")).Split ('\n', System.StringSplitOptions.RemoveEmptyEntries);
		Assert.Equal (2, lines.Length);
		Assert.All (lines, l => Assert.StartsWith ("WWW http://www.google-analytics.com/collect?v=1&ul=en-us&t=appview&sr=1080x1920&an=Example&a=448166238&tid=UA-XXXXXXXX-11&aid=com.example.game&cid=", l));
		Assert.All (lines, l => Assert.EndsWith ("&av=1.0&_v=ma1b3&cd=Game+Over&qt=2500&z=185", l));
		// An empty propertyIdWellalinAndroid leaves a single request.
		s.analytics.propertyIdWellalinAndroid = "";
		Assert.Single (TestScene.Log (() => s.analytics.LogScreen ("Menu")).Split ('\n', System.StringSplitOptions.RemoveEmptyEntries));
	}

	[Fact]
	public void ShareCapturesTheScreenAndSharesTextLinkAndScreenshot () {
		GameScene s = TestScene.Build ();
		string shot = Path.Combine (Application.persistentDataPath, "screenshot.png");
		File.Delete (shot);
		// For the first 0.3 s nothing is logged, but screenshot.png is written under
		// persistentDataPath. The share itself is logged in the next 0.1 s, with the file URL, the
		// text followed by "Play " and a link.
		Assert.Equal ("", TestScene.Log (() => { s.share.ShareScreenshotWithText ("My score"); Host.Run (0.3f); }));
		Assert.True (File.Exists (shot));
		string log = TestScene.Log (() => Host.Run (0.1f));
		Assert.Contains ("file://" + shot, log);
		Assert.Contains ("My score\nPlay ", log);
		Assert.Contains ("http://www.games.example/get/", log);
		// ShareShot shares right away with its own text.
		Assert.Contains ("Don't play this game!\nPlay ", TestScene.Log (s.share.ShareShot));
	}

	[Fact]
	public void SoundLoadsTheBankOnceAndGivesSilentObjectsADisabledCollider () {
		// The flag is static: an earlier test's scene has set it.
		WwiseController_CS.initialized = false;
		GameScene s = null;
		string log = TestScene.Log (() => s = TestScene.Build ());
		// Building the scene loads the bank and then posts initialize. A second SetInitialized
		// logs nothing.
		Assert.Contains ("Wwise LoadBank goat_soundbank.bnk\nWwise PostEvent initialize on Wwise", log);
		WwiseController_CS w = WwiseController_CS.Instance;
		Assert.Equal ("", TestScene.Log (w.SetInitialized));
		Assert.Equal ("Wwise PostEvent chili_on on Wwise\nCHILI ON\n", TestScene.Log (w.SetChiliOn));
		Assert.Equal ("Wwise PostEvent chili_off on Wwise\n", TestScene.Log (w.SetChiliOff));
		var obj = new GameObject ("Silent");
		// Setting an RTPC value on a bare object gives it a disabled BoxCollider. Posting an event
		// on the player leaves it with a single collider.
		w.SetRTPCValue ("speed", 1f, obj);
		Assert.False (obj.GetComponent<BoxCollider> ().enabled);
		w.PostEvent ("hit", s.player);
		Assert.Single (s.player.GetComponentsInChildren<Collider> ());
	}

	[Fact]
	public void ButtonBlinksWhileInteractableAndStopsWhite () {
		TestScene.Build ();
		var anim = GameScene.Make ("Button", null, Vector3.zero, typeof (Button), typeof (Image), typeof (ButtonColorAnimation_CS)).GetComponent<ButtonColorAnimation_CS> ();
		anim.theButton = anim.GetComponent<Button> ();
		anim.buttonBg = anim.GetComponent<Image> ();
		// The background starts at aColor and alternates every 0.2 s: red, white, red.
		Color red = anim.aColor = new Color (1f, 0f, 0f, 1f);
		Color[] seen = new Color[3];
		for (int i = 0; i < 3; i++) {
			Host.Run (0.2f);
			seen [i] = anim.buttonBg.color;
		}
		Assert.Equal (new [] { red, Color.white, red }, seen);
		// Once the button is not interactable, the background turns white within 0.2 s and
		// UpdateBG is no longer invoked.
		anim.theButton.interactable = false;
		Host.Run (0.2f);
		Assert.Equal (Color.white, anim.buttonBg.color);
		Assert.False (anim.IsInvoking ("UpdateBG"));
	}

	[Fact]
	public void EventSystemFixScalesTheDragThreshold () {
		TestScene.Build ();
		var fix = GameScene.Make ("EventSystem", null, Vector3.zero, typeof (EventSystem), typeof (Canvas), typeof (EventSystemFix_CS)).GetComponent<EventSystemFix_CS> ();
		fix.myEventSystem = fix.GetComponent<EventSystem> ();
		fix.myCanvas = fix.GetComponent<Canvas> ();
		// A canvas scale factor of 2 gives a drag threshold of 30 after one frame.
		fix.myCanvas.scaleFactor = 2f;
		Host.Run (Host.step);
		Assert.Equal (30, fix.myEventSystem.pixelDragThreshold);
	}

	[Fact]
	public void SafeUnlockPlaysItsSequenceAndRestores () {
		TestScene.Build ();
		var safe = GameScene.Make ("Safe", null, Vector3.zero, typeof (SafeUnlockAnimation_CS)).GetComponent<SafeUnlockAnimation_CS> ();
		safe.gear = GameScene.Make ("Gear", safe.transform, Vector3.zero).transform;
		safe.door = GameScene.Make ("Door", safe.transform, Vector3.zero).transform;
		safe.safe = GameScene.Make ("Box", safe.transform, Vector3.zero).transform;
		safe.characterCont = GameScene.Make ("Character", safe.transform, Vector3.zero).transform;
		// One frame runs after the fields are wired, before Animate is called.
		Host.Run (Host.step);
		string log = TestScene.Log (() => { safe.Animate (); Host.Run (2f); });
		// Over 2 s the four events are posted in this order, the door ends at 240 degrees on y,
		// the box shrinks to nothing and the character grows to 4.
		Assert.Equal ("Wwise PostEvent cassaforte_start on Safe\nWwise PostEvent cassaforte_stop on Safe\nWwise PostEvent cassaforte_sportello on Safe\nWwise PostEvent cassaforte_premio on Safe\n", log);
		Assert.Equal (240f, safe.door.localEulerAngles.y, 2);
		Assert.Equal (Vector3.zero, safe.safe.localScale);
		Assert.Equal (new Vector3 (4f, 4f, 4f), safe.characterCont.localScale);
		safe.Restore ();
		Assert.Equal (Quaternion.identity, safe.door.localRotation);
		Assert.Equal (Vector3.one, safe.safe.localScale);
		Assert.Equal (Vector3.one, safe.characterCont.localScale);
		// Deactivated 0.6 s into a new animation, the safe never posts cassaforte_sportello and
		// leaves the door unrotated.
		safe.Animate ();
		Host.Run (0.6f);
		Assert.DoesNotContain ("sportello", TestScene.Log (() => { safe.gameObject.SetActive (false); Host.Run (1f); }));
		Assert.Equal (Quaternion.identity, safe.door.localRotation);
	}
}
