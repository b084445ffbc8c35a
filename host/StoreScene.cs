// Scene "Store": the objects its scripts look up, with the project's real components. Two pages the toggle button
// switches between: the items (weapons, house, consumables, each with its description) and the orbs (the free
// tutorial orbs, four orb packs and the doubler, sold through the billing stand-in); the shed tutorial, the
// scroll bar with its arrows, the debug buttons (reset profile, lower a weapon level) and the popup.
using System.Collections.Generic;
using UnityEngine;

namespace Host
{
	public static class StoreScene
	{
		// Each item's description, as the scene's text (not a table key).
		static readonly Dictionary<string, string> Descriptions = new Dictionary<string, string>
		{
			{ "musket", "Your trusty musket: one shot at the first alien in your lane." },
			{ "shotgun", "Hits your lane and the lanes beside it, hardest up close." },
			{ "alien gun", "Charges for a moment, then hits every alien in your lane." },
			{ "PorchLevel", "A sturdier porch: your house takes more hits." },
			{ "Soundwave", "Five Soundwaves: knock every alien back and stun them." },
			{ "Cane Time", "Five Cane Times: slow the aliens down, but not you." },
			{ "Infuriate", "Five Infuriates: double your gun's damage for a few seconds." },
			{ "All", "Five each of Soundwave, Cane Time and Infuriate." },
			{ "Random", "Five consumables, picked at random." },
			{ "Repair", "A repair kit: patches up your house in the middle of a fight." },
		};

		// The names the scene shows for the items saved under other keys.
		static readonly Dictionary<string, string> Names = new Dictionary<string, string>
		{
			{ "musket", "Musket" }, { "shotgun", "Shotgun" }, { "alien gun", "Ray Gun" }, { "PorchLevel", "Porch" },
		};

		public static void Build()
		{
			Common.EncryptionManager();
			Common.MainCamera();
			Common.MusicManager();
			Common.Add<AndroidInAppBillingInitialize>("In App Billing").publicKey = "store-public-key";

			UIRoot uiRoot = Common.Add<UIRoot>("UI Root");
			Transform root = uiRoot.transform;

			// The camera over the pages, moved by the scroll bar and its arrows.
			OptionsScrollbar scrollbar = Common.ScrollView(root, new Vector3(-579f, 0f, 0f), "Scroll Left", "Scroll Right");
			GameObject view = scrollbar.camera;
			UIDraggableCamera viewCamera = view.GetComponent<UIDraggableCamera>();

			GameObject items = Common.Obj("Items Page", root);
			GameObject orbsPage = Common.Obj("Orbs Page", root);

			// The page toggle ("BuyItems" / "GetOrbs" are also its label keys).
			GameObject toggleGo = Common.UIButton("Toggle Button", root, "BuyItems");
			toggleGameObjects toggle = toggleGo.AddComponent<toggleGameObjects>();
			toggle.objects = new[]
			{
				new ObjectLabelSet { name = "BuyItems", gameObjectSet = new[] { items } },
				new ObjectLabelSet { name = "GetOrbs", gameObjectSet = new[] { orbsPage } },
			};
			toggle.viewCamera = viewCamera;
			toggle.scrollbar = scrollbar;
			toggle.root = uiRoot;
			toggle.icon = Common.Sprite<UISlicedSprite>("Icon", toggleGo.transform);
			GameObject toggleHighlight = Common.Sprite("Toggle Highlight", toggleGo.transform, "Highlight").gameObject;
			toggleHighlight.SetActive(false);
			toggle.highlights = new[] { toggleHighlight };
			toggle.clickClip = Common.Clip("Click");

			// The items: weapons and house levels (price of the next level by the level owned), consumables.
			StoreButton musket = Item(items.transform, "musket", StoreButton.itemType.Weapon, 10, 100, 250, 500, 1000, 2000, 3500, 5000, 7500);
			StoreButton shotgun = Item(items.transform, "shotgun", StoreButton.itemType.Weapon, 20, 1000, 500, 1000, 1500, 2500, 4000, 6000, 8000);
			Item(items.transform, "alien gun", StoreButton.itemType.Weapon, 30, 3000, 2000, 4000, 6000, 9000);
			Item(items.transform, "PorchLevel", StoreButton.itemType.House, 40, 500, 1000, 2000, 4000);
			StoreButton[] consumables =
			{
				Item(items.transform, "Soundwave", StoreButton.itemType.Consumable, 50, 100),
				Item(items.transform, "Cane Time", StoreButton.itemType.Consumable, 51, 100),
				Item(items.transform, "Infuriate", StoreButton.itemType.Consumable, 52, 100),
				Item(items.transform, "All", StoreButton.itemType.Consumable, 53, 250),
				Item(items.transform, "Random", StoreButton.itemType.Consumable, 54, 80),
				Item(items.transform, "Repair", StoreButton.itemType.Consumable, 55, 150),
			};

			// The shed tutorial: the shotgun highlight first, then buying orbs.
			ShedTutorialManager shed = Common.Add<ShedTutorialManager>("Shed Tutorial", root);
			shed.tutorialPanel = Common.Sprite<UISlicedSprite>("Tutorial Panel", root).gameObject;
			shed.tutorialPanel.SetActive(false);
			shed.tutorialText = Common.Label("Tutorial Text", root, "");
			shed.tutorialText.gameObject.SetActive(false);
			shed.musketHighlight = Common.Sprite("Shotgun Highlight", shotgun.transform, "Highlight").gameObject;
			shed.toggleHighlight = toggleHighlight;
			shed.buyHighlight = Common.Sprite("Buy Highlight", orbsPage.transform, "Highlight").gameObject;
			shed.buyHighlight.SetActive(false);
			shed.title = Common.Label("Title", root, "Store").gameObject;
			shed.disableButtons = new[] { musket.GetComponent<BoxCollider>() };

			// The orbs: the free tutorial orbs, the packs and the doubler.
			Orbs(orbsPage.transform, "orbs0", 500, 0, 60);
			Orbs(orbsPage.transform, "orbs1", 1000, 99, 61);
			Orbs(orbsPage.transform, "orbs2", 2500, 199, 62);
			Orbs(orbsPage.transform, "orbs3", 6000, 399, 63);
			Orbs(orbsPage.transform, "orbs4", 15000, 799, 64);
			UILabel doublerLabel = Orbs(orbsPage.transform, "orbDoubler", 0, 299, 65).orbDoublerLabel;

			UILabel orbsLabel = Common.Label("Orbs Label", root, "0");
			NewCoinManager coins = Common.Add<NewCoinManager>("Coin Manager");
			coins.goldLabelObject = orbsLabel.gameObject;
			coins.toggleButton = toggle;
			coins.orbDoublerLabel = doublerLabel;
			coins.fontAtlas = new Material();
			coins.consumableButtons = consumables;

			Common.SceneButton("Back Button", root, "MainMenu", true);

			// Debug buttons: reset the profile, lower the musket's level.
			Common.UIButton("Reset Profile Button", root, "Reset Profile").AddComponent<ResetProfile>();
			GameObject lower = Common.UIButton("Decrease Musket Button", root);
			DecreaseWeaponLevel decrease = lower.AddComponent<DecreaseWeaponLevel>();
			decrease.weapon = "musket";
			decrease.label = Common.Label("Label", lower.transform, "");

			Common.MessagePopup(root);
		}

		// A store item: the buy button with its labels and the description toggle.
		static StoreButton Item(Transform page, string item, StoreButton.itemType type, int metric, params int[] costs)
		{
			GameObject go = Common.UIButton(item + " Button", page);
			StoreButton b = go.AddComponent<StoreButton>();
			b.item = item;
			b.type = type;
			b.costs = costs;
			b.metricTrackingNumber = metric;
			b.clickClip = Common.Clip("Click");
			b.itemLabel = Common.Label("Item", go.transform, Names.ContainsKey(item) ? Names[item] : item);
			b.levelLabel = Common.Label("Level", go.transform, "");
			b.costLabel = Common.Label("Cost", go.transform, "");
			b.descriptionLabel = Common.Label("Description", go.transform, Descriptions[item]);
			GameObject info = Common.UIButton(item + " Info Button", page, "?");
			DescriptionButton d = info.AddComponent<DescriptionButton>();
			d.itemImage = Common.Sprite("Image", go.transform, item);
			d.descriptionLabel = b.descriptionLabel;
			d.levelLabel = b.levelLabel;
			d.buttonCollider = go.GetComponent<BoxCollider>();
			d.storeButton = b;
			b.descriptionButton = d;
			return b;
		}

		// An orb pack: its button, name, price (in the billing's currency) and the label it marks claimed or
		// purchased.
		static PurchaseOrbsButton Orbs(Transform page, string key, int orbs, int cents, int metric)
		{
			GameObject go = Common.UIButton(key + " Button", page);
			PurchaseOrbsButton b = go.AddComponent<PurchaseOrbsButton>();
			b.key = key;
			b.numberOfOrbs = orbs;
			b.costInCents = cents;
			b.metricTrackingNumber = metric;
			b.clickClip = Common.Clip("Click");
			b.nameLabel = Common.Label("Name", go.transform, orbs.ToString());
			b.orbDoublerLabel = Common.Label("Status", go.transform, "");
			if(key != "orbs0")
			{
				string id = key == "orbDoubler" ? "orbdoubler" : key;
				Common.Label("Price", go.transform, "").gameObject.AddComponent<SetCostToProperCurrency>().id = id;
				// The pack's price in the billing service's configuration, which the label shows once it answers.
				GoogleIAB.SetStorePrice(id, "$" + cents / 100 + "." + (cents % 100).ToString("00"));
			}
			b.highlight = Common.Sprite("Highlight", go.transform, "Highlight").gameObject;
			b.highlight.SetActive(false);
			return b;
		}
	}
}
