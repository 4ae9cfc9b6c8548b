// Bucking (J30) and scenery (J34) in a practice run: people and chickens are spawned from the game's pool the way the
// spawner does it and set in front of the goat; the world carries them into it.
using System.Linq;
using EZ_Pooling;
using UnityEngine;
using Xunit;

/// <summary>
/// Tests bucking and scenery in a practice run by driving the game with Harness command lines, then
/// checking live objects, the screen text and the run's counters. Run boots a fresh game, switches
/// the tutorial off, sets the horn and enters practice mode. Put takes a character from the
/// EZ_Pooling pool, gives it the group spawn type and places it relative to the goat, so the goat's
/// own movement brings the two together. Tests then wait briefly for physics, move the ragdoll
/// torso onto a target so it lands there as a flying body, and check scores, the combo metre and
/// component state.
/// </summary>
public class BuckingTests
{
    /// <summary>
    /// The getter reads References each time, so it always gives the goat of the current boot.
    /// </summary>
    static GameObject Goat { get { return References.goat; } }

    /// From the menu (tutorial switched off in the settings, the horn equipped as the shop does) into a practice run,
    /// past its intro when the spawners are wanted too.
    static void Run(SaveAndLoadItemsChosen.HORN_EFFECT horn = SaveAndLoadItemsChosen.HORN_EFFECT.NONE, int hornChosen = 0, string wait = "wait 1")
    {
        // Boot uses a new save folder and resets statics, so each test begins as a first run.
        Harness.Boot();
        Harness.Do("call ButtonEnums.MenuButtonPressed 2", "slide Tutorial 0");
        // Horn effect and horn index are written to the save class before the run loads; the
        // defaults NONE and 0 give a run with no horn effect.
        SaveAndLoadItemsChosen.Horn_Effect(horn);
        SaveAndLoadItemsChosen.HornChosen = hornChosen;
        Harness.Do("call Menu.BeingPractiseMode", "wait 1", wait);  // the loading transition, then the run
    }

    /// A character from the pool, standing in a group as the spawner places it, then set on the road ahead of the goat.
    static Transform Put(TypeOfMans.TypesOfMans type, float ahead = 3f, float side = 0f)
    {
        // FindObjectsOfTypeAll also returns assets, and IsAsset keeps only the prefab, not scene
        // copies; First throws if no prefab has that type.
        var prefab = Resources.FindObjectsOfTypeAll<TypeOfMans>().First(t => t.gameObject.IsAsset && t.mansType == type);
        // Spawning through the pool can hand back a recycled instance, which the recycling test
        // relies on.
        var man = EZ_PoolManager.Spawn(prefab.transform, Vector3.zero, Quaternion.identity);
        // People carry MandemsAI and chickens ChackinAI, each with its own spawn type enum;
        // anything without MandemsAI takes the else branch.
        if (man.GetComponent<MandemsAI>() != null) man.GetComponent<MandemsAI>().MansSpawnType = MandemsAI.MandemsSpawnType.GROUP_LEFT_0;
        else man.GetComponent<ChackinAI>().MansSpawnType = ChackinAI.MandemsSpawnType.GROUP_LEFT_0;
        // ahead is along z and side along x from the goat; the defaults put the character 3 units
        // straight ahead of it.
        man.position = Goat.transform.position + new Vector3(side, 0, ahead);
        return man;
    }

    /// <summary>
    /// The first ragdoll rigidbody serves as the torso; it reads MandemsAI, so tests only call it
    /// on people.
    /// </summary>
    static Transform Torso(Transform man) { return man.GetComponent<MandemsAI>().ragdollRigidbodies[0].transform; }

    [Fact]
    public void PersonAndChickenScorePointsTimesTheComboAndTheIceHornFreezesThem()
    {
        Run(SaveAndLoadItemsChosen.HORN_EFFECT.ICE, 9, "wait 3");
        var man = Put(TypeOfMans.TypesOfMans.SONNY_HOLIDAY);
        Harness.Do("wait 0.2");
        var ai = man.GetComponent<MandemsAI>();
        // Dead, scored, and frozen: the ice cube is shown and a zero high twist limit keeps the
        // first joint from twisting.
        Assert.Equal(MandemsAI.MandemsState.DEAD, ai.mandemsState);
        Assert.Contains(": +20", Harness.Screen());
        Assert.True(ai.iceCube.activeInHierarchy);
        Assert.Equal(0, ai.allCharacterJoints[0].highTwistLimit.limit);

        // The flying body comes down on the goat again: it scores again, at the raised combo.
        Harness.Do("wait 0.3");
        // Half a unit above the goat and 0.3 ahead, the torso falls onto it as a returning body.
        Torso(man).position = Goat.transform.position + new Vector3(0, 0.5f, 0.3f);
        Harness.Do("wait 0.1");
        // 40 is the first hit's 20 scored again at combo x2.
        Assert.Contains(": +40", Harness.Screen());
        Assert.Contains("ComboMetre: x2", Harness.Screen());

        Harness.Do("wait 0.5");
        var chicken = Put(TypeOfMans.TypesOfMans.CROSSY_CHICKEN);
        Harness.Do("wait 0.2");
        Assert.Equal(ChackinAI.MandemsState.DEAD, chicken.GetComponent<ChackinAI>().mandemsState);
        // 60 is the chicken's 20 at combo x3.
        Assert.Contains(": +60", Harness.Screen());
        Assert.Contains("ComboMetre: x3", Harness.Screen());
        Assert.True(chicken.GetComponent<ChackinAI>().iceCube.activeInHierarchy);
        Assert.Equal(0, chicken.GetComponent<ChackinAI>().allCharacterJoints[0].highTwistLimit.limit);
        // Two, not three: the rebuck of the same body is not counted again, while the person and
        // the chicken each count once.
        Assert.Equal(2, References.thisMansSpawner.TotalPeopleHit());
    }

    [Fact]
    public void TheIceHornFreezesInTheDrinksRampageToo()
    {
        Run(SaveAndLoadItemsChosen.HORN_EFFECT.ICE, 9, "wait 3");
        var man = Put(TypeOfMans.TypesOfMans.SONNY_HOLIDAY);
        // MagnamSuperEngage starts the rampage after the first hit, while the frozen body is still
        // in the air.
        Harness.Do("wait 0.2", "call UICurryGoat.MagnamSuperEngage", "wait 0.3");
        // The frozen body comes down on the raging goat and stays frozen; a person it bucks upright freezes.
        Torso(man).position = Goat.transform.position + new Vector3(0, 0.5f, 0.3f);
        Harness.Do("wait 0.1");
        Assert.Contains(": +40", Harness.Screen());
        Assert.True(man.GetComponent<MandemsAI>().iceCube.activeInHierarchy);
        var other = Put(TypeOfMans.TypesOfMans.VADO);
        Harness.Do("wait 0.2");
        Assert.Equal(MandemsAI.MandemsState.DEAD, other.GetComponent<MandemsAI>().mandemsState);
        Assert.True(other.GetComponent<MandemsAI>().iceCube.activeInHierarchy);
    }

    [Fact]
    public void FlyingBodiesBreakScenery_BarrelsExplode_PropsFly_BarriersHoldTheGoat()
    {
        Run(wait: "wait 3");
        var man = Put(TypeOfMans.TypesOfMans.PINKY);
        Harness.Do("wait 0.2");
        var stats = GameStatsOverall._thisGameStats;
        // The three break counters are summed beforehand so the check below holds whichever kind
        // this fence is.
        int broken = stats.BrokeWoodenFence + stats.BrokeMetalFence + stats.BrokeLadder;
        // The first fence-tagged FractureAI beyond z 10 is ahead of where the goat starts.
        var fence = Object.FindObjectsOfType<FractureAI>().First(f => f.CompareTag("Fence") && f.transform.position.z > 10);
        Torso(man).position = fence.transform.position + new Vector3(0, 1.5f, 0);
        Harness.Do("wait 0.1");
        Assert.False(fence.GetComponent<MeshRenderer>().enabled);
        // Each fractured piece must move up faster than 50 units a second; Assert.All also passes
        // on an empty list.
        Assert.All(fence._thisRigidbodyFractureParts, p => Assert.True(p.velocity.y > 50, "the pieces fly up"));
        // The score line is built from the fence's own PointsWorth rather than a fixed number.
        Assert.Contains(": +" + fence.objectPoints.PointsWorth, Harness.Screen());
        Assert.Equal(broken + 1, stats.BrokeWoodenFence + stats.BrokeMetalFence + stats.BrokeLadder);

        var barrel = Object.FindObjectsOfType<ExplodingObject>().First(b => b.transform.position.z > 10);
        // Put takes offsets from the goat, so the goat's position is subtracted to set the
        // bystander level with the barrel and 2 units to its side in x.
        var bystander = Put(TypeOfMans.TypesOfMans.BIGGA_D, barrel.transform.position.z - Goat.transform.position.z, barrel.transform.position.x + 2 - Goat.transform.position.x);
        Torso(man).position = barrel.transform.position + new Vector3(0, 0.8f, 0);
        Harness.Do("wait 0.1");
        Assert.True(barrel.explosionFX.activeSelf);
        // The torso lands on the barrel, not the bystander, so the bystander dies from the blast.
        Assert.Equal(MandemsAI.MandemsState.DEAD, bystander.GetComponent<MandemsAI>().mandemsState);

        // A kinematic prop is moved 2 units in front of the goat; the hit must make it dynamic and
        // push it forward in z.
        var prop = Object.FindObjectsOfType<HandleKinematic>().First(p => p.transform.position.z > 10).GetComponent<Rigidbody>();
        prop.transform.position = Goat.transform.position + new Vector3(0, 0, 2);
        Harness.Do("wait 0.2");
        Assert.False(prop.isKinematic);
        Assert.True(prop.velocity.z > 0);

        // Holding D pushes the goat sideways; the barrier must keep its x within 0 to 11.
        Harness.Do("key D 2");
        Assert.InRange(Goat.transform.position.x, 0f, 11f);
        // Only the goat is held: a person walking through the other barrier leaves it where it is.
        References.goatRigidbody.velocity = Vector3.zero;  // the goat at rest, no longer pressing on its barrier
        float x = Goat.transform.position.x;
        // Side -12 - x puts the walker at world x -12, level with the goat; with the goat at x 5
        // the offset is -17.
        var walker = Put(TypeOfMans.TypesOfMans.VIBES, 0, -12 - x);
        Harness.Do("wait 0.1");
        // Precision 1 compares to one decimal place.
        Assert.Equal(x, Goat.transform.position.x, 1);
    }

    [Fact]
    public void AFlyingPersonKnocksOverAChickenForDoubleItsWorthTimesTheCombo()
    {
        Run();
        var man = Put(TypeOfMans.TypesOfMans.SONNY_HOLIDAY);
        Harness.Do("wait 0.2");
        // Twenty ahead and 5 to the side keeps the chicken out of the goat's path, so only the
        // flying body reaches it.
        var chicken = Put(TypeOfMans.TypesOfMans.MISS_HEN, 20, 5);
        Torso(man).position = chicken.position + new Vector3(0, 1, 0);
        Harness.Do("wait 0.1");
        Assert.Equal(ChackinAI.MandemsState.DEAD, chicken.GetComponent<ChackinAI>().mandemsState);
        // 80 is the chicken's 20, doubled to 40, at the combo x2 raised by the first buck.
        Assert.Contains(": +80", Harness.Screen());
        Assert.Equal(2, References.thisMansSpawner.TotalPeopleHit());
    }

    [Fact]
    public void ABodyThatHasLeftTheRoadIsRecycledAndComesBackWhole()
    {
        Run();
        var man = Put(TypeOfMans.TypesOfMans.VADO);
        Harness.Do("wait 0.2");
        // A torso 120 units behind the origin has left the road, and the 0.6 wait gives the game
        // time to recycle it.
        Torso(man).position = new Vector3(0, 5, -120);
        Harness.Do("wait 0.6");
        // Inactive means despawned back to the pool.
        Assert.False(man.gameObject.activeSelf);

        var again = Put(TypeOfMans.TypesOfMans.VADO, 3);
        // Same instance: the pool hands back the recycled object.
        Assert.Same(man, again);
        Assert.Equal("Mandems", again.tag);
        Harness.Do("wait 0.2");
        Assert.Equal(MandemsAI.MandemsState.DEAD, again.GetComponent<MandemsAI>().mandemsState);
        // The torso lies between the goat's z and 10, near where it was put, so the ragdoll came
        // back with the body.
        Assert.InRange(Torso(again).position.z, Goat.transform.position.z, 10f);
        // A recycled body counts once for each time it is spawned and hit.
        Assert.Equal(2, References.thisMansSpawner.TotalPeopleHit());
    }

    [Fact]
    public void TheMidasHornPaysACoinOnTheFirstHitAndOneMoreOnARebuck()
    {
        Run(SaveAndLoadItemsChosen.HORN_EFFECT.MIDAS_TOUCH, 11);
        var man = Put(TypeOfMans.TypesOfMans.PATRICK);
        Harness.Do("wait 0.2");
        // The first hit pays one coin and launches exactly one coin object.
        Assert.Equal(1, UICurryGoat.coinsCollected);
        Assert.Single(Object.FindObjectsOfType<GoldCoinMidasTouchBounceAI>());
        // Two rebucks of the same body, each dropped after the body has flown; together they add
        // only one coin.
        for (int i = 0; i < 2; i++)
        {
            Harness.Do("wait 0.3");
            Torso(man).position = Goat.transform.position + new Vector3(0, 0.5f, 0.3f);
            Harness.Do("wait 0.1");
        }
        Assert.Equal(2, UICurryGoat.coinsCollected);
        Assert.Contains(": +60", Harness.Screen());

        // More people bucked than the six coins in flight: the oldest coin is sent again, and each pays.
        for (int i = 0; i < 7; i++)
        {
            Put(TypeOfMans.TypesOfMans.PATRICK, 1);
            Harness.Do("wait 0.2");
        }
        // Nine is the two earlier coins plus one for each of the seven new people.
        Assert.Equal(9, UICurryGoat.coinsCollected);
        Assert.DoesNotContain("Exception", Harness.Log.ToString());
    }

    [Fact]
    public void TheStadiumCheersAsTheGoatRunsIn()
    {
        Run();
        // The area scene is loaded on top of the running practice scene.
        Application.LoadLevelAdditive(Scenes.AreaSceneName(6));
        Harness.Do("wait 0.1");
        // Single keeps the one scene copy and leaves the prefab out; it throws unless exactly one
        // is found.
        var cheer = Resources.FindObjectsOfTypeAll<PumaStadiumCheer>().Single(c => !c.gameObject.IsAsset);
        var area = cheer.transform.root;
        area.gameObject.SetActive(true);
        // The root goes 100 units to the side, and its cheer's local z is subtracted so the cheer
        // sits 3 units ahead of the goat.
        area.position = new Vector3(-100, 0, Goat.transform.position.z + 3 - cheer.transform.localPosition.z);
        Assert.False(cheer.stadiumAudioSource.isPlaying);
        Harness.Do("wait 0.3");
        // Silent when placed, playing once the goat has run in.
        Assert.True(cheer.stadiumAudioSource.isPlaying);
    }
}
