/*
 * Decides what happens when the goat's body touches something during a run. Start records a static
 * instance and reads once, from stored values, which horn and outfit unlocks are active.
 * OnCollisionEnter then branches on whether the magnet super mode is active and on the struck
 * object's layer, name or tag. Hits on people and chickens award points scaled by the current
 * combo, raise the combo and apply at most one horn effect. Hitting an Enemy first spends one
 * protection (impaled body, football kit, iron armour, in that order) and otherwise ends the run.
 */
using System.Collections;
using UnityEngine;
using Random = UnityEngine.Random;

public class GoatCollisionHandler : MonoBehaviour
{
    public CarHandler goatHandlerCache;

    public SoundHandler soundHandlerCache;

    private ParticleSystem goatSmashWordEffect;

    /// <summary>
    /// Fixed launch strength used only in the magnet super mode; the normal path uses the goat's
    /// horizontal speed instead.
    /// </summary>
    private float           hitPower = 80f;
    /// <summary>
    /// Cleared for 0.8 seconds after the smash effect starts, so repeated Enemy contacts do not
    /// restart it.
    /// </summary>
    private bool            canPlaySmashEffect;
    private bool            reindeerHornsSelected;
    private bool            goldenHornsSelected;
    private bool            freezeHorns;
    private bool            electricHorns;
    private bool            uniqueHorn;
    /// <summary>
    /// Raised once a body is impaled on the horn. While it is true, further close hits ragdoll
    /// normally and the next Enemy contact consumes it instead of ending the run.
    /// </summary>
    private bool            uniqueHornStuckProtection;
    private bool            footballOutfit;
    private bool            ironGoatOutfit;
    private bool            bikeHorns;
    /// <summary>
    /// Static, so it is shared by all instances and readable without a reference; it is loaded from
    /// stored data in InitialiseGarmAndHornEffects.
    /// </summary>
    public static bool      womenAttracted = false;
    /// <summary>
    /// A field rather than a local, so it keeps the last struck person between collisions; each
    /// person branch fetches it again before use.
    /// </summary>
    private MandemsAI       hitCharactersMandemsAI;
    public Transform        goatHeadPos;
    public Rigidbody goatHeadRigidbody;
    /// <summary>
    /// Set to the person impaled on the horn at the moment uniqueHornStuckProtection is raised.
    /// </summary>
    private GameObject UniqueHornStuckCat { get; set; }
    private GameObject instantiatedGoldCoins;

    /// <summary>
    /// Assigned in Start; if several instances exist, the last one to start is the one others
    /// reach.
    /// </summary>
    public static GoatCollisionHandler _thisGoatCollisionHandler;

	// Use this for initialization
	void Start ()
    {
        _thisGoatCollisionHandler = this;
	    canPlaySmashEffect = true;
	    InitialiseGarmAndHornEffects();
	}

    /// <summary>
    /// Every flag is reset to false before loading, so an unlock missing from storage reads as off.
    /// A flag is on only when its stored value equals exactly 1, and the golden flag is on if
    /// either of its two stored unlocks is 1.
    /// </summary>
    private void InitialiseGarmAndHornEffects()
    {
        goatSmashWordEffect = References.gotBruckedFX[0];
        reindeerHornsSelected = false;
        goldenHornsSelected = false;
        freezeHorns = false;
        electricHorns = false;
        uniqueHorn = false;
        uniqueHornStuckProtection = false;
        footballOutfit = false;
        ironGoatOutfit = false;
        bikeHorns = false;

        //Load up saved data
        goatSmashWordEffect = References.gotBruckedFX[0];
        // Relies on EncryptionTelsavan's static instance being set before this Start runs.
        reindeerHornsSelected = EncryptionTelsavan._thisEncryption.FetchValueLowEncryption("BuckRandomAngle") == 1 ? true : false;
        goldenHornsSelected = EncryptionTelsavan._thisEncryption.FetchValueLowEncryption("MidasTouch") == 1 ? true : false;

        if (goldenHornsSelected == false)
            goldenHornsSelected = EncryptionTelsavan._thisEncryption.FetchValueLowEncryption("GoldenFleece") == 1 ? true : false;

        freezeHorns = EncryptionTelsavan._thisEncryption.FetchValueLowEncryption("BuckIce") == 1 ? true : false;
        electricHorns = EncryptionTelsavan._thisEncryption.FetchValueLowEncryption("BuckElectic") == 1 ? true : false;
        uniqueHorn = EncryptionTelsavan._thisEncryption.FetchValueLowEncryption("BuckImpale") == 1 ? true : false;
        footballOutfit = EncryptionTelsavan._thisEncryption.FetchValueLowEncryption("ExtraHitBonusFootball") == 1 ? true : false;
        ironGoatOutfit = EncryptionTelsavan._thisEncryption.FetchValueLowEncryption("ExtraHitBonusIron") == 1 ? true : false;
        womenAttracted = EncryptionTelsavan._thisEncryption.FetchValueLowEncryption("WomenAttracted") == 1 ? true : false;
        bikeHorns    = EncryptionTelsavan._thisEncryption.FetchValueLowEncryption("BikeHonk") == 1 ? true : false;

    }


    /// <summary>
    /// Detaches the football gear and helmet from the goat, makes them physical with a small
    /// up-and-back push, enables their colliders so they land, and destroys both after 2.5 seconds.
    /// The Enemy branch clears footballOutfit before calling this, so the kit is shed once per run.
    /// </summary>
    public void FootballHitRemove()
    {
        SaveAndLoadItemsChosen._thisSaveAndLoadItemsChosen.FootballGear.transform.SetParent(null);
        SaveAndLoadItemsChosen._thisSaveAndLoadItemsChosen.FootballGear.GetComponent<Rigidbody>().isKinematic = false;
        SaveAndLoadItemsChosen._thisSaveAndLoadItemsChosen.FootballHelmet.transform.SetParent(null);
        SaveAndLoadItemsChosen._thisSaveAndLoadItemsChosen.FootballHelmet.GetComponent<Rigidbody>().isKinematic = false;
        // The push comes after isKinematic is turned off, because a kinematic body ignores forces.
        SaveAndLoadItemsChosen._thisSaveAndLoadItemsChosen.FootballHelmet.GetComponent<Rigidbody>().AddForce(0, 10, -20);
        SaveAndLoadItemsChosen._thisSaveAndLoadItemsChosen.FootballGear.GetComponent<Rigidbody>().AddForce(0, 10, -20);
        SaveAndLoadItemsChosen._thisSaveAndLoadItemsChosen.FootballGear.GetComponent<SphereCollider>().enabled = true;
        SaveAndLoadItemsChosen._thisSaveAndLoadItemsChosen.FootballHelmet.GetComponent<SphereCollider>().enabled = true;
        Destroy(SaveAndLoadItemsChosen._thisSaveAndLoadItemsChosen.FootballGear, 2.5f);
        Destroy(SaveAndLoadItemsChosen._thisSaveAndLoadItemsChosen.FootballHelmet, 2.5f);

    }

    /// <summary>
    /// Same shedding sequence as FootballHitRemove, applied to the single iron armour piece.
    /// </summary>
    public void IronGoatArmorRemove()
    {
        SaveAndLoadItemsChosen._thisSaveAndLoadItemsChosen.IronGoatGear.transform.SetParent(null);
        SaveAndLoadItemsChosen._thisSaveAndLoadItemsChosen.IronGoatGear.GetComponent<Rigidbody>().isKinematic = false;
        SaveAndLoadItemsChosen._thisSaveAndLoadItemsChosen.IronGoatGear.GetComponent<Rigidbody>().AddForce(0, 10, -20);
        SaveAndLoadItemsChosen._thisSaveAndLoadItemsChosen.IronGoatGear.GetComponent<SphereCollider>().enabled = true;
        Destroy(SaveAndLoadItemsChosen._thisSaveAndLoadItemsChosen.IronGoatGear, 2.5f);
    }


    void OnCollisionEnter(Collision other)
    {
        // Nothing reacts once the game-over screen is showing, so a body still sliding after death
        // cannot score or end the run again.
        if (goatHandlerCache.displayGameOver) return;

        if (MagnetSpawner.magnamSuperActive == false)
        {
            // MansRagdoll colliders belong to a figure already knocked over, so the AI is looked
            // up on the root object and the body is re-launched rather than turned into a ragdoll.
            if (other.gameObject.layer == LayerMask.NameToLayer("MansRagdoll"))
            {
                // Chickens are told apart by the exact name of the root object.
                if (other.transform.root.gameObject.name == "Chicken" || other.transform.root.gameObject.name == "MissHen")
                {
                    var chickAI = other.transform.root.gameObject.GetComponent<ChackinAI>();
                    if (chickAI.CanBeHit)
                    {
                        // The re-launch uses the goat's horizontal speed. Points are the type's
                        // worth times the combo read before IncrementCombo, so worth 10 at combo 3
                        // scores 30 and the next hit starts from the raised combo.
                        chickAI.ReBuckRagdoll(goatHandlerCache.thisRigidbodyCache.velocity.x);
                        References.bruckMansUpFX[0].time = 0;
                        References.bruckMansUpFX[0].Play();
                        References.ScoreTrackerUI.BuckPointsEarned(chickAI.typeOfThisMans.MansWorthPoints*UICurryGoat.currentComboCount);
                        goatHandlerCache.uiCache.IncrementCombo();

                        if (bikeHorns)
                        {
                            soundHandlerCache.PlayBikeHorn();
                        }
                        else
                        {
                            soundHandlerCache.PlayPositive(TypeOfMans.TypesOfMans.CROSSY_CHICKEN);
                            
                        }
                        // Horn effects are exclusive and checked in order: gold, then freeze, then
                        // electric. On a re-hit, gold pays only while EarnMidasCoin is set, and
                        // clearing it means a body pays at most one coin. Once the coin is spent,
                        // the else-if lets freeze or electric apply instead.
                        if (chickAI.EarnMidasCoin && goldenHornsSelected)
                        {
                            GoldCoinMidasTouchBounceEffect._thisGoldCoinMidasTouchBounceEffect.SpawnACoin();
                            chickAI.EarnMidasCoin = false;
                            Coins.Earn1Coin();
                            References.goat.GetComponent<AudioSource>().PlayOneShot(References.coinCollect);
                        }
                        else if (freezeHorns)
                        {
                            chickAI.MansFrozen = true;
                        }
                        else if (electricHorns)
                        {
                            chickAI.MansElectrocuted = true;
                        }
                    }
                }
                else
                {
                    hitCharactersMandemsAI = other.transform.root.gameObject.GetComponent<MandemsAI>();
                    if (hitCharactersMandemsAI.CanBeHit)
                    {
                        hitCharactersMandemsAI.ReBuckRagdoll(goatHandlerCache.thisRigidbodyCache.velocity.x);
                        References.bruckMansUpFX[0].time = 0;
                        References.bruckMansUpFX[0].Play();
                        References.ScoreTrackerUI.BuckPointsEarned(hitCharactersMandemsAI.typeOfThisMans.MansWorthPoints*UICurryGoat.currentComboCount);
                        goatHandlerCache.uiCache.IncrementCombo();
                        if (hitCharactersMandemsAI.EarnMidasCoin && goldenHornsSelected)
                        {
                            GoldCoinMidasTouchBounceEffect._thisGoldCoinMidasTouchBounceEffect.SpawnACoin();
                            hitCharactersMandemsAI.EarnMidasCoin = false;
                            Coins.Earn1Coin();
                            References.goat.GetComponent<AudioSource>().PlayOneShot(References.coinCollect);
                        }
                        else if (freezeHorns)
                        {
                            hitCharactersMandemsAI.MansFrozen = true;
                        }
                        else if (electricHorns)
                        {
                            hitCharactersMandemsAI.MansElectrocuted = true;
                        }
                    }

                // The bike horn or gendered reaction plays even when CanBeHit is false, so a
                // figure that gives no points still makes a sound.
                if (bikeHorns)
                {
                    soundHandlerCache.PlayBikeHorn();
                }
                else
                {
                    soundHandlerCache.PlayPositiveGender(hitCharactersMandemsAI.gender,hitCharactersMandemsAI._thisAudioSource);
                }
            }
            }
            else if (other.gameObject.layer == LayerMask.NameToLayer("Mans"))
            {
                // Mans-layer objects are upright figures hit for the first time. The AI sits on
                // the struck object itself, and the hit is reported to MansSpawner by type.
                if (other.gameObject.name == "Chicken" || other.gameObject.name == "MissHen")
                {
                    var chickAI = other.gameObject.GetComponent<ChackinAI>();
                    if (chickAI.CanBeHit)
                    {
                        References.bruckMansUpFX[0].time = 0;
                        References.bruckMansUpFX[0].Play();
                        soundHandlerCache.PlayPositive(TypeOfMans.TypesOfMans.CROSSY_CHICKEN);
                        // Constraints are lifted and the upright capsule is disabled before the
                        // ragdoll starts, so the figure is no longer held upright by them.
                        other.gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                        other.gameObject.GetComponent<CapsuleCollider>().enabled = false;
                        References.ScoreTrackerUI.BuckPointsEarned(chickAI.typeOfThisMans.MansWorthPoints*UICurryGoat.currentComboCount);
                        // Only first hits on the Mans layer are counted with MansSpawner; re-hits
                        // of ragdolls are not.
                        MansSpawner._thisMansSpawner.AddNewMandemsHit(chickAI.typeOfThisMans.MansTypeGetter());
                        // Reindeer horns send the body in a random direction instead of along the
                        // goat's speed.
                        if (reindeerHornsSelected)
                        {
                            chickAI.EnabledRagdollReindeerRandomDirection();
                        }
                        else
                        {
                            chickAI.EnabledRagdoll(goatHandlerCache.thisRigidbodyCache.velocity.x);
                        }
                        // Unlike re-hits, a first hit pays a coin whenever golden horns are
                        // selected, without checking EarnMidasCoin.
                        if (goldenHornsSelected)
                        {
                            print("Brah i tried");
                            Coins.Earn1Coin();
                            GoldCoinMidasTouchBounceEffect._thisGoldCoinMidasTouchBounceEffect.SpawnACoin();
                            References.goat.GetComponent<AudioSource>().PlayOneShot(References.coinCollect);
                        }
                        else if (freezeHorns)
                        {
                            chickAI.MansFrozen = true;
                        }
                        else if (electricHorns)
                        {
                            chickAI.MansElectrocuted = true;
                        }
                        goatHandlerCache.uiCache.IncrementCombo();
                    }
                }
                else
                {
                    hitCharactersMandemsAI = other.gameObject.GetComponent<MandemsAI>();
                    if (hitCharactersMandemsAI.CanBeHit)
                    {
                        References.bruckMansUpFX[0].time = 0;
                        References.bruckMansUpFX[0].Play();
                        other.gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                        other.gameObject.GetComponent<CapsuleCollider>().enabled = false;
                        References.ScoreTrackerUI.BuckPointsEarned(hitCharactersMandemsAI.typeOfThisMans.MansWorthPoints*UICurryGoat.currentComboCount);

                        MansSpawner._thisMansSpawner.AddNewMandemsHit(hitCharactersMandemsAI.typeOfThisMans.MansTypeGetter());



                        // Reindeer horns take priority, so the impaling path is reached only
                        // without them.
                        if (reindeerHornsSelected)
                        {
                            hitCharactersMandemsAI.EnabledRagdollReindeerRandomDirection();
                        }
                        else
                        {
                            if (uniqueHorn)
                            {
                                // Impaling needs the figure within 0.3 units of the goat along x
                                // only, since both points are flattened to y = 0. Example: goat at
                                // x 5.0 and person at 5.2 gives 0.2 and can impale; at 5.4 the
                                // distance is 0.4 and the hit gives a normal ragdoll.
                                if (Vector2.Distance(new Vector2(other.gameObject.transform.position.x, 0), new Vector2(transform.position.x, 0)) < 0.3f)
                                {
                                    // Only one body can be impaled at a time; while one is held,
                                    // close hits fall back to a normal ragdoll.
                                    if (uniqueHornStuckProtection == false)
                                    {
                                        hitCharactersMandemsAI.EnabledRagdollUniqueHorn(goatHeadPos, goatHeadRigidbody);
                                        UniqueHornStuckCat = other.gameObject;
                                        uniqueHornStuckProtection = true;
                                    }
                                    else
                                    {
                                        hitCharactersMandemsAI.EnabledRagdoll(goatHandlerCache.thisRigidbodyCache.velocity.x);
                                    }
                                }
                                else
                                {
                                    hitCharactersMandemsAI.EnabledRagdoll(goatHandlerCache.thisRigidbodyCache.velocity.x);
                                }
                            }
                            else
                            {
                                hitCharactersMandemsAI.EnabledRagdoll(goatHandlerCache.thisRigidbodyCache.velocity.x);
                            }
                        }


                        if (goldenHornsSelected)
                        {
                            Coins.Earn1Coin();
                            GoldCoinMidasTouchBounceEffect._thisGoldCoinMidasTouchBounceEffect.SpawnACoin();
                            References.goat.GetComponent<AudioSource>().PlayOneShot(References.coinCollect);
                        }
                        else if (freezeHorns)
                        {
                            hitCharactersMandemsAI.MansFrozen = true;
                        }
                        else if (electricHorns)
                        {
                            hitCharactersMandemsAI.MansElectrocuted = true;
                        }
                        goatHandlerCache.uiCache.IncrementCombo();
                    }
                    soundHandlerCache.PlayPositiveGender(hitCharactersMandemsAI.gender,
                        hitCharactersMandemsAI._thisAudioSource);
                }
            }

            else if (other.gameObject.CompareTag("Enemy"))
            {
                // Each Enemy contact spends exactly one protection, in the order impaled body,
                // football kit, iron armour. Releasing the impaled body also clears uniqueHorn, so
                // impaling is off for the rest of the run; the run ends only with nothing left.
                if (uniqueHornStuckProtection)
                {
                    SaveAndLoadItemsChosen._thisSaveAndLoadItemsChosen.ReleaseTheUniqueHorn();
                    uniqueHornStuckProtection = false;
                    uniqueHorn = false;
                }
                else if (footballOutfit)
                {
                    footballOutfit = false;
                    FootballHitRemove();
                }
                else if (ironGoatOutfit)
                {
                    ironGoatOutfit = false;
                    IronGoatArmorRemove();
                }
                else
                {
                    
                    soundHandlerCache.PlayNegative();
                    // The gate only limits the smash effect. The negative sound, hit audio and
                    // GameOver coroutine start on every contact that reaches here.
                    if (canPlaySmashEffect)
                    {
                        canPlaySmashEffect = false;
                        StartCoroutine(ResetSmashEffectToggle(0.8f));
                        // Resetting time before Play restarts the effect from its beginning even
                        // if it is still playing.
                        goatSmashWordEffect.time = 0;
                        goatSmashWordEffect.Play();
                    }
                    goatHandlerCache.GotBruckUpAudio();
                    StartCoroutine(goatHandlerCache.GameOver());
                }
            }
        }
        else
        {
            // Magnet super mode: people are launched with hitPower, chickens are not told apart,
            // and Enemy contacts have no branch here, so they do nothing.
            if (other.gameObject.layer == LayerMask.NameToLayer("MansRagdoll"))
            {
                hitCharactersMandemsAI = other.transform.root.gameObject.GetComponent<MandemsAI>();
                if (hitCharactersMandemsAI.CanBeHit)
                {
                    hitCharactersMandemsAI.EnabledRagdoll(hitPower);
                    References.bruckMansUpFX[0].Play();
                    References.ScoreTrackerUI.BuckPointsEarned(hitCharactersMandemsAI.typeOfThisMans.MansWorthPoints*UICurryGoat.currentComboCount);
                    goatHandlerCache.uiCache.IncrementCombo();

                    // Here gold is checked before electric and freeze, and gold pays on every hit
                    // without checking EarnMidasCoin.
                    if (goldenHornsSelected)
                    {
                        GoldCoinMidasTouchBounceEffect._thisGoldCoinMidasTouchBounceEffect.SpawnACoin();
                        Coins.Earn1Coin();
                        References.goat.GetComponent<AudioSource>().PlayOneShot(References.coinCollect);
                    }
                    else if (electricHorns)
                    {
                        hitCharactersMandemsAI.MansElectrocuted = true;
                    }
                    else if (freezeHorns)
                    {
                        hitCharactersMandemsAI.MansFrozen = true;
                    }
                }
                soundHandlerCache.PlayPositiveGender(hitCharactersMandemsAI.gender,hitCharactersMandemsAI._thisAudioSource);
            }
            else if (other.gameObject.layer == LayerMask.NameToLayer("Mans"))
            {
                hitCharactersMandemsAI = other.gameObject.GetComponent<MandemsAI>();
                if (hitCharactersMandemsAI.CanBeHit)
                {
                    References.bruckMansUpFX[0].time = 0;
                    References.bruckMansUpFX[0].Play();
                    other.gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                    other.gameObject.GetComponent<CapsuleCollider>().enabled = false;
                    // Points and type are read from TypeOfMans on the struck object itself rather
                    // than through the AI.
                    References.ScoreTrackerUI.BuckPointsEarned(other.gameObject.GetComponent<TypeOfMans>().MansWorthPoints*UICurryGoat.currentComboCount);
                    MansSpawner._thisMansSpawner.AddNewMandemsHit(other.gameObject.GetComponent<TypeOfMans>().MansTypeGetter());
                    // Launch strength is random between hitPower and 20 percent more, which is 80
                    // to 96 with the current value.
                    hitCharactersMandemsAI.EnabledRagdollMagnam(goatHandlerCache.thisRigidbodyCache.velocity.x, Random.Range(hitPower,hitPower*1.2f));
                    if (goldenHornsSelected)
                    {
                        Coins.Earn1Coin();
                        GoldCoinMidasTouchBounceEffect._thisGoldCoinMidasTouchBounceEffect.SpawnACoin();
                        References.goat.GetComponent<AudioSource>().PlayOneShot(References.coinCollect);
                    }
                    else if (electricHorns)
                    {
                        hitCharactersMandemsAI.MansElectrocuted = true;
                    }
                    else if (freezeHorns)
                    {
                        hitCharactersMandemsAI.MansFrozen = true;
                    }
                    goatHandlerCache.uiCache.IncrementCombo();
                }
                soundHandlerCache.PlayPositiveGender(hitCharactersMandemsAI.gender,hitCharactersMandemsAI._thisAudioSource);
            }
        }
    }

    /// <summary>
    /// Releases an impaled body and turns off the impaling horn for the rest of the run, the same
    /// reset an Enemy contact performs; it neither ends the run nor touches the outfits.
    /// </summary>
    public void CrateHitMans()
    {
        SaveAndLoadItemsChosen._thisSaveAndLoadItemsChosen.ReleaseTheUniqueHorn();
        uniqueHornStuckProtection = false;
        uniqueHorn = false;
    }

    /// <summary>
    /// Re-arms the smash effect after delay seconds; each Enemy contact that plays the effect starts
    /// this with 0.8.
    /// </summary>
    private IEnumerator ResetSmashEffectToggle(float delay)
    {
        yield return new WaitForSeconds(delay);
        canPlaySmashEffect = true;
    }
}
