// The start's scenes, composed in code the way the scene files would hold them: "Title" (the menu), "Main" (the run)
// and the pooled area scenes loaded into "Main". Objects whose Awake others read are made first.
using System;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    public const int AreaCount = 18;
    public static string AreaSceneName(int i) { return "Optimised Area " + (i + 1); }

    /// A fresh program: every scene registered, the menu opened and its first frame run.
    public static void Open()
    {
        Engine.Reset();
        Layers();
        Engine.RegisterScene("Title", () => Compose(TitleScene));
        Engine.RegisterScene("Main", () => Compose(MainScene));
        for (int i = 0; i < AreaCount; i++) { int n = i; Engine.RegisterScene(AreaSceneName(n), () => Compose(() => Area(n))); }
        Engine.LoadScene("Title");
        Engine.Step();
    }

    static void Layers()
    {
        LayerMask.SetName(0, "Default");
        LayerMask.SetName(5, "UI");
        LayerMask.SetName(8, "Mans");
        LayerMask.SetName(10, "Boundaries");
        LayerMask.SetName(11, "Goat");
        // Layer 9 stays unnamed: MandemsAI moves an impaled body's parts there, out of the goat's "MansRagdoll" branch.
        LayerMask.SetName(12, "MansRagdoll");
        // The project's collision matrix: the side barriers meet the goat's layer only, so people crossing the road
        // and the goat's magnet field pass them.
        for (int l = 0; l < 32; l++) Physics.IgnoreLayerCollision(10, l, l != 11);
    }

    static void Compose(Action build)
    {
        build();
        Wire.Fill();
    }

    /// The objects both scenes hold, in the order their Awakes must run: the save-key scheme, the lifetime stats, the level.
    static void SaveDataObjects()
    {
        Build.Obj("EncryptionTelsavan", (Transform)null, typeof(EncryptionTelsavan));
        Build.Obj("GameStatsOverall", (Transform)null, typeof(GameStatsOverall));
        Build.Obj("XP", (Transform)null, typeof(XP));
    }

    /// In the menu the unlocks (GalleryUnlockedItems, in the gallery) come after the menu's own objects: their Awake reads
    /// the game mode that Menu.Awake sets, their Start the scene number that LoadTransition.Start saves.
    static void TitleScene()
    {
        SaveDataObjects();
        TitleMenu();
        TitleShop();
        TitleGallery();
        TitleOnline();
        TitleLoadList();
    }

    /// In the run the unlocks come before what reads them (InitialiseAllCharacters, AreaSpawner, MansSpawner).
    static void MainScene()
    {
        SaveDataObjects();
        GalleryUnlocks();
        MainRun();
        People();
        PostGame();
        MainOnline();
    }

    // Each part of a scene is composed in its own file.
    static partial void TitleMenu();
    static partial void TitleShop();
    static partial void TitleGallery();
    static partial void TitleOnline();
    static partial void MainRun();
    static partial void People();
    static partial void PostGame();
    static partial void MainOnline();
    static partial void Area(int index);
    static partial void GalleryUnlocks();
    static partial void Scenery(GameObject area, int index);
}
