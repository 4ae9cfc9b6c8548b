// The shop: power-up upgrades, outfits and horns bought with coins, vision and accessory items, in-app purchases.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Buys shop items with coins and checks the coins bank, on-screen text and the saved values the
/// game reads in later runs. BootWithCoins saves a bank amount through the game's own money saving,
/// then reboots on the same save directory. Each test therefore starts in a later session holding
/// that money. Tests call shop methods through Harness.Do and read Text objects by name and saved
/// keys through EncryptionTelsavan and PlayerPrefs. Several tests reboot the returned directory to
/// check that a purchase persisted.
/// </summary>
public class ShopTests
{
    /// A later run of the game with the given coins in the bank, saved the way the game saves its money.
    internal static string BootWithCoins(int coins, string dir = null)
    {
        // The first Boot returns its save directory. The second Boot reuses it, so the new session
        // loads the money saved here.
        dir = Harness.Boot(dir);
        GameStatsOverall._thisGameStats.SpoolReturnType = coins;
        GameStatsOverall._thisGameStats.SaveMoneyUpdate();
        // The prefs are flushed before the reboot so the saved bank is on disk when the game loads
        // again.
        PlayerPrefs.Save();
        Harness.Boot(dir);
        return dir;
    }

    /// <summary>
    /// The first Text with that name is used. First throws if none exists.
    /// </summary>
    internal static string Text(string name) { return Object.FindObjectsOfType<Text>().First(t => t.name == name).text; }
    /// <summary>
    /// Bank reads the saved total, not the on-screen label, so it shows what persists.
    /// </summary>
    static int Bank { get { return EncryptionTelsavan._thisEncryption.FetchTheValue("totalCoinsEarned", false); } }
    static float Saved(string key) { return EncryptionTelsavan._thisEncryption.FetchValueFloatLowEncryption(key); }
    static int SavedInt(string key) { return EncryptionTelsavan._thisEncryption.FetchValueLowEncryption(key); }
    /// <summary>
    /// GameObject.Find only returns active objects, so this checks that the object is present and
    /// active.
    /// </summary>
    static bool Active(string name) { return GameObject.Find(name) != null; }

    [Fact]
    public void J8_PowerUpUpgrade_TakesCoinsSavesLevelAndDuration_TooFewCoinsBuysNothing()
    {
        var dir = BootWithCoins(250);
        // Engine.Invoke calls the menu button's handler on the Shop button, as a press would.
        Engine.Invoke(Object.FindObjectsOfType<ButtonEnums>().First(b => b.name == "Shop"), "MenuButtonPressed");
        Harness.Do("wait 1", "call Shop.NavButtonPressed 0", "call Shop.DisplayAppropriatePowerUp 1");
        Assert.Equal("Rampin' Juice", Text("PowerUpName"));
        Assert.True(Active("RampinJuiceModel") && !Active("MagnetModel"));
        Assert.Equal("$200", Text("RampinJuicePrice"));

        Harness.Do("call Shop.PowerUpsBuy 1");
        // Buying at $200 from a bank of 250 leaves 50.
        Assert.Equal("50", Text("Bank"));
        Assert.Equal("$450", Text("RampinJuicePrice"));
        Assert.Equal("EXTEND MAGNAM SUPER DRINK DURATION TO 6 SECONDS", Text("RampinJuiceDuration"));
        Assert.Equal(1, PlayerPrefs.GetInt("PowerSuperUpdgrade"));
        Assert.Equal(5f, Saved("MagnamTimer"));

        // A second buy at $450 with 50 coins changes neither the saved bank nor the upgrade level.
        Harness.Do("call Shop.PowerUpsBuy 1");
        Assert.Equal(50, Bank);
        Assert.Equal(1, PlayerPrefs.GetInt("PowerSuperUpdgrade"));

        Assert.DoesNotContain("Exception", Harness.Log.ToString());
        // After a reboot, the label and next price still show the purchase.
        Harness.Boot(dir);
        Assert.Equal("50", Text("Bank"));
        Assert.Equal("$450", Text("RampinJuicePrice"));
    }

    [Fact]
    public void J9_Outfit_BoughtWithCoins_IsEquippedAndItsEffectSavedForTheRun()
    {
        var dir = BootWithCoins(600);
        Harness.Do("call Shop.NavButtonPressed 1", "call Shop.GarmsSelected 10");
        Assert.Equal("Track", Text("GarmName"));
        Assert.Equal("$500", Text("GarmPrice"));
        // IllegalItemSelected is true while an outfit that is not owned is selected.
        Assert.True(Harness.Live<Shop>().IllegalItemSelected());

        Harness.Do("call Shop.BuyButtonGarms");
        Assert.Equal("Unlock Track", Text("Description"));
        // The progress text shows the bank against the price before confirming.
        Assert.Equal("600 / 500", Text("Progress"));
        // The purchase is confirmed through GalleryUnlockedItems. 600 minus 500 leaves 100.
        Harness.Do("wait 0.6", "call GalleryUnlockedItems.BuyLockedCharacter", "wait 0.6");
        Assert.Equal("100", Text("Bank"));
        Assert.False(Active("GarmPriceTag"));
        Assert.False(Harness.Live<Shop>().IllegalItemSelected());
        Assert.Equal(10, SaveAndLoadItemsChosen.GarmChosen);
        // Equipping this outfit saves its drink bonus of 2 for the next run.
        Assert.Equal(2, SavedInt("MagnamBonus"));
        Assert.Equal(100, Bank);
        Assert.DoesNotContain("Exception", Harness.Log.ToString());

        Harness.Boot(dir);
        Harness.Do("call Shop.NavButtonPressed 1");
        Assert.Equal("Track", Text("GarmName"));
        Assert.False(Active("GarmPriceTag"));
        Assert.Equal(72, SavedInt("GarmUnlocked10"));
    }

    [Fact]
    public void J10_Horn_BoughtWithCoins_IsEquippedAndTheRunUsesItsPower()
    {
        var dir = BootWithCoins(200);
        Harness.Do("call Shop.NavButtonPressed 2", "call Shop.HornSelected 1");
        Assert.Equal("Average Horns", Text("ItemName"));
        Assert.Equal("$150", Text("HornPrice"));
        Assert.True(Active("HornModel1"));

        // 200 minus the $150 horn leaves 50. The horn's buck percentage is saved as 10.
        Harness.Do("call Shop.BuyButtonHorns", "wait 0.6", "call GalleryUnlockedItems.BuyLockedCharacter", "wait 0.6");
        Assert.Equal("50", Text("Bank"));
        Assert.False(Active("HornPriceTag"));
        Assert.Equal(1, SaveAndLoadItemsChosen.HornChosen);
        Assert.Equal(10, SavedInt("BuckPercentage"));

        // The next horn costs more than the 50 left, so the shop shows the not-enough-coins notice
        // and the chosen horn stays 1.
        Harness.Do("call Shop.HornSelected 2", "call Shop.BuyButtonHorns", "wait 0.6", "call GalleryUnlockedItems.BuyLockedCharacter");
        Assert.True(Active("NotEnoughCoins"));
        Assert.Equal(50, Bank);
        Assert.Equal(1, SaveAndLoadItemsChosen.HornChosen);

        Harness.Boot(dir);
        Harness.PlayHard();
        Assert.Null(Harness.Live<Shop>());
        Assert.NotNull(Harness.Live<SaveAndLoadItemsChosen>());
        // A run in the next session reads the saved percentage into buckPower.
        Assert.Equal(10f, SaveAndLoadItemsChosen.buckPower);
    }

    [Fact]
    public void J11_VisionAndAccessoryItems_ShowWhenChosen()
    {
        Harness.Boot();
        Harness.Do("call Shop.NavButtonPressed 2", "call Shop.VisionSelected 0");
        Assert.Equal("Night Vision Goggles", Text("ItemName"));
        // Selecting a vision item shows only its model, hiding the other.
        Assert.True(Active("VisionModel0") && !Active("VisionModel1"));
        Harness.Do("call Shop.VisionSelected 1");
        Assert.Equal("Sun Glasses", Text("ItemName"));
        Assert.True(Active("VisionModel1") && !Active("VisionModel0"));

        Harness.Do("call Shop.AccessorySelected 2");
        Assert.Equal("Gold Watch", Text("ItemName"));
        Assert.True(Active("AccessoryModel2") && !Active("AccessoryModel0"));
        Assert.DoesNotContain("Exception", Harness.Log.ToString());
    }

    [Fact]
    public void J12_InAppPurchases_PricesShow_UnpaidPurchaseGrantsNothing_RestoreRestoresNothing()
    {
        var dir = BootWithCoins(10);
        Harness.Do("call Shop.NavButtonPressed 3", "call Shop.SetLocalisedShopPrices");
        var prices = Object.FindObjectsOfType<Text>().Where(t => t.name == "Price" && t.transform.parent.name.StartsWith("CoinPack")).Select(t => t.text).ToList();
        // The seven coin-pack prices are listed in the order the objects are found.
        Assert.Equal(new[] { "£1.49", "£3.99", "£7.99", "£14.99", "£1.99", "£0.79", "£3.99" }, prices);

        Harness.Do("call Shop.PurchaseItem 1");
        Assert.True(Active("PurchaseDescription"));
        Assert.Equal("Cash Man", Text("Title"));
        Assert.Equal("Adds 15,000 coins to your stash", Text("Description"));
        // An unpaid purchase shows the problem message and adds no coins.
        Harness.Do("wait 0.6", "call Shop.UnibillerPurchaseItemNow");
        Assert.Equal("There seems to be a problem with this purchase. Please try again.", MessageBoxPlayer.instance.MessageBox1Label.text);
        Assert.Equal(10, Bank);

        Harness.Do("wait 0.6", "call Shop.RestorePurchases");
        Assert.Equal("Your transactions have/has been restored.", MessageBoxPlayer.instance.MessageBox1Label.text);
        // Restoring grants none of the saved unlocks checked here.
        Assert.Equal(0, SavedInt("ReklarGtti"));
        Assert.Equal(0, SavedInt("DebugStats"));
        Assert.Equal(0, SavedInt("CharUnlocked40"));

        Harness.Do("call Shop.ClosePurchaseWindowDescription", "wait 1.6");
        Assert.False(Active("PurchaseDescription"));
        Assert.Equal(10, Bank);
        Assert.DoesNotContain("Exception", Harness.Log.ToString());
    }

    [Fact]
    public void Rules_LastUpgradeReachesMax_LockedOutfitIsOnlyPreviewed()
    {
        var dir = Harness.Boot();
        // The magnet upgrade level is set to 4 before the coins boot, so the next buy is the last
        // level.
        PlayerPrefs.SetInt("PowerMagnetUpdgrade", 4);
        PlayerPrefs.Save();
        BootWithCoins(5200, dir);
        Assert.Equal("$5000", Text("MagnetPrice"));
        // 5200 minus 5000 leaves 200. The second buy at MAX changes nothing.
        Harness.Do("call Shop.PowerUpsBuy 0", "call Shop.PowerUpsBuy 0");
        Assert.Equal("MAX", Text("MagnetPrice"));
        Assert.Equal("MAGNET DURATION: 9 SECONDS", Text("MagnetDuration"));
        Assert.Equal(9f, Saved("MagnetTimer"));
        Assert.Equal(200, Bank);
        Assert.Equal(5, PlayerPrefs.GetInt("PowerMagnetUpdgrade"));

        Harness.Do("call Shop.NavButtonPressed 1", "call Shop.GarmsSelected 6");
        Assert.Equal("Police Goat", Text("GarmName"));
        // Selecting a locked outfit only previews it: the chosen outfit stays 0.
        Assert.Equal(0, SaveAndLoadItemsChosen.GarmChosen);
        Assert.True(Harness.Live<Shop>().IllegalItemSelected());
        Harness.Do("call Shop.NavButtonPressed 2");
        Assert.False(Harness.Live<Shop>().IllegalItemSelected());
        Assert.Equal(0, SaveAndLoadItemsChosen.GarmChosen);
        Harness.Do("call Shop.NavButtonPressed 1");
        // Returning to the outfit tab shows the equipped outfit again, not the preview.
        Assert.Equal("Sylvannus", Text("GarmName"));
    }
}
