// The menu's shop: power-ups, outfits (garms), horns, vision and accessory items, coin packs with the purchase
// window, the bank, and the shop's goat with the outfit gear and items it shows.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// The shop's bank label, which the unlocks object (composed with the gallery) updates after a purchase too.
    internal static Text ShopBankText;

    static partial void TitleShop()
    {
        var shop = Build.Obj("Shop", ShopPanel, typeof(Shop)).GetComponent<Shop>();
        var go = shop.gameObject;
        shop.navButtonHighlights = Build.Many(4, i => Build.Obj("NavHighlight" + i, go));
        shop.navButtonHighlights.Skip(1).ToList().ForEach(h => h.SetActive(false));
        shop.bankButtonGO = Build.Obj("BankButton", go, typeof(Button));
        ShopBankText = shop.moniesText = Build.Text(shop.bankButtonGO, "Bank");

        // Power-ups: a row per power-up with its price and duration, and the chosen one's model, name and description.
        var power = shop.powerUpsSection = Build.Obj("PowerUps", go);
        shop.magnetGO = Build.Obj("MagnetModel", power);
        shop.superGO = Build.Obj("RampinJuiceModel", power);
        shop.magicHerbGO = Build.Obj("MagicHerbModel", power);
        shop.superGO.SetActive(false);
        shop.magicHerbGO.SetActive(false);
        shop.magnetText = Build.Text(power, "MagnetPrice");
        shop.superMagnamText = Build.Text(power, "RampinJuicePrice");
        shop.magicHerbText = Build.Text(power, "MagicHerbPrice");
        shop.magnetDetailText = Build.Text(power, "MagnetDuration");
        shop.superMagnamDetailText = Build.Text(power, "RampinJuiceDuration");
        shop.magicHerbDetailText = Build.Text(power, "MagicHerbDuration");
        shop.magnetFillBar = Build.Child<Image>(power, "MagnetBar");
        shop.superFillBar = Build.Child<Image>(power, "RampinJuiceBar");
        shop.magicHayFillBar = Build.Child<Image>(power, "MagicHerbBar");
        shop.powerUpNameText = Build.Text(power, "PowerUpName");
        shop.powerUpDescriptionText = Build.Text(power, "PowerUpDescription");

        // Outfits: a tile per outfit (green background, picture, padlock), the chosen one's texts and its price tag.
        var garms = shop.garbsSection = Build.Obj("Garms", go);
        const int garmCount = 17, hornCount = 12;
        shop.garmsGreenBG = Build.Many(garmCount, i => Build.Child<Image>(garms, "Garm" + i));
        shop.GarmsImageInline = shop.garmsGreenBG.Select(t => Build.Child<Image>(t.gameObject, "Picture")).ToArray();
        shop.garmsPadlocks = shop.garmsGreenBG.Select(t => Padlock(t.gameObject)).ToArray();
        shop.garmsTitle = Build.Text(garms, "GarmName");
        shop.garmsDetail = Build.Text(garms, "GarmDescription");
        shop.garmEffectText = Build.Text(garms, "GarmEffect");
        shop.costOfCostume = Build.Text(Build.Obj("GarmPriceTag", garms, typeof(Button)), "GarmPrice");
        shop.garmsGreenBGLockOut = Build.Child<Image>(garms, "GarmLockOut");
        shop.garmsGoat3DLockOut = Build.Child<RawImage>(garms, "GarmGoatView");

        // Items: horn tiles, vision and accessory tiles, the chosen item's texts and the horn price tag.
        var items = shop.itemsSection = Build.Obj("Items", go);
        shop.hornsImageOutline = Build.Many(hornCount, i => Build.Child<Image>(items, "Horn" + i));
        shop.hornsImageInline = shop.hornsImageOutline.Select(t => Build.Child<Image>(t.gameObject, "Picture")).ToArray();
        shop.hornsPadlocks = shop.hornsImageOutline.Select(t => Padlock(t.gameObject)).ToArray();
        shop.accessoriesImageOutline = Build.Many(3, i => Build.Child<Image>(items, "Accessory" + i));
        shop.itemsTitle = Build.Text(items, "ItemName");
        shop.itemsDetail = Build.Text(items, "ItemDescription");
        shop.hornEffectText = Build.Text(items, "HornEffect");
        shop.hornCostText = Build.Text(Build.Obj("HornPriceTag", items, typeof(Button)), "HornPrice");
        shop.hornsGreenBGLockOut = Build.Child<Image>(items, "HornLockOut");
        shop.hornsGoat3DLockOut = Build.Child<RawImage>(items, "HornGoatView");

        // Coin packs with their shop prices, and the purchase window (its clip and fade; the description inside it).
        var coins = shop.coinsSection = Build.Obj("Coins", go);
        shop.LocalisedPrices = Build.Many(7, i => Build.Text(Build.Obj("CoinPack" + i, coins, typeof(Button)), "Price"));
        var window = Build.Obj("PurchaseWindow", ShopPanel, typeof(Image), typeof(Animation), typeof(AnimateAlpha));
        shop.characterUnlockBoxAnimation = window.GetComponent<Animation>();
        Build.Clip(shop.characterUnlockBoxAnimation, "MENU_CharacterUnlock", 0.5f);
        shop.purchaseWindowAnimateAlpha = Fade(window);
        shop.puchaseDescriptionGO = Build.Obj("PurchaseDescription", window);
        shop.coinsPurchaseWindowTitle = Build.Text(shop.puchaseDescriptionGO, "Title");
        shop.coinsPurchaseWindowDescription = Build.Text(shop.puchaseDescriptionGO, "Description");
        shop.coinsPurchaseWindowButtonPrice = Build.Text(Build.Obj("BuyButton", shop.puchaseDescriptionGO, typeof(Button)), "Price");
        shop.puchaseDescriptionGO.SetActive(false);
        foreach (var s in new[] { garms, items, coins }) s.SetActive(false);

        shop.lockedItemTextColor = shop.lockedGarmHorn = new Color(0.36f, 0.36f, 0.36f);
        shop.lockedGarmHornBG = new Color(0.2f, 0.2f, 0.2f);
        shop.garmsGreenBGHightlightColor = new Color(0.4f, 0.8f, 0.3f);

        // The goat the shop dresses: outfit gear, horns, vision and accessory items (shown one at a time), unlock effects.
        var goat = Build.Obj("ShopGoat", (Transform)null, typeof(Rigidbody));
        shop.goatTransform = goat.transform;
        shop.goatRigidbodyCache = goat.GetComponent<Rigidbody>();
        shop.goatSpinAndLookAtHere = Build.Obj("LookAt", goat).transform;
        GameObject[] Models(string name, int n) { return Build.Many(n, i => { var m = Build.Obj(name + i, goat); m.SetActive(false); return m; }); }
        shop.garmGear = Models("GarmGear", 25);
        shop.horns = Models("HornModel", hornCount);
        shop.visionGOs = Models("VisionModel", 2);
        shop.accessoryGOs = Models("AccessoryModel", 3);
        shop.goatUnlockPFX = Build.Many(2, i => { var p = Build.Child<ParticleSystem>(goat, "UnlockSparkle" + i); p.gameObject.SetActive(false); return p; });
        shop.garmTextures = Build.Many(garmCount, i => new Texture { name = "GarmTexture" + i });
    }

    static GameObject Padlock(GameObject tile)
    {
        var p = Build.Obj("Padlock", tile);
        p.SetActive(false);
        return p;
    }

    /// A fade in (0) and out (1) of a window's background image.
    static AnimateAlpha Fade(GameObject window)
    {
        var a = window.GetComponent<AnimateAlpha>();
        a.imageToAnimateAlpha = window.GetComponent<Image>();
        a.delay = new[] { 0f, 0f };
        a.duration = new[] { 0.3f, 0.3f };
        a.startValue = new[] { 0f, 1f };
        a.endValue = new[] { 1f, 0f };
        return a;
    }
}
