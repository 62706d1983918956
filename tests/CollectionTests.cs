/*
 * Checks the collection scene by opening Scene05Collection through the SceneTest helpers, often
 * after storing PlayerPrefs keys. It drives the scene with wait and tap commands, then reads back
 * widget alphas, tab parents and positions, labels, layout sizes and the engine log. Tabs reaches
 * the tab manager on Collection_Manager. Alphas collects the alpha of every widget named after a
 * card across all tables, so a card held in two tables yields two values. The store tests rely on
 * the base constructor clearing stored keys, the paying flag and the store fields before each
 * test.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CollectionTests : SceneTest
{
	static S05_TabManager Tabs => Get<S05_TabManager>("Collection_Manager");
	/// <summary>
	/// Values come in TableCard_list order, then child order, so index 0 is the card's widget in
	/// the first table, the one the first test treats as the ALL table.
	/// </summary>
	static float[] Alphas(string card) =>
		Tabs.TableCard_list.SelectMany(t => t.GetComponentsInChildren<UIWidget>()).Where(w => w.name == card).Select(w => w.alpha).ToArray();
	/// <summary>
	/// Reads the UILabel on the named object when it has one, otherwise the first UILabel among its
	/// children.
	/// </summary>
	static string Label(string name) => Get<UILabel>(name)?.text ?? GameObject.Find(name).GetComponentInChildren<UILabel>().text;

	[Fact]
	public void CardsShowInFullOnlyWhenCollectedInEveryTableAndTheAllTableHoldsCopies()
	{
		// Stored before Open so that the scene's first layout already sees these cards as
		// collected.
		PlayerPrefs.SetInt("V1_Collection07", 1);
		PlayerPrefs.SetInt("V1_CollectionE03", 1);
		Open("Scene05Collection");
		Run("wait 0.1");
		// Each card shows up in two tables, so two alphas come back: 1 for a collected card and
		// 0.3 for one not yet collected.
		Assert.Equal(new[] { 1f, 1f }, Alphas("07"));
		Assert.Equal(new[] { 0.3f, 0.3f }, Alphas("08"));
		Assert.Equal(new[] { 1f, 1f }, Alphas("E03"));
		Assert.Equal(new[] { 0.3f, 0.3f }, Alphas("E04"));
		Transform all = Tabs.TableCard_list[0].transform;
		Assert.Equal(43, all.childCount);
		Assert.Equal(new Vector3(0f, -130f, 0f), all.GetChild(22).localPosition);
	}

	[Fact]
	public void TappedTabBecomesActiveAndTheCardsAreReLaidAFrameLater()
	{
		Open("Scene05Collection");
		GameObject eventTab = GameObject.Find("Tab 53");
		// With no event key stored, the event tab shows the off sprite at depth 6 and its collider
		// is disabled, so taps cannot reach it.
		Assert.Equal(("volumn off_btn", 6, false), (eventTab.GetComponentInChildren<UISprite>().spriteName, eventTab.GetComponentInChildren<UIWidget>().depth, eventTab.GetComponent<BoxCollider>().enabled));
		Run("wait 0.02");
		// Stored after the scene opened, so the card is still at 0.3 just after the tap and
		// reaches 1 only once a later frame has laid the cards out again.
		PlayerPrefs.SetInt("V1_Collection01", 1);
		Run("tap Tab 3");
		Assert.Equal("VOLUME 3", Label("Active_Tab"));
		// The tapped tab moves under Tab_Hide, while Tab 0 goes back under Tab_Table at the
		// position of Slot 0.
		Assert.Equal(("Tab_Hide", "Tab_Table"), (GameObject.Find("Tab 3").transform.parent.name, GameObject.Find("Tab 0").transform.parent.name));
		Assert.Equal(GameObject.Find("Slot 0").transform.position, GameObject.Find("Tab 0").transform.position);
		Assert.Equal(0.3f, Alphas("01")[0]);
		Run("wait 0.02");
		Assert.Equal(1f, Alphas("01")[0]);
		Run("tap Tab 0");
		Assert.Equal("ALL", Label("Active_Tab"));
		// Tab 53 still has its collider off, so tapping it leaves ALL active.
		Run("tap Tab 53");
		Assert.Equal("ALL", Label("Active_Tab"));
	}

	[Fact]
	public void EventTabAndBannerShowTheEventOnceItIsOn()
	{
		// With the event flag stored before opening, the event tab's collider is on from the
		// start.
		PlayerPrefs.SetInt("MCEvent_Halloween", 1);
		Open("Scene05Collection");
		Assert.True(GameObject.Find("Tab 53").GetComponent<BoxCollider>().enabled);
		Run("tap Tab 53");
		Assert.Equal("EVENT", Label("Active_Tab"));
		// Button_Event returns to the EVENT tab from another tab. Tab 53 then sits under Tab_Hide
		// at its position, and Tab 9 ends tab_list.
		Run("tap Tab 1", "tap Button_Event");
		Assert.Equal(("EVENT", "Tab_Hide"), (Label("Active_Tab"), GameObject.Find("Tab 53").transform.parent.name));
		Assert.Equal((GameObject.Find("Tab_Hide").transform.position, "Tab 9"), (GameObject.Find("Tab 53").transform.position, Tabs.tab_list.Last().name));
		// A card collected while the scene is open shows in full after 0.04 seconds of frames.
		PlayerPrefs.SetInt("V1_CollectionE02", 1);
		Run("wait 0.04");
		Assert.Equal(1f, Alphas("E02")[0]);
	}

	[Fact]
	public void LayoutFollowsTheScreenAspect()
	{
		// The second argument is the screen aspect handed to Player.Open; 1.78 is also its
		// default.
		Open("Scene05Collection", 1.78f);
		Assert.Equal((1.4f, 2200, 1090, 436, 27f), (GameObject.Find("Black_Line").transform.localScale.x,
			Tabs.collider_list[0].GetComponent<UIWidget>().width, Tabs.collider_list[3].GetComponent<UIWidget>().width,
			Tabs.collider_list[3].GetComponent<UIWidget>().height, Tabs.TableCard_list[5].GetComponent<UITable>().padding.x));
		Assert.Equal(new Vector3(402.8f, -303f, 0f), GameObject.Find("Label_EmailAll").transform.localPosition);
		// At the same aspect, the event flag widens the first collider from 2200 to 4900.
		PlayerPrefs.SetInt("MCEvent_Start", 1);
		Open("Scene05Collection", 1.78f);
		Assert.Equal(4900, Tabs.collider_list[0].GetComponent<UIWidget>().width);
		// PlayerPrefs are not cleared between Opens, so the event flag stays on for the 1.5 and
		// 1.33 layouts too.
		Open("Scene05Collection", 1.5f);
		Assert.Equal((4370, 890, 15f, 22), (Tabs.collider_list[0].GetComponent<UIWidget>().width,
			Tabs.collider_list[3].GetComponent<UIWidget>().width, Tabs.TableCard_list[5].GetComponent<UITable>().padding.x, Tabs.TableCard_list[0].GetComponent<UITable>().columns));
		Open("Scene05Collection", 1.33f);
		Assert.Equal((4370, 100, 15f), (Tabs.collider_list[0].GetComponent<UIWidget>().width,
			Tabs.collider_list[3].GetComponent<UIWidget>().width, Tabs.TableCard_list[5].GetComponent<UITable>().padding.x));
		// At 1.33 the black line keeps unit scale, whereas at 1.78 it was stretched to 1.4 in x.
		Assert.Equal(Vector3.one, GameObject.Find("Black_Line").transform.localScale);
	}

	[Fact]
	public void StoreDeclinesAPurchaseAndNothingIsUnlocked()
	{
		Open("Scene05Collection");
		// Tapping 05 picks that card before Buy. The purchase fails as a declined payment while
		// UnityPurchasing.paying is false, which the base constructor sets.
		Run("wait 0.1", "tap 05", "tap Button_Buy");
		Assert.Contains("Purchasing product asychronously: 'MC05'", Engine.log);
		// The dark cover is up while the purchase is pending.
		Assert.True(Get<UITexture>("Black_CoverIAP").alpha > 0f);
		Run("wait 1");
		Assert.Contains("OnPurchaseFailed: FAIL. Product: 'MC05', PurchaseFailureReason: PaymentDeclined", Engine.log);
		// After the failure the cover is gone, no key is stored and the lock widget stays fully
		// visible.
		Assert.Equal((0f, 0, 1f), (Get<UITexture>("Black_CoverIAP").alpha, PlayerPrefs.GetInt("V1_Collection05"), Get<UIWidget>("Widget_Lock").alpha));
		Assert.Equal(new[] { 0.3f, 0.3f }, Alphas("05"));
	}

	[Fact]
	public void PaidPurchaseUnlocksTheCard()
	{
		// Makes purchases succeed for this test only; the next test's base constructor sets the
		// flag back to false.
		UnityEngine.Purchasing.UnityPurchasing.paying = true;
		Open("Scene05Collection");
		Run("wait 0.1", "tap 012", "tap Button_Buy", "wait 1");
		Assert.Equal((1, 0f, 0f), (PlayerPrefs.GetInt("V1_Collection012"), Get<UITexture>("Black_CoverIAP").alpha, Get<UIWidget>("Widget_Lock").alpha));
		Assert.Equal(new[] { 1f, 1f }, Alphas("012"));
	}

	[Fact]
	public void StoreErrorsShowTheirToastOrTakeTheNotFoundPath()
	{
		Open("Scene05Collection");
		// Tapped at once, with no wait, the buy ends in the internet toast and never logs a
		// purchase start.
		Run("tap Button_Buy");
		Assert.Contains("Toast Error,PLEASE CHECK YOUR INTERNET CONNECTION!", Engine.log);
		Assert.DoesNotContain(Engine.log, l => l.StartsWith("Purchasing product"));
		Engine.log.Clear();
		Run("wait 0.1", "tap Button_Restore", "wait 0.1");
		Assert.Equal("Toast Error,PLEASE CHECK YOUR INTERNET CONNECTION!", Engine.log.Last());
		// Called straight on the manager to reach the not-found path without a button.
		Get<MyIAPManager>("Collection_Manager").BuySubscription();
		Assert.Equal("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase", Engine.log.Last());
		Run("wait 1");
		// A second later the purchase cover is back at alpha 0.
		Assert.Equal(0f, Get<UITexture>("Black_CoverIAP").alpha);
	}
}
