// The store jobs (15, 16, 19) through the host: items, orbs, the shed tutorial, reset profile and debug level.
using System.Linq;
using UnityEngine;
using Xunit;
using E = EncryptionManager.EncryptedItems;

namespace Tests
{
	/// <summary>
	/// Store tests, run through the host from the main menu.
	/// </summary>
	public class MenuStoreTests : MenuWorld
	{
		/// <summary>
		/// The orbs are set in the menu before the store opens, so the store shows them from its
		/// first frame.
		/// </summary>
		static void ToStore(int orbs)
		{
			ToMenu();
			SetItem(E.ORBS, orbs);
			ToScene("Store Button", "Store");
		}

		[Fact]
		public void BuyingItemsSpendsOrbsAndRaisesTheirLevels()
		{
			ToStore(2000);
			Assert.Equal("2000", Text("Orbs Label"));
			Assert.Equal("Buy the shotgun with your orbs.", Text("Tutorial Text"));
			Run("click musket Button");
			// At musket level 1 the price is 250; after the purchase the item reads 2, shown as
			// "LEVEL 3", and the next price is 500.
			Assert.Equal("Buy Musket for 250 orbs?", Popup());
			Run("click Yes Button");
			Assert.Null(Popup());
			Assert.Equal(2, Item(E.MUSKET));
			Assert.Equal("1750", Text("Orbs Label"));
			Assert.Equal("LEVEL 3", Text("musket Button/Level"));
			Assert.Equal("500", Text("musket Button/Cost"));
			Run("click shotgun Button");
			Run("click Yes Button");
			Assert.Equal(1, Item(E.SHOTGUN));
			// Buying the shotgun stores TutorialShotgun 1, the value Job11 sets by hand to ask for
			// the shotgun tutorial.
			Assert.Equal(1, PlayerPrefs.GetInt("TutorialShotgun"));
			Assert.False(Active("Tutorial Text"));
			// Not enough orbs: nothing is bought.
			Run("click alien gun Button");
			Assert.Equal("Not enough orbs.", Popup());
			Assert.False(Active("Yes Button"));
			Run("click OK Button");
			Assert.Equal(0, Item(E.RAYGUN));
			Run("click Soundwave Button");
			Run("click Yes Button");
			// The two starter soundwaves plus one pack of five make 7; 1750 − 650 = 1100 orbs went
			// on the shotgun and that pack together.
			Assert.Equal(7, Item(E.SOUNDWAVE));
			Assert.Equal("7 Owned", Text("Soundwave Button/Level"));
			Assert.Equal(650, Item(E.ORBS));
			// The description shows on "?" and a click on the item closes it instead of buying.
			Run("click Repair Info Button");
			Assert.True(Active("Repair Button/Description"));
			Run("click Repair Button");
			Assert.False(Active("Repair Button/Description"));
			Assert.Null(Popup());
			Run("click Scroll Right");
			Assert.Equal(0.5f, GameObject.Find("Scrollbar").GetComponent<UIScrollBar>().scrollValue);
			ToScene("Back Button", "MainMenu");
			Assert.Equal(650, Item(E.ORBS));
			Assert.Empty(World.Errors);
		}

		[Fact]
		public void TheStoreRefusesMaxLevelsAndFullConsumablesAndPricesByLevel()
		{
			ToMenu();
			// Musket level 8 is the top, infuriate 95 counts as full, and defenses 2 is shown as
			// "LEVEL 3" at 2000.
			SetItem(E.MUSKET, 8);
			SetItem(E.DEFENSES, 2);
			SetItem(E.INFURIATE, 95);
			ToStore(5000);
			Assert.Equal("MAX LEVEL", Text("musket Button/Level"));
			Run("click musket Button");
			Assert.Equal("Max Level", Popup());
			Assert.Equal("LEVEL 3", Text("PorchLevel Button/Level"));
			Assert.Equal("2000", Text("PorchLevel Button/Cost"));
			Run("click Infuriate Button");
			Assert.Equal("You have the most of this item.", Popup());
			// The All and Random packs are refused as well, while infuriate is full.
			Run("click All Button");
			Assert.Equal("You have the most of this item.", Popup());
			Run("click Random Button");
			Assert.Equal("You have the most of this item.", Popup());
			Run("click OK Button");
			SetItem(E.INFURIATE, 0);
			Run("click All Button");
			Run("click Yes Button");
			// All adds five of each: the soundwave and cane time starter pairs become 7, and
			// infuriate goes from 0 to 5.
			Assert.Equal(new[] { 7, 7, 5 }, new[] { Item(E.SOUNDWAVE), Item(E.CANETIME), Item(E.INFURIATE) });
			Run("click Random Button");
			Run("click Yes Button");
			// Random adds five more in total: 7 + 7 + 5 = 19, plus 5 makes 24.
			Assert.Equal(24, Item(E.SOUNDWAVE) + Item(E.CANETIME) + Item(E.INFURIATE));
			// 5000 − 250 − 80 = 4670: the All and Random packs' prices.
			Assert.Equal(5000 - 250 - 80, Item(E.ORBS));
			Run("click PorchLevel Button");
			Run("click Yes Button");
			Assert.Equal(3, Item(E.DEFENSES));
			Assert.Equal(5000 - 250 - 80 - 2000, Item(E.ORBS));
			// Escape goes back to the menu.
			Run("key Escape");
			Run("wait 1");
			Assert.Equal("MainMenu", Application.loadedLevelName);
			Assert.Empty(World.Errors);
		}

		[Fact]
		public void OrbsAreFreeOnceAndOtherwiseBoughtOnlyWhenTheBillingPays()
		{
			ToStore(0);
			Assert.Equal("Need more orbs? Get them here.", Text("Tutorial Text"));
			// Two frames pass before the orbs page is opened.
			Run("frames 2");
			Run("click Toggle Button");
			// Each pack shows its own price, as the store configures it.
			Assert.Equal(new[] { "$0.99", "$1.99", "$3.99", "$7.99", "$2.99" }, new[] { "orbs1", "orbs2", "orbs3", "orbs4", "orbDoubler" }.Select(k => Text(k + " Button/Price")));
			Assert.Equal("Get Orbs", Text("Toggle Button/Label"));
			Assert.Equal("Some orbs are free!", Text("Tutorial Text"));
			Assert.True(Active("orbs0 Button/Highlight"));
			Run("click orbs0 Button");
			Assert.Equal(500, Item(E.ORBS));
			Assert.Equal("500", Text("Orbs Label"));
			Assert.Equal("Claimed", Text("orbs0 Button/Status"));
			// Once claimed, the free pack's collider is disabled, so it cannot be clicked again.
			Assert.False(GameObject.Find("orbs0 Button").GetComponent<Collider>().enabled);
			// The billing stand-in answers unpaid: an error, no orbs.
			Run("click orbs1 Button");
			Run("frames 2");
			Assert.Equal("Error: Unable to buy item ", Popup());
			Run("click OK Button");
			Assert.Equal(500, Item(E.ORBS));
			// Marking the pack paid beforehand lets the billing answer succeed: 500 + 2500 = 3000
			// orbs.
			GoogleIAB.MarkPaidForTest("orbs2");
			Run("click orbs2 Button");
			Run("frames 2");
			Assert.Null(Popup());
			Assert.Equal(3000, Item(E.ORBS));
			Assert.Equal("3000", Text("Orbs Label"));
			// With no connection the store refuses before billing is asked; reachability is
			// restored before the popup is closed.
			Run("set reachability NotReachable");
			Run("click orbs3 Button");
			Assert.Equal("Error: No internet connection.", Popup());
			Run("set reachability ReachableViaLocalAreaNetwork");
			Run("click OK Button");
			// The free orbs are gone on the next visit.
			ToScene("Back Button", "MainMenu");
			Assert.Equal(3000, Item(E.ORBS));
			ToScene("Store Button", "Store");
			// On the next visit the free pack's button no longer exists.
			Assert.Null(GameObject.Find("orbs0 Button"));
			Assert.Empty(World.Errors);
		}

		[Fact]
		public void ThePaidDoublerIsSavedEncryptedAndRestoredFromTheInventory()
		{
			ToStore(0);
			// Marked paid before the page opens, so the doubler purchase succeeds.
			GoogleIAB.MarkPaidForTest("orbdoubler");
			Run("frames 2");
			Run("click Toggle Button");
			Run("click orbDoubler Button");
			Run("frames 2");
			Assert.Equal(1, Item(E.DOUBLER));
			Assert.Equal("Purchased", Text("orbDoubler Button/Status"));
			// Saved data without it (a new install): the next visit restores it from the billing's inventory.
			ToScene("Back Button", "MainMenu");
			// Clears the stored doubler, so the 1 checked at the end can only come from the
			// billing inventory.
			SetItem(E.DOUBLER, 0);
			ToScene("Store Button", "Store");
			// Three frames give the store time to read the inventory before the orbs page opens.
			Run("frames 3");
			Run("click Toggle Button");
			Assert.Equal("Purchased", Text("orbDoubler Button/Status"));
			Assert.False(GameObject.Find("orbDoubler Button").GetComponent<Collider>().enabled);
			ToScene("Back Button", "MainMenu");
			Assert.Equal(1, Item(E.DOUBLER));
			Assert.Empty(World.Errors);
		}

		[Fact]
		public void AStoreLoadedWithoutTheMenuStillSells()
		{
			// Loaded straight from the intro: no metric manager (the menu makes it), no device ID.
			SetItem(E.ORBS, 300);
			Run("load Store");
			Run("click Soundwave Button");
			Run("click Yes Button");
			Assert.Null(Popup());
			Assert.Equal("5 Owned", Text("Soundwave Button/Level"));
			Assert.Equal(200, Item(E.ORBS));
			Assert.Empty(World.Errors);
		}

		[Fact]
		public void DebugLevelDownAndResetProfileChangeTheSavedItems()
		{
			ToMenu();
			SetItem(E.MUSKET, 3);
			SetItem(E.SOUNDWAVE, 9);
			ToStore(700);
			Run("frames 1");
			Assert.Equal("Decrease musket lvl", Text("Decrease Musket Button/Label"));
			// Two decreases take the musket from 3 to 1, where the label changes and a third click
			// leaves it at 1.
			Run("click Decrease Musket Button");
			Run("click Decrease Musket Button");
			Assert.Equal(1, Item(E.MUSKET));
			Assert.Equal("Can't decrease musket lvl", Text("Decrease Musket Button/Label"));
			Run("click Decrease Musket Button");
			Assert.Equal(1, Item(E.MUSKET));
			// Resetting the profile clears orbs and the shed tutorial flag, and the menu then
			// gives the starter soundwaves again.
			Run("click Reset Profile Button");
			ToScene("Back Button", "MainMenu");
			// A fresh profile: no orbs, the starter pack again.
			Assert.Equal(0, Item(E.ORBS));
			Assert.Equal(2, Item(E.SOUNDWAVE));
			Assert.False(PlayerPrefs.HasKey("TutorialShed2"));
			Assert.Empty(World.Errors);
		}
	}
}
