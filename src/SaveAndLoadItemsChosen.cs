/*
 * Applies the player's saved horn and garment choices. The static Horn_Effect and Garm_Effect
 * methods write effect flags to the EncryptionTelsavan store, and they clear each flag first so
 * that only the chosen item's flags stay set. On Awake, the component reads the integer GarmChosen
 * and HornChosen indexes from PlayerPrefs. It instantiates the matching prefabs from
 * garmAdditionalModels under the slot transform at the same index, and it keeps references to some
 * of those models. It then loads buckPower from the stored BuckPercentage and exposes itself
 * through two static references, which ReleaseTheUniqueHorn later uses to detach the horn model
 * and its ragdoll.
 */
using UnityEngine;

public class SaveAndLoadItemsChosen : MonoBehaviour
{
    public static SaveAndLoadItemsChosen instance;
    /// <summary>
    /// Loaded from the stored BuckPercentage in Awake only. Horn_Effect changes the stored value
    /// but does not update this field, so a new horn selection shows here only after the next
    /// Awake.
    /// </summary>
    public static float buckPower = 0;

    public enum GARM_EFFECT
    {
        NONE,
        HERB_1,
        EXTRA_HIT_FOOTBALL,
        MAGNET_1,
        MAGNAM_1,
        COIN_DOUBLER,
        HERB_2,
        POLICE_DONT_RUN,
        INTELLIGENT_WATCH,
        MAGNET_1_WOMEN_ATTRACTED,
        MAGNAM_2,
        EXTRA_HIT_IRON,
        NIGHT_VISION
    }

    public enum HORN_EFFECT
    {
        NONE,
        BUCK_POWER_50,
        BUCK_POWER_40,
        BUCK_POWER_30,
        BUCK_POWER_20,
        BUCK_POWER_10,
        BUCK_RANDOM_ANGLE,
        BUCK_LOW_ANGLE,
        MIDAS_TOUCH,
        ELECTRIC,
        ICE,
        IMPALE,
        EXTRA_LIFE,
        BIKE_HONK
    }

    public GARM_EFFECT garm_effect;
    public HORN_EFFECT horn_effect;

    /// <summary>
    /// Clears every horn flag to 0, then sets the flags for horn_chosen. For example, BUCK_POWER_20
    /// leaves only BuckPercentage at 20. BUCK_RANDOM_ANGLE sets BuckRandomAngle to 1 and leaves
    /// BuckPercentage at 0. NONE, or any value not listed, leaves everything cleared.
    /// </summary>
    public static void Horn_Effect(HORN_EFFECT horn_chosen)
    {
        EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION("BuckPercentage", 0);
        EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION("BuckLowAngle", 0);
        EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION("BuckRandomAngle", 0);
        EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION("MidasTouch", 0);
        EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION("BuckImpale", 0);
        EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION("HaloHorns", 0);
        EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION("BuckIce", 0);
        EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION("BuckElectic", 0);
        EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION("BikeHonk", 0);
        EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION("BuckLowAngle", 0);
        switch (horn_chosen)
        {
            case HORN_EFFECT.NONE:
                break;
            case HORN_EFFECT.BUCK_LOW_ANGLE:
                EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION("BuckLowAngle", 1);
                EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION("BuckPercentage", 30); //an additional bonus when selecting this
                break;
            case HORN_EFFECT.BUCK_POWER_10:
                EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION("BuckPercentage", 10);
                break;
            case HORN_EFFECT.BUCK_POWER_20:
                EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION("BuckPercentage", 20);
                break;
            case HORN_EFFECT.BUCK_POWER_30:
                EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION("BuckPercentage", 30);
                break;
            case HORN_EFFECT.BUCK_POWER_40:
                EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION("BuckPercentage", 40);
                break;
            case HORN_EFFECT.BUCK_POWER_50:
                EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION("BuckPercentage", 50);
                break;
            case HORN_EFFECT.BUCK_RANDOM_ANGLE:
                EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION("BuckRandomAngle", 1);
                break;
            case HORN_EFFECT.MIDAS_TOUCH:
                EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION("MidasTouch", 1);
                break;
            case HORN_EFFECT.BIKE_HONK:
                EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION("BikeHonk", 1);
                break;
            case HORN_EFFECT.ELECTRIC:
                EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION("BuckElectic", 1);
                break;
            case HORN_EFFECT.ICE:
                EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION("BuckIce", 1);
                break;
            // The extra-life horn is stored under the HaloHorns key. SetHornChosen also writes
            // HaloHorns for horn index 5.
            case HORN_EFFECT.EXTRA_LIFE:
                EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION("HaloHorns", 1);
                break;
            case HORN_EFFECT.IMPALE:
                EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION("BuckImpale", 1);
                break;
            default:
                break;
        }
    }


    /// <summary>
    /// Uses the same reset-then-set pattern as Horn_Effect, for garment flags. HERB_2 and MAGNAM_2
    /// write 2 to the same keys that HERB_1 and MAGNAM_1 set to 1, so each of those keys holds a
    /// level. MAGNET_1_WOMEN_ATTRACTED sets MagnetBonus as well as WomenAttracted.
    /// </summary>
    public static void Garm_Effect(GARM_EFFECT garm_chosen)
    {
        EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION("MagnetBonus", 0);
        EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION("MagnamBonus", 0);
        EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION("HerbBonus", 0);
        EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION("Watch", 0);
        EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION("ExtraHitBonusFootball", 0);
        EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION("ExtraHitBonusIron", 0);
        EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION("GoldenFleece", 0);
        EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION("PoliceSelectedStandStill", 0);
        EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION("WomenAttracted", 0);
        EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION("Splintered", 0);

        // Splintered is also kept as a plain PlayerPrefs int beside the encrypted copy. Both are
        // cleared here so they agree until NIGHT_VISION sets both to 1.
        PlayerPrefs.SetInt("Splintered", 0);
        switch (garm_chosen)
        {
            case GARM_EFFECT.COIN_DOUBLER:
                EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION("GoldenFleece", 1);
                break;
            case GARM_EFFECT.EXTRA_HIT_IRON:
                EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION("ExtraHitBonusIron", 1);
                break;
            case GARM_EFFECT.EXTRA_HIT_FOOTBALL:
                EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION("ExtraHitBonusFootball", 1);
                break;
            case GARM_EFFECT.HERB_1:
                EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION("HerbBonus", 1);
                break;
            case GARM_EFFECT.HERB_2:
                EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION("HerbBonus", 2);
                break;
            case GARM_EFFECT.INTELLIGENT_WATCH:
                EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION("Watch", 1);
                break;
            case GARM_EFFECT.MAGNAM_1:
                EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION("MagnamBonus", 1);
                break;
            case GARM_EFFECT.MAGNAM_2:
                EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION("MagnamBonus", 2);
                break;
            case GARM_EFFECT.MAGNET_1:
                EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION("MagnetBonus", 1);
                break;
            case GARM_EFFECT.MAGNET_1_WOMEN_ATTRACTED:
                EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION("MagnetBonus", 1);
                EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION("WomenAttracted", 1);
                break;
            case GARM_EFFECT.POLICE_DONT_RUN:
                EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION("PoliceSelectedStandStill", 1);
                break;
            case GARM_EFFECT.NIGHT_VISION:
                EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION("Splintered", 1);
                PlayerPrefs.SetInt("Splintered", 1);
                break;
            case GARM_EFFECT.NONE:
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Backing field for UniqueHorn. It is assigned only for horn index 4 in SetHornChosen.
    /// </summary>
    private GameObject uniqueHornCache;

    /// <summary>
    /// Order matters here. The item models are created before buckPower is read and before
    /// _thisSaveAndLoadItemsChosen is assigned. The check below reads the same PlayerPrefs indexes
    /// that picked the models.
    /// </summary>
    void Awake()
    {
        instance = this;
        SetCostumeChosen();
        SetHornChosen();
        buckPower = EncryptionTelsavan._thisEncryption.FetchValueLowEncryption("BuckPercentage");
        _thisSaveAndLoadItemsChosen = this;

        // For garment index 14, which instantiates nothing, or horn index 11, which instantiates
        // model 10, this initialises the GoldCoinMidasTouchBounceEffect on this same GameObject.
        // That component must therefore be present.
        if(GarmChosen == 14 || HornChosen == 11)
        {
            gameObject.GetComponent<GoldCoinMidasTouchBounceEffect>().InitialiseThis();
            print("Definitely loaded");
        }
    }
    /// <summary>
    /// Kept in the encrypted store, unlike GarmChosen and HornChosen, which are plain PlayerPrefs
    /// ints.
    /// </summary>
    public static int ItemChosen
    {
        get
        {
            return EncryptionTelsavan._thisEncryption.FetchValueLowEncryption("ItemChosen");
        }
        set
        {
            EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION("ItemChosen", value);
        }

    }

    /// <summary>
    /// PlayerPrefs.GetInt returns 0 for a missing key, so with nothing saved, SetCostumeChosen
    /// takes case 0 and creates no garment model.
    /// </summary>
    public static int GarmChosen
    {
        get
        {
            return PlayerPrefs.GetInt("GarmChosen");
        }
        set
        {
            PlayerPrefs.SetInt("GarmChosen", value);
        }

    }

    public AudioSource PohLeaseHatAudioSource { get; set; }

    /// <summary>
    /// With nothing saved this reads 0, and SetHornChosen then instantiates model 5, so a fresh
    /// save still gets a horn model.
    /// </summary>
    public static int HornChosen
    {
        get
        {
            return PlayerPrefs.GetInt("HornChosen");
        }
        set
        {
            PlayerPrefs.SetInt("HornChosen", value);
        }
    }

    public GameObject UniqueHorn
    {
        get
        {
            return uniqueHornCache;
        }
        set
        {
            uniqueHornCache = value;
        }
    }

    public HaloRingMoveUp HaloHornGO { get; set; }

    public GameObject UniqueHornStuckCatRagdoll { get; set; }
    public MandemsAI UniqueHornStuckCatRagdollParentAI { get; set; }

    /// <summary>
    /// Needs UniqueHorn, UniqueHornStuckCatRagdoll and UniqueHornStuckCatRagdollParentAI to be set,
    /// and UniqueHorn is filled only for horn index 4. The horn's first child becomes a free
    /// physics body with AreaMovement. The ragdoll is then unparented and its FixedJoint removed.
    /// Finally, the parent AI's EnableAreaMovementRagdolls coroutine starts with a delay of 0.
    /// </summary>
    public void ReleaseTheUniqueHorn()
    {
        UniqueHorn.transform.GetChild(0).GetComponent<Rigidbody>().isKinematic = false;
        UniqueHorn.transform.GetChild(0).gameObject.AddComponent<AreaMovement>();
        // Detaching is the last step on GetChild(0). Once the child leaves its parent, index 0
        // would refer to another child or to none, so the Rigidbody and AreaMovement changes must
        // come first.
        UniqueHorn.transform.GetChild(0).transform.SetParent(null);
        UniqueHornStuckCatRagdoll.transform.SetParent(null);
        Destroy(UniqueHornStuckCatRagdoll.GetComponent<FixedJoint>());
        StartCoroutine(UniqueHornStuckCatRagdollParentAI.EnableAreaMovementRagdolls(0.0f));
    }

    [HideInInspector] public CapsuleCollider CapeCollider;

    /// <summary>
    /// Maps each stored horn index to one prefab index, and the two numbers differ; for example,
    /// horn 3 uses model 14. Indexes above 11 create no horn.
    /// </summary>
    private void SetHornChosen()
    {
        switch (HornChosen)
        {
            case 0:
                InstantiateFunction(5);
                break;
            case 1:
                InstantiateFunction(6);
                break;
            case 2:
                InstantiateFunction(7);
                break;
            case 3:
                InstantiateFunction(14);
                break;
            case 4:
                InstantiateFunction(13);
                // The parent of instantiatedGO is the slot transform at index 13, so the cache
                // holds that slot object rather than the model itself. ReleaseTheUniqueHorn relies
                // on the model being the slot's first child.
                uniqueHornCache = instantiatedGO.transform.parent.gameObject; // using a cache is so much more faster than FindGameObjectWithTag
                break;
            case 5:
                InstantiateFunction(8);
                // Also sets the HaloHorns flag directly. It then looks for Halo under an
                // AngelHorns child of the new model, so the prefab must keep that hierarchy for
                // HaloHornGO to be found.
                EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION("HaloHorns", 1);
                HaloHornGO = instantiatedGO.transform.FindChild("AngelHorns").transform.FindChild("Halo").GetComponent<HaloRingMoveUp>();
                break;
            case 6:
                InstantiateFunction(11);
                break;
            case 7:
                InstantiateFunction(4);
                break;
            case 8:
                InstantiateFunction(3);
                break;
            case 9:
                InstantiateFunction(31);
                break;
            case 10:
                InstantiateFunction(32);
                break;
            case 11:
                InstantiateFunction(10);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Each garment index creates zero or more models. Indexes 0 and 14, and any index not listed,
    /// create none.
    /// </summary>
    private void SetCostumeChosen()
    {
        switch (GarmChosen)
        {
            case 0:
                break;
            case 5:
                InstantiateFunction(2);
                break;
            case 7:
                InstantiateFunction(15);
                break;
            case 3:
                InstantiateFunction(33);
                break;
            case 14:
                break;
            case 6:
                InstantiateFunction(17);

                // The hat's AudioSource is kept only when scene 2 is loaded; in other scenes
                // PohLeaseHatAudioSource stays unset.
                if (SaveLoadedLevel.GetCurrentScene() == 2)
                {
                    PohLeaseHatAudioSource = instantiatedGO.GetComponent<AudioSource>();
                }

                // These calls overwrite instantiatedGO, which is why the AudioSource is taken
                // right after model 17 is created.
                InstantiateFunction(21);
                InstantiateFunction(22);
                break;
            case 15:
                InstantiateFunction(20);
                InstantiateFunction(34);
                break;
            case 8:
                InstantiateFunction(23);
                InstantiateFunction(24);
                InstantiateFunction(25);
                InstantiateFunction(26);
                InstantiateFunction(30);

                break;
            // Each reference is taken right after its own call. FootballGear comes from model 0
            // before the second call replaces instantiatedGO with model 1.
            case 13:
                InstantiateFunction(0);
                FootballGear = instantiatedGO.gameObject;
                InstantiateFunction(1);
                FootballHelmet = instantiatedGO.gameObject;
                break;
            case 4:
                InstantiateFunction(16);
                break;
            case 10:
                InstantiateFunction(9);
                InstantiateFunction(19);
                InstantiateFunction(29);
                break;
            case 11:
                InstantiateFunction(35);
                IronGoatGear = instantiatedGO.gameObject;
                break;
            case 12:
                InstantiateFunction(18);
                InstantiateFunction(27);
                InstantiateFunction(28);
                break;
            case 16:
                InstantiateFunction(12);
                break;
            default:
                break;
        }
    }


    public GameObject FootballHelmet { get; set; }
    public GameObject FootballGear { get; set; }
    public GameObject IronGoatGear { get; set; }

    /// <summary>
    /// These are parallel arrays. InstantiateFunction uses one index into both, so entry n of each
    /// must describe the same model, and every index used in the switches must be in range of both.
    /// </summary>
    public GameObject[] garmAdditionalModels;
    public Transform[] garmAdditionalModelTransforms;
    public static SaveAndLoadItemsChosen _thisSaveAndLoadItemsChosen;
    /// <summary>
    /// The last object created by InstantiateFunction. It is read right after a call to keep a
    /// reference to that model.
    /// </summary>
    GameObject instantiatedGO;

    /// <summary>
    /// Spawns the model at the world origin with identity rotation, then parents it with
    /// worldPositionStays false. Those values become local, so the model sits at zero offset and
    /// zero rotation inside its slot. For example, index 13 puts the horn prefab under slot
    /// transform 13 at local position zero.
    /// </summary>
    void InstantiateFunction(int numInTransformArray)
    {
        instantiatedGO = (GameObject)Instantiate(garmAdditionalModels[numInTransformArray], Vector3.zero, Quaternion.identity);
        instantiatedGO.transform.SetParent(garmAdditionalModelTransforms[numInTransformArray], false);
    }
}
