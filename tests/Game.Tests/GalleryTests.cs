// The gallery: characters and areas with their details, lock tasks and progress, buying with coins, the stats list.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Checks the gallery through menu calls: character and area details, lock tasks with their
/// progress, buying with coins and the lifetime stats list. Most tests boot a save seeded with
/// coins through ShopTests.BootWithCoins, call GalleryMenu and GalleryUnlockedItems methods by
/// name, and read the UI through the Text, Active and Row helpers. Purchases are checked against
/// the bank text and saved values, then a second boot on the same folder shows they persist.
/// </summary>
public class GalleryTests
{
    static string Text(string name) { return ShopTests.Text(name); }
    /// <summary>
    /// GameObject.Find skips inactive objects, so false means hidden or absent.
    /// </summary>
    static bool Active(string name) { return GameObject.Find(name) != null; }
    static int SavedInt(string key) { return EncryptionTelsavan._thisEncryption.FetchValueLowEncryption(key); }
    static Animation View { get { return GameObject.Find("GalleryView").GetComponent<Animation>(); } }
    /// A text of the stats list's row that shows the named character.
    static string Row(string character, string text)
    {
        // The row is the parent of the Name text showing the character; First throws if no visible
        // row shows it.
        var row = Object.FindObjectsOfType<Text>().First(t => t.name == "Name" && t.text == character).transform.parent;
        // Passing true includes inactive children, so hidden texts in the row are still read.
        return row.GetComponentsInChildren<Text>(true).First(t => t.name == text).text;
    }

    [Fact]
    public void J13_Characters_ShowDetailsOrLockTask_CoinCharacterBought_ModelTurns()
    {
        // 600 coins cover the 500-coin character with 100 left over.
        var dir = ShopTests.BootWithCoins(600);
        // After tabs 2 and then 1, the checks below expect the Characters panel and not Stats.
        Harness.Do("call GalleryMenu.Gallery", "call GalleryMenu.GalleryMenuButtonPressed 2", "call GalleryMenu.GalleryMenuButtonPressed 1");
        Assert.True(View.IsPlaying("GalleryIn"));
        Assert.True(Active("Characters") && !Active("Stats"));
        Assert.Equal("Sonny Holiday", Text("CharacterName"));
        Assert.True(Active("GalleryCharacter0"));

        // Character 5 is locked behind a task, so its box shows the task with 0 of 50 and no Buy
        // button.
        Harness.Do("call GalleryMenu.ViewCharacter 5", "call GalleryUnlockedItems.CheckUnlockStatusOfCharacter");
        Assert.Equal("LOCKED", Text("CharacterDescription"));
        Assert.Equal("Buck Pinky 50 times", Text("UnlockTask"));
        Assert.Equal("+25 coins", Text("UnlockBonus"));
        Assert.Equal("Buck Pinky 50 times", Text("Description"));
        Assert.Equal("0 / 50", Text("Progress"));
        Assert.False(Active("Buy"));

        Harness.Do("wait 0.6", "call GalleryMenu.ViewCharacter 20", "call GalleryUnlockedItems.CheckUnlockStatusOfCharacter");
        Assert.Equal("Unlock Lequisha Henry", Text("Description"));
        // Progress for a coin character is coins held over the price.
        Assert.Equal("600 / 500", Text("Progress"));
        Assert.Equal("$500", Text("Cost"));
        Harness.Do("wait 0.6", "call GalleryUnlockedItems.BuyLockedCharacter");
        Assert.True(Active("NewUnlockWindow"));
        Assert.Equal("Lequisha Henry", Text("Name"));
        // 100 is 600 minus the 500 paid.
        Assert.Equal("100", Text("Bank"));
        Assert.False(GameObject.Find("Character20").transform.Find("Padlock").gameObject.activeSelf);

        Harness.Do("call GalleryUnlockedItems.AcceptAndCloseNewUnlock false", "wait 1.1", "call GalleryMenu.ViewCharacter 20");
        Assert.False(Active("NewUnlockWindow"));
        Assert.NotEqual("LOCKED", Text("CharacterDescription"));
        // Only the model of the viewed character is shown.
        Assert.True(Active("GalleryCharacter20") && !Active("GalleryCharacter0"));

        var stage = GameObject.Find("GalleryStage").GetComponent<Rigidbody>();
        for (int i = 0; i < 6; i++)
        {
            float spin = stage.angularVelocity.y;
            Harness.Do("drag 40");
            // Each drag of 40 must lower the stage's y spin by more than 0.3.
            Assert.True(stage.angularVelocity.y < spin - 0.3f);
            // The finger is lifted: a swipe along the bottom after it leaves the model's spin alone.
            spin = stage.angularVelocity.y;
            Harness.Do(i % 2 == 0 ? "swipe left" : "swipe right");
            Assert.Equal(spin, stage.angularVelocity.y);
        }
        Assert.NotEqual(0f, stage.transform.eulerAngles.y);
        Harness.Do("call GalleryMenu.GalleryExitToMenu");
        // Exit plays GalleryIn backward at speed -1.
        Assert.Equal(-1f, View["GalleryIn"].speed);
        Assert.DoesNotContain("Exception", Harness.Log.ToString());

        Harness.Boot(dir);
        Assert.False(Harness.Live<GalleryUnlockedItems>().IsCharacterLocked(20));
        // A reboot on the same folder shows the unlock and the 100-coin balance were saved;
        // SpoolReturnType holds the coin count.
        Assert.Equal(100, GameStatsOverall._thisGameStats.SpoolReturnType);
    }

    [Fact]
    public void J14_Areas_ShowDetailsAndProgress_AnAreaIsBoughtWithCoins()
    {
        // 1200 coins pay for the 1000-coin area with 200 left over.
        var dir = ShopTests.BootWithCoins(1200);
        Harness.Do("wait 1", "call GalleryMenu.GalleryMenuButtonPressed 0");
        Assert.True(Active("Areas") && !Active("Characters"));
        Assert.Equal("Baa Baa Farm", Text("AreaName"));
        Assert.Equal("UNLOCKED FROM START", Text("Progress"));

        Harness.Do("call GalleryMenu.ViewArea 4", "call GalleryMenu.AreaSelected 4");
        Assert.Equal("Wilderness", Text("AreaName"));
        Assert.Equal("Run 0 / 1000m", Text("Progress"));
        Assert.Equal("LOW / MEDIUM", Text("CoinsRate") + " / " + Text("PeopleRate"));
        // The preview sprite is named after the area's scene.
        Assert.Equal(AreaName(4), GameObject.Find("AreaView").GetComponent<Image>().sprite.name);
        Assert.True(GameObject.Find("Area4").transform.Find("Padlock").gameObject.activeSelf);

        Harness.Do("call GalleryMenu.AreasBuyButtonPressed");
        Assert.Equal("Unlock Wilderness", Text("Description"));
        Assert.Equal("$1000", Text("Cost"));
        Harness.Do("wait 0.6", "call GalleryUnlockedItems.BuyLockedCharacter");
        Assert.Equal("200", Text("Bank"));
        Assert.Equal(72, SavedInt("AreaUnlocked4"));
        Assert.False(Active("AreaUnlockBar"));

        // Paging forward and back redraws the grid with the new padlock states.
        Harness.Do("call GalleryMenu.NextPage", "call GalleryMenu.PreviousPage");
        Assert.False(GameObject.Find("Area4").transform.Find("Padlock").gameObject.activeSelf);
        Assert.True(GameObject.Find("Area5").transform.Find("Padlock").gameObject.activeSelf);
        Assert.Equal(AreaName(17), GameObject.Find("Area17").GetComponent<Image>().sprite.name);

        // With 200 coins left, the buy for area 5 leaves it locked and the balance unchanged.
        Harness.Do("wait 0.6", "call GalleryMenu.ViewArea 5", "call GalleryMenu.AreasBuyButtonPressed", "wait 0.6", "call GalleryUnlockedItems.BuyLockedCharacter");
        Assert.True(Harness.Live<GalleryUnlockedItems>().IsAreaLocked(5));
        Assert.Equal(200, GameStatsOverall._thisGameStats.SpoolReturnType);
        Assert.DoesNotContain("Exception", Harness.Log.ToString());

        Harness.Boot(dir);
        Assert.False(Harness.Live<GalleryUnlockedItems>().IsAreaLocked(4));
        Assert.Equal(200, GameStatsOverall._thisGameStats.SpoolReturnType);
    }

    /// <summary>
    /// Area images share their names with the area scene names.
    /// </summary>
    static string AreaName(int i) { return Scenes.AreaSceneName(i); }

    [Fact]
    public void J15_StatsList_ShowsSavedLifetimeStats()
    {
        var dir = Harness.Boot();
        var stats = GameStatsOverall._thisGameStats;
        stats.SonnyHoliday = 7;
        stats.Pinky = 3;
        stats.TotalMetresRun = 300;
        stats.TotalNumberOfPlays = 1;
        stats.SaveGameStats();
        // Play time is saved in seconds: 45 * 60 = 2700 shows as 0:45:00.
        EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION("TotalSecondsPlayed", 45 * 60);
        Harness.Boot(dir);
        Assert.Equal("0:45:00", Text("totalPlaytime"));
        // With one play, the average per try equals the total.
        Assert.Equal("0:45:00", Text("averageTimePerTry"));
        Harness.Do("call GalleryMenu.GalleryMenuButtonPressed 2");
        Assert.True(Active("Stats"));
        Assert.Equal("7", Row("Sonny Holiday", "TimesBucked"));
        Assert.Equal("3", Row("Pinky", "TimesBucked"));
        // Patrick Penfold's task counts Pinky bucks, here 3 of 50.
        Assert.Equal("Buck Pinky: 3 / 50", Row("Patrick Penfold", "Task"));
        Assert.Equal("Run metres: 300 / 5000", Row("Sylvester Stringvest", "Task"));
    }

    [Fact]
    public void Rules_OldSaveFlagsMigrate_UnlockedCharacterNeedsNoBox_TooFewCoinsBuysNoCharacter()
    {
        var dir = Harness.Boot();
        // Removing this flag makes the next boot read the plain PlayerPrefs unlock keys set below.
        PlayerPrefs.DeleteKey("GalleryUnlockedItemsOldSave");
        foreach (var k in new[] { "CharUnlocked0", "CharUnlocked1", "CharUnlocked2", "CharUnlocked3", "CharUnlocked25", "AreaUnlocked0", "AreaUnlocked6" }) PlayerPrefs.SetInt(k, 1);
        PlayerPrefs.Save();
        Harness.Boot(dir);
        var u = Harness.Live<GalleryUnlockedItems>();
        Assert.False(u.IsCharacterLocked(25) || u.IsCharacterLocked(3) || u.IsAreaLocked(6));
        Assert.True(u.IsCharacterLocked(4) && u.IsAreaLocked(1));
        // The count matches the five character flags set above.
        Assert.Equal(5, SavedInt("LoadCharacterCount"));

        Harness.Do("call GalleryMenu.ViewCharacter 25", "call GalleryUnlockedItems.CheckUnlockStatusOfCharacter");
        // An unlocked character's unlock box stays empty.
        Assert.Equal("", u.unlockBoxDescription.text);
        Assert.Equal("", Text("UnlockTask"));

        Harness.Do("call GalleryMenu.ViewCharacter 36", "call GalleryUnlockedItems.CheckUnlockStatusOfCharacter");
        // No coins were added, so progress toward the 1250 price is 0.
        Assert.Equal("0 / 1250", Text("Progress"));
        Harness.Do("wait 0.6", "call GalleryUnlockedItems.BuyLockedCharacter");
        Assert.True(Active("NotEnoughCoins"));
        Assert.False(Active("NewUnlockWindow"));
        // A failed buy shows NotEnoughCoins and leaves the character locked.
        Assert.True(u.IsCharacterLocked(36));
    }
}
