using System.Collections.Generic;
using UnityEngine;
using Vuforia;
using Xunit;

public class ScanTests : SceneTest
{
	static S03_ScanManager Scan => Get<S03_ScanManager>("Scene_Manager");

	[Fact]
	public void CameraStartHidesEveryModelAndTrackingShowsAndHidesOne()
	{
		Open("Scene03Scan");
		Assert.Equal(TrackableBehaviour.Status.NOT_FOUND, Get<TrackableBehaviour>("ImageTarget_02").CurrentStatus);
		Assert.False(Get<Renderer>("Monster_01").enabled);
		Assert.Equal((0, false, null), (Scan.num_captured, Scan._captured, Scan.current_captured));
		// Found twice in a row still counts a single capture.
		Run("track ImageTarget_01 found", "track ImageTarget_01 found");
		Assert.True(Get<Renderer>("Monster_01").enabled && Get<Collider>("Monster_01").enabled);
		Assert.Equal((1, true, "ImageTarget_01"), (Scan.num_captured, Scan._captured, Scan.current_captured.name));
		Run("track ImageTarget_01 lost");
		Assert.False(Get<Renderer>("Monster_01").enabled || Get<Collider>("Monster_01").enabled);
		// Lost brings the count back to 0 and the flag to false.
		Assert.Equal((0, false), (Scan.num_captured, Scan._captured));
	}

	[Fact]
	public void FoundTargetFadesInItsButtonAndSmokeAndLostFadesThemBack()
	{
		Open("Scene03Scan");
		Run("track ImageTarget_01 found", "wait 1");
		// A second after a monster is found, the focus point has faded out, Collect has faded in
		// and Free stays hidden.
		Assert.Equal((0f, 1f, 0f), (Get<UIWidget>("Focus_Point").alpha, Get<UIWidget>("Button_Collect").alpha, Get<UIWidget>("Button_Free").alpha));
		Assert.True(Get<Renderer>("FX_Smoke").enabled);
		Assert.Equal("icon_collect", Get<UITexture>("Button_Collect").mainTexture.name);
		Run("track ImageTarget_01 lost", "wait 1");
		Assert.Equal((1f, 0f), (Get<UIWidget>("Focus_Point").alpha, Get<UIWidget>("Button_Collect").alpha));
		Assert.False(Get<Renderer>("FX_Smoke").enabled);
		// Target 00 brings up the Free button rather than Collect.
		Run("track ImageTarget_00 found", "wait 1");
		Assert.Equal((1f, 0f), (Get<UIWidget>("Button_Free").alpha, Get<UIWidget>("Button_Collect").alpha));
	}

	[Fact]
	public void CollectingStoresTheMonsterFliesItAndTheAlbumIconOpensTheCollection()
	{
		Open("Scene03Scan");
		// Collecting stores the monster's key as 1 and tags both its target and its card target
		// Collected.
		Run("track ImageTarget_01 found", "wait 1", "tap Button_Collect");
		Assert.Equal(1, PlayerPrefs.GetInt("V1_Collection01"));
		Assert.Equal(("Collected", "Collected"), (GameObject.Find("ImageTarget_01").tag, GameObject.Find("ImageTarget_Card01").tag));
		// The monster leaves its target while it flies, is shrinking after one second and is back
		// under ImageTarget_01 after three.
		Assert.Null(GameObject.Find("Monster_01").transform.parent);
		Run("wait 1");
		Assert.True(GameObject.Find("Monster_01").transform.localScale.x < 1f);
		Run("wait 2");
		Assert.Equal("ImageTarget_01", GameObject.Find("Monster_01").transform.parent.name);
		// Once collected, the button shows the album icon, also when the card target is found
		// instead, and tapping it then opens the collection.
		Assert.Equal("icon_archieve", Get<UITexture>("Button_Collect").mainTexture.name);
		Run("track ImageTarget_01 lost", "track ImageTarget_Card01 found", "wait 2");
		Assert.Equal("icon_archieve", Get<UITexture>("Button_Collect").mainTexture.name);
		Run("tap Button_Collect");
		Assert.Equal("Scene05Collection", Engine.scene);
	}

	[Fact]
	public void EventMonsterIsStoredUnderItsOwnKey()
	{
		Open("Scene03Scan");
		Run("track ImageTarget_E02 found", "wait 1", "tap Button_Collect");
		// E02 is stored under V1_CollectionE02 and leaves V1_Collection02 at 0.
		Assert.Equal((1, 0), (PlayerPrefs.GetInt("V1_CollectionE02"), PlayerPrefs.GetInt("V1_Collection02")));
		Assert.Equal("Collected", GameObject.Find("ImageTarget_CardE02").tag);
	}

	[Fact]
	public void MangaAndFreeButtonsOpenTheMangaAndBackLoadsTheMenu()
	{
		Open("Scene03Scan");
		Run("tap Button_Manga", "tap Button_Free");
		// Both buttons open the same manga address.
		Assert.Equal(2, Engine.log.FindAll(l => l == "OpenURL http://manga.example/monsterchaos.php").Count);
		Run("tap Button_Back");
		Assert.Equal("Scene02Menu", Engine.scene);
	}

	[Fact]
	public void AutofocusIsSetWhenTheCameraStartsAndOnResume()
	{
		// Reset by hand because CameraDevice.Instance is static and outlives scenes and tests.
		CameraDevice.Instance.focusMode = CameraDevice.FocusMode.FOCUS_MODE_NORMAL;
		Open("Scene03Scan");
		Assert.Equal(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO, CameraDevice.Instance.focusMode);
		CameraDevice.Instance.focusMode = CameraDevice.FocusMode.FOCUS_MODE_NORMAL;
		// Pause leaves the mode alone; only resume sets continuous autofocus again.
		Run("pause");
		Assert.Equal(CameraDevice.FocusMode.FOCUS_MODE_NORMAL, CameraDevice.Instance.focusMode);
		Run("resume");
		Assert.Equal(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO, CameraDevice.Instance.focusMode);
	}

	[Fact]
	public void CardFrontPlaysOnceWhenFoundStepsItsFramesAndPlaysAgainAfterLost()
	{
		Open("Scene03Scan");
		TextureAnimated frames = Get<TextureAnimated>("Front");
		ParticleSystem sparkle = Get<ParticleSystem>("FX_Front");
		Assert.False(frames.enabled || sparkle.isPlaying);
		Run("track ImageTarget_Card01 found");
		Assert.True(frames.enabled && sparkle.isPlaying && Get<TweenPosition>("Front").enabled);
		List<string> shown = new List<string>();
		// Samples 12 steps of 0.02 seconds and keeps only changes, so repeated frames collapse:
		// frame0, frame1, frame2, then frame0 again.
		for (int i = 0; i < 12; i++)
		{
			Run("wait 0.02");
			string name = Get<Renderer>("Front").material.mainTexture.name;
			if (shown.Count == 0 || shown[shown.Count - 1] != name) shown.Add(name);
		}
		Assert.Equal(new[] { "frame0", "frame1", "frame2", "frame0" }, shown.GetRange(0, 4));
		// Stopped by hand, the sparkle does not restart within a second while the card stays
		// found.
		sparkle.Stop();
		Run("wait 1");
		Assert.False(sparkle.isPlaying);
		Run("track ImageTarget_Card01 lost");
		Assert.False(frames.enabled);
		// Found again after lost replays both the frames and the sparkle.
		Run("track ImageTarget_Card01 found");
		Assert.True(frames.enabled && sparkle.isPlaying);
	}

	[Fact]
	public void MenuButtonArmsSharingAfterASecondAndSharingTurnsTheCardGreen()
	{
		Open("Scene03Scan");
		Material card = Get<Renderer>("Card").material;
		// Menu_Button starts the sharing button's slide-in tween.
		Run("press Menu_Button");
		Assert.True(Get<TweenPosition>("Sharing_Button").enabled);
		// A sharing press before a second has passed opens nothing.
		Run("press Sharing_Button", "press Menu_Button", "wait 1");
		Assert.DoesNotContain(Engine.log, l => l.StartsWith("OpenURL"));
		Run("press Sharing_Button");
		Assert.Equal(Color.green, card.color);
		Assert.Contains("OpenURL http://www.publisher.example/v2/index.php", Engine.log);
		Run("release Sharing_Button");
		Assert.Equal(Color.red, card.color);
		// Another Menu_Button press followed by 0.2 seconds leaves sharing with no effect: nothing
		// is logged at all.
		Run("press Menu_Button", "wait 0.2");
		Engine.log.Clear();
		Run("press Sharing_Button");
		Assert.Empty(Engine.log);
	}

	[Fact]
	public void VirtualButtonOfAnotherNameThrowsAndTheRunGoesOn()
	{
		Open("Scene03Scan");
		// Renaming the button makes its handler throw UnityException; the player logs the
		// exception, and the later tap still loads the menu.
		Get<VirtualButtonBehaviour>("Sharing_Button").VirtualButtonName = "Zoom_Button";
		Run("press Sharing_Button", "tap Button_Back");
		Assert.Contains("UnityException: Button not supported: Zoom_Button", Engine.log);
		Assert.Equal("Scene02Menu", Engine.scene);
	}

	[Fact]
	public void DigitalEyewearInstanceIsTheLoadedScenesOne()
	{
		Open("Scene03Scan");
		Assert.NotNull(DigitalEyewearBehaviour.Instance);
		// Reopening must bind the static Instance to the new scene's ARCamera component.
		Open("Scene03Scan");
		Assert.Same(Get<DigitalEyewearBehaviour>("ARCamera"), DigitalEyewearBehaviour.Instance);
	}
}
