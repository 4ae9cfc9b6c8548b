// The unlocks object of both scenes, and the menu's gallery: 42 characters with a turntable for the viewed one,
// 18 areas, the stats list, the unlock box shared by gallery, shop and night mode, and the new-unlock window.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Every per-character array (tiles, stats rows, reference sprites, turntable models) is sized
    /// by this one count and built in the same index order, so index i means the same character in
    /// each of them.
    /// </summary>
    const int CharacterCount = 42;
    /// <summary>
    /// Builds a bare unlocks object at the scene root with no references set; TitleGallery builds
    /// and wires its own one under GalleryPanel.
    /// </summary>
    static partial void GalleryUnlocks()
    {
        Build.Obj("GalleryUnlockedItems", (Transform)null, typeof(GalleryUnlockedItems));
    }

    /// <summary>
    /// TitleGallery reads GalleryPanel, MenuCanvas and ShopBankText, so TitleMenu and TitleShop
    /// must have run first; otherwise those fields are still null when they are read here.
    /// </summary>
    static partial void TitleGallery()
    {
        var g = Build.Obj("GalleryMenu", GalleryPanel, typeof(GalleryMenu), typeof(MansCharacterDetails), typeof(AreaDetails));
        var menu = g.GetComponent<GalleryMenu>();
        menu._UICanvas = Build.Obj("GalleryView", GalleryPanel, typeof(Animation));
        Build.Clip(menu._UICanvas.GetComponent<Animation>(), "GalleryIn", 0.4f);
        menu.charactersHighLightNav = Build.Obj("CharactersNav", g);
        menu.areasHighLightNav = Build.Obj("AreasNav", g);
        menu.statsHighLightNav = Build.Obj("StatsNav", g);
        menu.challengesHighLightNav = Build.Obj("ChallengesNav", g);

        // Characters: a tile per character (background, picture, a padlock from the fifth on) and the viewed one's details.
        var chars = menu.charactersScreen = Build.Obj("Characters", g);
        // Tiles are named Character0 to Character41, and characterSprites is built from them in
        // the same order, so characterGreenBGs[i] and characterSprites[i] belong to the same tile.
        menu.characterGreenBGs = Build.Many(CharacterCount, i => Build.Child<Image>(chars, "Character" + i));
        menu.characterSprites = menu.characterGreenBGs.Select(t => Build.Child<Image>(t.gameObject, "Picture")).ToArray();
        // Skip(4) leaves tiles 0 to 3 without a padlock, so this array has 38 entries and
        // charPadlocks[k] belongs to character k + 4, not character k.
        var charPadlocks = menu.characterGreenBGs.Skip(4).Select(t => Padlock(t.gameObject)).ToArray();
        menu.selectRenderImage = Build.Child<RawImage>(chars, "CharacterView");
        menu.selectRenderImageGreenBG = Build.Child<Image>(chars, "CharacterViewBG");
        menu.charName = Build.Text(chars, "CharacterName");
        menu.charDescription = Build.Text(chars, "CharacterDescription");
        menu.charPoints = Build.Text(chars, "CharacterPoints");
        menu.charUnlockDescription = Build.Text(chars, "UnlockTask");
        menu.charUnlockBonusTitle = Build.Text(chars, "UnlockBonusTitle");
        menu.charUnlockBonusAmount = Build.Text(chars, "UnlockBonus");

        // Areas: a tile per area (a padlock from the fifth on) and the viewed area's picture, details and unlock bar.
        var areas = menu.areasScreen = Build.Obj("Areas", g);
        menu.areasAllImages = Build.Many(AreaCount, i => Build.Child<Image>(areas, "Area" + i));
        // The same offset holds for areas: areaPadlocks has AreaCount − 4 entries, and
        // areaPadlocks[k] sits on tile Area(k + 4).
        menu.areaPadlocks = menu.areasAllImages.Skip(4).Select(t => Padlock(t.gameObject)).ToArray();
        // These sprites are blank and carry only a name from AreaSceneName(i), so sprite i lines
        // up with tile i.
        menu.areasAllSprites = Build.Many(AreaCount, i => new Sprite { name = AreaSceneName(i) });
        menu.selectedAreaImageLarge = Build.Child<Image>(areas, "AreaView");
        menu.areaName = Build.Text(areas, "AreaName");
        menu.areaDescription = Build.Text(areas, "AreaDescription");
        menu.coinsSpawnRate = Build.Text(areas, "CoinsRate");
        menu.mansSpawnRate = Build.Text(areas, "PeopleRate");
        menu.areaPriceText = Build.Text(areas, "AreaPrice");
        menu.areaUnlockProgressBar = Build.Obj("AreaUnlockBar", areas);
        menu.areaUnlockBarFill = Build.Child<Image>(menu.areaUnlockProgressBar, "Fill");
        menu.areaUnlockBarText = Build.Text(menu.areaUnlockProgressBar, "Progress");
        menu.pageNumber = Build.Text(areas, "Page");
        // This is the same grey as the locked character colours set near the end, so locked areas
        // and locked characters look alike.
        menu.lockedAreaColor = new Color(0.36f, 0.36f, 0.36f);

        // Stats: a row per character (picture, unlock bar with its task, times bucked, name) in a list.
        var stats = menu.statsScreen = Build.Obj("Stats", g);
        // The grid layout and the sorter sit on the same List object, so the sorter's rows are
        // this grid's children.
        var list = Build.Obj("List", stats, typeof(GridLayoutGroup), typeof(GalleryStatsSorter));
        menu.layoutGroup = list.GetComponent<GridLayoutGroup>();
        var sorter = list.GetComponent<GalleryStatsSorter>();
        // Rows are built before the blank space and the title, so those two come after all 42 rows
        // in the list's child order; each sorter array below is built from these rows in order, so
        // index i is character i throughout.
        sorter.allCharacterGOs = Build.Many(CharacterCount, i => Build.Obj("Row" + i, list));
        sorter.allCharacterSprites = sorter.allCharacterGOs.Select(r => Build.Child<Image>(r, "Picture")).ToArray();
        sorter.allCharacterBarGOs = sorter.allCharacterGOs.Select(r => Build.Obj("UnlockBar", r)).ToArray();
        sorter.allCharacterFillAmount = sorter.allCharacterBarGOs.Select(b => Build.Child<Image>(b, "Fill")).ToArray();
        sorter.allCharacterUnlockTasks = sorter.allCharacterBarGOs.Select(b => Build.Text(b, "Task")).ToArray();
        sorter.allCharacterBuckAmount = sorter.allCharacterGOs.Select(r => Build.Text(r, "TimesBucked")).ToArray();
        sorter.allCharacterName = sorter.allCharacterGOs.Select(r => Build.Text(r, "Name")).ToArray();
        // These reference sprites are blank and carry only a name, Character0 to Character41,
        // matching the row index.
        sorter.allCharSpritesReference = Build.Many(CharacterCount, i => new Sprite { name = "Character" + i });
        sorter.blankSpaceGO = Build.Obj("BlankSpace", list);
        sorter.peopleBuckedTitleGO = Build.Text(list, "PeopleBuckedTitle", "PEOPLE BUCKED").gameObject;
        menu.challengesScreen = Build.Obj("Challenges", g);
        // The characters screen and its nav highlight are left out of this list, so the gallery
        // opens on the character view.
        foreach (var s in new[] { areas, stats, menu.challengesScreen, menu.areasHighLightNav, menu.statsHighLightNav, menu.challengesHighLightNav }) s.SetActive(false);

        // The viewed character stands on a turntable the player turns with a finger.
        var stage = Build.Obj("GalleryStage", (Transform)null, typeof(Rigidbody), typeof(Rotate3DModel));
        // The turntable's Rotate3DModel is given the stage's own Rigidbody.
        stage.GetComponent<Rotate3DModel>().goatRigidbodyCache = stage.GetComponent<Rigidbody>();
        // Every model starts inactive, so no character is shown until something activates one.
        menu.allCharacters = Build.Many(CharacterCount, i => { var m = Build.Obj("GalleryCharacter" + i, stage); m.SetActive(false); return m; });
        Build.Obj("Spotlight", stage, typeof(GallerySpin));

        // The unlock box: what a locked item needs or costs, the buy panel with the bank, the not-enough-coins note.
        var box = Build.Obj("UnlockBox", MenuCanvas, typeof(Image), typeof(Animation), typeof(AnimateAlpha));
        // The unlocks object and the menu hold references to each other, set on the next two
        // lines.
        var u = Build.Obj("GalleryUnlockedItems", GalleryPanel, typeof(GalleryUnlockedItems)).GetComponent<GalleryUnlockedItems>();
        menu.galleryUnlockedItemsCache = u;
        u.galleryMenuScriptCache = menu;
        u.galleryStatsSorter = sorter;
        // This passes on the four-tile offset: padlock k is character k + 4.
        u.characterPadlocks = charPadlocks;
        u.bankText1 = ShopBankText;
        u.characterUnlockBoxAnimation = box.GetComponent<Animation>();
        Build.Clip(u.characterUnlockBoxAnimation, "MENU_CharacterUnlock", 0.5f);
        // Fade fades the box's Image in from alpha 0 to 1 and out from 1 to 0, each over 0.3 s
        // with no delay.
        u.animateAlpha = Fade(box);
        u.unlockboxBGImage = box.GetComponent<Image>();
        u.unlockBoxDescription = Build.Text(box, "Description");
        u.unlockBoxCurrentProgress = Build.Text(box, "Progress");
        u.unlockBoxVideosToUnlock = Build.Text(box, "Videos");
        u.fillBar = Build.Obj("ProgressBar", box);
        u.unlockBoxFillBar = Build.Child<Image>(u.fillBar, "Fill");
        u.lockedCharacterBuy = Build.Obj("Buy", box);
        u.unlockBoxCostToUnlock = Build.Text(u.lockedCharacterBuy, "Cost");
        u.unlockBoxBankText = Build.Text(u.lockedCharacterBuy, "Bank");
        u.lockedCharacterBuyButton = Build.Child<Button>(u.lockedCharacterBuy, "BuyButton");
        // The buy panel and the not-enough-coins note both start hidden.
        u.lockedCharacterBuyButton.onClick.AddListener(u.BuyLockedCharacter);
        u.lockedCharacterBuy.SetActive(false);
        u.notEnoughCashBrah = Build.Obj("NotEnoughCoins", box);
        Build.Text(u.notEnoughCashBrah, "Message", "Not enough coins");
        u.notEnoughCashBrah.SetActive(false);

        // The window that presents a newly bought character.
        u.unlockedNewCharacterWindow = Build.Obj("NewUnlockWindow", MenuCanvas, typeof(Animation));
        u.unlockedNewCharacterWindowAnimation = u.unlockedNewCharacterWindow.GetComponent<Animation>();
        Build.Clip(u.unlockedNewCharacterWindowAnimation, "UICharUnlocked", 0.5f);
        u.unlockedCharacterName = Build.Text(u.unlockedNewCharacterWindow, "Name");
        u.unlockedCharacterDescription = Build.Text(u.unlockedNewCharacterWindow, "Description");
        u.newUnlockedCharacterDismissWindowButton = Build.Child<Button>(u.unlockedNewCharacterWindow, "OK");
        // The OK button always passes false.
        u.newUnlockedCharacterDismissWindowButton.onClick.AddListener(() => u.AcceptAndCloseNewUnlock(false));
        u.unlockedNewCharacterWindow.SetActive(false);

        // A chained assignment gives all three fields the same grey; Color is a struct, so each
        // field holds its own copy and changing one leaves the others as they are.
        u.lockedCharColor = u.lockedCharBG = u.lockedGreenBG = new Color(0.36f, 0.36f, 0.36f);
        u.notLockedCharBG = Color.white;
        u.highlightCharacterSelected = new Color(0.4f, 0.8f, 0.3f);
        u.highlightLOCKEDCharacter = new Color(0.6f, 0.6f, 0.6f);

        // The character list reads the unlocks in its Awake.
        Build.Obj("InitialiseAllCharacters", GalleryPanel, typeof(InitialiseAllCharacters));
    }
}
