// The game's scenes, built in code as the scene files would hold them: the objects that the scripts
// look up or are wired to, named as the scripts name them, and what each button's click runs.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Vuforia;

public static class Scenes
{
	public static float aspect = 1.78f;

	public static void Build(string scene)
	{
		switch (scene)
		{
			case "Scene00": Splash(); break;
			case "Scene01Start": Obj("Manager").AddComponent<S01_MenuManager>(); break;
			case "Scene02Menu": Menu(); break;
			case "Scene03Scan": Scan(); break;
			case "Scene04Help":
			case "Scene06Info": Page(); break;
			case "Scene05Collection": Collection(); break;
			default: Engine.Print("No scene " + scene); break;
		}
	}

	static GameObject Obj(string name, GameObject parent = null, float x = 0f, float y = 0f)
	{
		GameObject g = new GameObject(name);
		g.transform.parent = parent?.transform;
		g.transform.localPosition = new Vector3(x, y, 0f);
		return g;
	}

	static Camera AddCamera(GameObject g)
	{
		Camera camera = g.AddComponent<Camera>();
		camera.aspect = aspect;
		return camera;
	}

	static GameObject Button(string name, params Action[] clicks) => Button(Obj(name), clicks);

	/// <summary>Lets g take taps: a collider, and a trigger that runs the clicks.</summary>
	static GameObject Button(GameObject g, params Action[] clicks)
	{
		g.AddComponent<BoxCollider>();
		g.AddComponent<UIEventTrigger>().onClick.AddRange(clicks);
		return g;
	}

	/// <summary>A tween that waits to be played, at its start value.</summary>
	static T Tween<T>(GameObject g, float duration) where T : UITweener, new()
	{
		T tween = g.AddComponent<T>();
		tween.duration = duration;
		tween.enabled = false;
		return tween;
	}

	static TweenAlpha Fade(GameObject g, float from, float to, float duration)
	{
		TweenAlpha fade = Tween<TweenAlpha>(g, duration);
		fade.from = from;
		fade.to = to;
		fade.value = from;
		return fade;
	}

	static void Splash()
	{
		Script_Splash splash = Obj("Splash").AddComponent<Script_Splash>();
		GameObject logo = Obj("Logo");
		splash.logoImage = logo.AddComponent<Image>();
		splash.logoImage.sprite = new Sprite { name = "logo1" };
		splash.logoTweenAlpha = Fade(logo, 0f, 1f, 0.5f);
		splash.logo2 = new Sprite { name = "logo2" };
		splash.logo3 = new Sprite { name = "logo3" };
		GameObject fader = Obj("Fader");
		fader.AddComponent<UITexture>();
		splash.faderTweenAlpha = Fade(fader, 1f, 0f, 1f);
		Button("Button_Start", Obj("Manager").AddComponent<S00Manager>().load_start);
	}

	static void Menu()
	{
		S02_StartManager menu = Obj("Manager").AddComponent<S02_StartManager>();
		Button("Button_Scan", menu.Load_Scene);
		Button("Button_Help", menu.load_help);
		Button("Button_Collection", menu.load_collection);
		Button("Button_Info", menu.load_info);
		Button("Button_Back", menu.load_back);
		Button("Button_PromoCard", menu.load_hyberlink);
	}

	/// <summary>Help and info: a scroll view fitted to the screen, and a way back.</summary>
	static void Page()
	{
		GameObject manager = Obj("Manager");
		manager.AddComponent<S04_ScreenRatio>().GUI_camera = AddCamera(Obj("Camera"));
		Obj("ScrollView_Panel").AddComponent<UIPanel>();
		Button("Button_Back", manager.AddComponent<S02_StartManager>().load_back);
	}

	static void Scan()
	{
		GameObject arCamera = Obj("ARCamera");
		arCamera.AddComponent<VuforiaBehaviour>();
		arCamera.AddComponent<DigitalEyewearBehaviour>();
		arCamera.AddComponent<S03_Autofocus>();
		AddCamera(arCamera);

		S03_ScanManager scan = Obj("Scene_Manager").AddComponent<S03_ScanManager>();
		scan.main_cam = arCamera;
		scan.icon_collect = new Texture2D { name = "icon_collect" };
		scan.icon_archieve = new Texture2D { name = "icon_archieve" };
		scan.focus_point = Obj("Focus_Point");
		scan.focus_point.AddComponent<UITexture>();
		Fade(scan.focus_point, 1f, 0f, 0.5f);
		scan.button_free = ScanButton("Button_Free", scan.load_manga);
		scan.button_collect = ScanButton("Button_Collect", scan.play_collect, scan.Collect_Cards);
		scan.button_collect.GetComponent<UITexture>().mainTexture = scan.icon_collect;
		Tween<TweenScale>(scan.button_collect, 0.3f).from = new Vector3(0.5f, 0.5f, 1f);
		scan.FX_smoke = Obj("FX_Smoke");
		scan.FX_smoke.AddComponent<ParticleSystem>();
		scan.FX_smoke.AddComponent<Renderer>().enabled = false;
		Button("Button_Back", scan.load_back);
		Button("Button_Manga", scan.load_manga);

		foreach (string name in new[] { "00", "01", "02", "03", "E02", "E03" })
			Model(Target("ImageTarget_" + name), "Monster_" + name).GetComponent<TweenPosition>().onFinished = scan.Load_CollectionPage;
		foreach (string name in new[] { "01", "02", "E02" })
			Card(Target("ImageTarget_Card" + name));
	}

	static GameObject ScanButton(string name, params Action[] clicks)
	{
		GameObject g = Button(name, clicks);
		g.AddComponent<UITexture>();
		Fade(g, 0f, 1f, 0.3f);
		Tween<TweenColor>(g, 0.5f).to = Color.green;
		return g;
	}

	static GameObject Target(string name)
	{
		GameObject g = Obj(name);
		g.AddComponent<TrackableBehaviour>();
		g.AddComponent<DefaultTrackableEventHandler>();
		return g;
	}

	/// <summary>What the target brings up: seen while it is tracked, and able to fly when collected.</summary>
	static GameObject Model(GameObject target, string name)
	{
		GameObject model = Obj(name, target);
		model.AddComponent<Renderer>();
		model.AddComponent<BoxCollider>();
		Tween<TweenPosition>(model, 1f);
		Tween<TweenScale>(model, 1f).to = new Vector3(0.2f, 0.2f, 0.2f);
		Tween<TweenRotation>(model, 1f).to = new Vector3(0f, 360f, 0f);
		Obj("FX_" + name, model).AddComponent<ParticleSystem>();
		return model;
	}

	/// <summary>A printed card: an animated front, a Card that shows the press state, two virtual buttons.</summary>
	static void Card(GameObject target)
	{
		target.AddComponent<animation_card>();
		Model(target, "Front").AddComponent<TextureAnimated>().folder_name = "card_frames";
		target.GetComponentInChildren<TextureAnimated>().enabled = false;
		Obj("Card", target).AddComponent<Renderer>().material.color = Color.red;
		VirtualButton_Event_Handler handler = target.AddComponent<VirtualButton_Event_Handler>();
		handler.but_Menu = VirtualButton(target, "Menu_Button");
		handler.but_Sharing = VirtualButton(target, "Sharing_Button");
		Tween<TweenPosition>(handler.but_Sharing, 0.3f).to = new Vector3(0.3f, 0f, 0f);
	}

	static GameObject VirtualButton(GameObject target, string name)
	{
		GameObject g = Obj(name, target);
		g.AddComponent<VirtualButtonBehaviour>().VirtualButtonName = name;
		return g;
	}

	static void Collection()
	{
		AddCamera(Obj("Camera"));
		Obj("Black_Line");
		Obj("Label_EmailAll").AddComponent<UILabel>();
		GameObject manager = Obj("Collection_Manager");
		S05_TabManager tabs = manager.AddComponent<S05_TabManager>();
		manager.AddComponent<S05_CardManager>();
		MyIAPManager iap = manager.AddComponent<MyIAPManager>();

		Obj("Active_Tab").AddComponent<UILabel>().text = "ALL";
		GameObject hide = Obj("Tab_Hide", null, 0f, 500f);
		GameObject row = Obj("Tab_Table", null, 0f, 300f);
		tabs.deactivate_tab = Tab("Tab 0", "ALL", hide, tabs);
		for (int i = 0; i < 11; i++)
		{
			tabs.target_list.Add(Obj("Slot " + i, row, i * 100f));
			tabs.tab_list.Add(Tab(i < 10 ? "Tab " + (i + 1) : "Tab 53", i < 10 ? "V" + (i + 1) : "E", row, tabs));
			tabs.tab_list[i].transform.position = tabs.target_list[i].transform.position;
		}

		GameObject scrollView = Obj("ScrollView");
		scrollView.AddComponent<UIScrollView>();
		string[] tables = new[] { "ALL" }.Concat(Enumerable.Range(1, 10).Select(v => "V" + v)).Append("Event").ToArray();
		foreach (string name in tables)
		{
			GameObject table = Obj("Table_" + name, scrollView);
			table.AddComponent<UITable>();
			tabs.TableCard_list.Add(table);
			tabs.collider_list.Add(Obj("Collider_" + name));
			tabs.collider_list.Last().AddComponent<UIWidget>();
		}
		for (int i = 1; i < 41; i++)
			CollectionCard("0" + i, tabs.TableCard_list[(i + 3) / 4], iap);
		for (int j = 2; j < 5; j++)
			CollectionCard("E0" + j, tabs.TableCard_list[11], iap);

		Button("Button_Buy", iap.BuyConsumable);
		Button("Button_Restore", iap.RestorePurchases);
		Button("Button_Event", tabs.event_tab);
		GameObject cover = Obj("Black_CoverIAP");
		cover.AddComponent<UITexture>();
		Fade(cover, 0f, 0.7f, 0.3f);
		GameObject locked = Obj("Widget_Lock");
		locked.AddComponent<UIWidget>();
		Fade(locked, 0f, 1f, 0.5f).tweenFactor = 1f;
		locked.GetComponent<TweenAlpha>().value = 1f;
	}

	static GameObject Tab(string name, string label, GameObject parent, S05_TabManager tabs)
	{
		GameObject tab = Button(Obj(name, parent), tabs.selected);
		Obj("Sprite", tab).AddComponent<UISprite>().spriteName = "volumn on_btn";
		Obj("Label", tab).AddComponent<UILabel>().text = label;
		return tab;
	}

	static void CollectionCard(string name, GameObject table, MyIAPManager iap)
	{
		GameObject card = Obj(name, table);
		card.AddComponent<UITexture>();
		Button(card, iap.selected_card);
		card.AddComponent<UIDragScrollView>().scrollView = table.GetComponentInParent<UIScrollView>();
	}
}
