/*
 * Loads, holds and saves a player's lifetime game statistics in Unity PlayerPrefs: break counts
 * per object, per-character counters, distances, coins, best scores and averages. On Awake the
 * instance registers itself in the static _thisGameStats, reads the "DebugStats" flag, seeds
 * missing keys on a first run, and copies every stored value into its fields and properties.
 * During play other code changes those in-memory values, and several of their setters add rather
 * than replace. Most values reach disk only when SaveGameStats, called directly or through
 * PrintStats, writes every key and calls PlayerPrefs.Save; a few methods write single keys at
 * once. The coin balance in spoolReturnType is read and written only through
 * EncryptionTelsavan._thisEncryption under "totalCoinsEarned", and while cnDblrBght is true each
 * coin award is doubled.
 */
using UnityEngine;

/// <summary>
/// Each Awake overwrites _thisGameStats, so if two of these components are in a scene, the last one
/// to wake is the one other code reaches through the static.
/// </summary>
public class GameStatsOverall : MonoBehaviour {

    //Me mission in life here is to read all, save all records, quickly and efficiently.
    //Writing all constantly when i dont need to is not a good think to be doing.
    //so now we only write when a round has been postMessageVideoDouble... good fella!

    public static GameStatsOverall _thisGameStats;

    /// <summary>
    /// Stores 1 for true and 0 for false under "DebugStats" through the low-encryption call. The
    /// instance DebugStats() reads this back only in Awake, so a change made here does not reach
    /// cnDblrBght, and so the coin doubling, until the component's next Awake.
    /// </summary>
    public static void DebugStats(bool _result) {
        EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION("DebugStats", _result == true ? 1 : 0);
    }

    /// <summary>
    /// Stores the flag as 1 or 0 under "ReklarGtti" with the same low-encryption call; nothing in
    /// this class reads that key back.
    /// </summary>
    public static void DebugReklar(bool _result)
    {
        EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION("ReklarGtti", _result == true ? 1 : 0);
    }

    /// <summary>
    /// Sets cnDblrBght to true only when the stored "DebugStats" value equals exactly 1; any other
    /// value leaves it false.
    /// </summary>
    public void DebugStats() {
        cnDblrBght = EncryptionTelsavan._thisEncryption.FetchValueLowEncryption("DebugStats") == 1 ? true : false;
    }

    /// <summary>
    /// When true, SaveBonusCoinsFromUnlock, SaveDoubledCoinsFromWatchingVideoAd and SaveCoinsEarned
    /// multiply every award by 2. It is set only in DebugStats() and exposed read-only through
    /// praIkz.
    /// </summary>
    bool cnDblrBght = false;

    /// <summary>
    /// Runs once from Awake and takes one of three paths. On a first launch (no "OlZaggai" key) it
    /// writes zeros for every stat. On an install that has "OlZaggai" but not "OldStatsSaveData" it
    /// rewrites each key and sets "OldStatsSaveData". Otherwise it writes nothing. All three paths
    /// then fall through to the load section, which copies PlayerPrefs into the fields and
    /// properties.
    /// </summary>
    private void InitialiseGameStats() {

        //Initialise our game stats!
        if (!PlayerPrefs.HasKey("OlZaggai")) {
            // RUNS ONCE! THEN PLAYERPREFS ARE CREATED!
            PlayerPrefs.SetInt("OlZaggai", 1);
            // "OldStatsSaveData" is written here as well, so a fresh install also skips the
            // else-if branch on every later launch.
            PlayerPrefs.SetInt("OldStatsSaveData", 1); //0 Means save data didnt exist until this version was introduced in 0.8.4
            //First save of time ever. Initialise our shit.... Shite.

            PlayerPrefs.SetInt("TutView", 1); //Default is always out. and inconspicuous

            // These key strings must match the migration branch, the load section and
            // SaveGameStats exactly. The wooden fence and crate counters are stored as
            // "BreakWoodenFence" and "BreakCrate", while their properties are BrokeWoodenFence and
            // BrokeCrate.
            PlayerPrefs.SetInt("BreakWoodenFence", 0);
            PlayerPrefs.SetInt("BrokeLadder", 0);
            PlayerPrefs.SetInt("BreakCrate", 0);
            PlayerPrefs.SetInt("BreakMetalFence", 0);
            PlayerPrefs.SetInt("SonnyHoliday", 0);
            // This overwrites the 1 written above. HasKey only checks that the key is present, so
            // the first-run test still sees it on later launches, and the character counter under
            // this key starts at 0.
            PlayerPrefs.SetInt("OlZaggai", 0);
            PlayerPrefs.SetInt("ReggieBrown", 0);
            PlayerPrefs.SetInt("Pinky", 0);
            PlayerPrefs.SetInt("SylvesterStringvest", 0);
            PlayerPrefs.SetInt("MrChang", 0);
            PlayerPrefs.SetInt("PatriciaChang", 0);
            PlayerPrefs.SetInt("WinstonHurst", 0);
            PlayerPrefs.SetInt("ChefDixon", 0);
            PlayerPrefs.SetInt("LloydLovell", 0);
            PlayerPrefs.SetInt("BrianSanDal", 0);
            PlayerPrefs.SetInt("CrossyChicken", 0);
            PlayerPrefs.SetInt("LequishaHenry", 0);
            PlayerPrefs.SetInt("TanishaHenry", 0);
            PlayerPrefs.SetInt("ClintonBlack", 0);
            PlayerPrefs.SetInt("ShirleyAltieri", 0);
            PlayerPrefs.SetInt("MitsyAnnePalmer", 0);
            PlayerPrefs.SetInt("GordonHackett", 0);
            PlayerPrefs.SetInt("DelroyDSilva", 0);
            PlayerPrefs.SetInt("NeilGoat", 0);
            PlayerPrefs.SetInt("OfficerBWoyden", 0);
            PlayerPrefs.SetInt("ShellyAnneKingston", 0);
            PlayerPrefs.SetInt("OfficerPAGunn", 0);
            PlayerPrefs.SetInt("RichieRyder", 0);
            PlayerPrefs.SetInt("RufusBacari", 0);
            PlayerPrefs.SetInt("ReginalRobinson", 0);
            PlayerPrefs.SetInt("BobbyBarington", 0);
            PlayerPrefs.SetInt("DexterArmstrong", 0);
            PlayerPrefs.SetInt("CurtisMiller", 0);
            PlayerPrefs.SetInt("IceNBerg", 0);
            PlayerPrefs.SetInt("JeanPol", 0);
            PlayerPrefs.SetInt("Vibes", 0);
            PlayerPrefs.SetInt("EnergyMan", 0);
            PlayerPrefs.SetInt("WYardie", 0);
            PlayerPrefs.SetInt("MarionTaylor", 0);
            PlayerPrefs.SetInt("Vado", 0);
            PlayerPrefs.SetInt("BBaton", 0);
            PlayerPrefs.SetInt("SteveSterling", 0);
            PlayerPrefs.SetInt("RyeYou", 0);
            PlayerPrefs.SetInt("GarfielDavis", 0);
            PlayerPrefs.SetInt("MissyHen", 0);
            PlayerPrefs.SetInt("DWayneThunder", 0);
            //Set our tokens
            PlayerPrefs.SetInt("totalCoinsEarnedOverLifetime", 0);
            // The coin balance goes through EncryptionTelsavan rather than PlayerPrefs.SetInt. The
            // load and save code use the same "totalCoinsEarned" key with that class, so it has to
            // stay routed there.
            EncryptionTelsavan._thisEncryption.EncryptThisDataInt("totalCoinsEarned", 0);
            PlayerPrefs.SetInt("totalMetresRun", 0);
            PlayerPrefs.SetInt("bestSingleRun", 0);
            PlayerPrefs.SetInt("totalPeopleBucked", 0);
            PlayerPrefs.SetInt("bestSingleTotalPeopleBucked", 0);
            PlayerPrefs.SetInt("bestSingleCoinsEarned", 0);
            PlayerPrefs.SetInt("totalPeopleBucked", 0);

            PlayerPrefs.SetInt("TotalPowerupsCollected", 0); //Add to this when powerups are collected!
            PlayerPrefs.SetInt("AverageCoinsCollected", 0);
            PlayerPrefs.SetInt("AverageMetresRun", 0);
            PlayerPrefs.SetInt("AveragePeopleBucked", 0);
            PlayerPrefs.SetInt("AverageObjectsBroken", 0);
            PlayerPrefs.SetInt("AverageTimePerTry", 0);
            PlayerPrefs.SetInt("TotalNumberOfPlays", 0);

        }else if(!PlayerPrefs.HasKey("OldStatsSaveData")) {
            //DATA IS IN A NEW LOCATION!
            PlayerPrefs.SetInt("OldStatsSaveData", 1); //1 Means save data is in new location. Remember this for the future!

            //Move all data to new location and set up account again.
            PlayerPrefs.SetInt("BreakWoodenFence", PlayerPrefs.GetInt("BreakWoodenFence"));
            // Each line writes a key back with its current value. PlayerPrefs.GetInt returns 0 for
            // an absent key, so any stat missing from older save data is stored as 0 and later
            // loads find every key present. The coin balance is the exception: it is read further
            // down as a plain PlayerPrefs int and passed to EncryptionTelsavan under the same key,
            // which is the form the load section expects.
            PlayerPrefs.SetInt("BrokeLadder", PlayerPrefs.GetInt("BrokeLadder"));
            PlayerPrefs.SetInt("BreakCrate", PlayerPrefs.GetInt("BreakCrate"));
            PlayerPrefs.SetInt("BreakMetalFence", PlayerPrefs.GetInt("BreakMetalFence"));
            PlayerPrefs.SetInt("SonnyHoliday", PlayerPrefs.GetInt("SonnyHoliday"));
            PlayerPrefs.SetInt("OlZaggai", PlayerPrefs.GetInt("OlZaggai"));
            PlayerPrefs.SetInt("ReggieBrown", PlayerPrefs.GetInt("ReggieBrown"));
            PlayerPrefs.SetInt("Pinky", PlayerPrefs.GetInt("Pinky"));
            PlayerPrefs.SetInt("SylvesterStringvest", PlayerPrefs.GetInt("SylvesterStringvest"));
            PlayerPrefs.SetInt("MrChang", PlayerPrefs.GetInt("MrChang"));
            PlayerPrefs.SetInt("PatriciaChang", PlayerPrefs.GetInt("PatriciaChang"));
            PlayerPrefs.SetInt("WinstonHurst", PlayerPrefs.GetInt("WinstonHurst"));
            PlayerPrefs.SetInt("ChefDixon", PlayerPrefs.GetInt("ChefDixon"));
            PlayerPrefs.SetInt("LloydLovell", PlayerPrefs.GetInt("LloydLovell"));
            PlayerPrefs.SetInt("BrianSanDal", PlayerPrefs.GetInt("BrianSanDal"));
            PlayerPrefs.SetInt("CrossyChicken", PlayerPrefs.GetInt("CrossyChicken"));
            PlayerPrefs.SetInt("LequishaHenry", PlayerPrefs.GetInt("LequishaHenry"));
            PlayerPrefs.SetInt("TanishaHenry", PlayerPrefs.GetInt("TanishaHenry"));
            PlayerPrefs.SetInt("ClintonBlack", PlayerPrefs.GetInt("ClintonBlack"));
            PlayerPrefs.SetInt("ShirleyAltieri", PlayerPrefs.GetInt("ShirleyAltieri"));
            PlayerPrefs.SetInt("MitsyAnnePalmer", PlayerPrefs.GetInt("MitsyAnnePalmer"));
            PlayerPrefs.SetInt("GordonHackett", PlayerPrefs.GetInt("GordonHackett"));
            PlayerPrefs.SetInt("DelroyDSilva", PlayerPrefs.GetInt("DelroyDSilva"));
            PlayerPrefs.SetInt("NeilGoat", PlayerPrefs.GetInt("NeilGoat"));
            PlayerPrefs.SetInt("OfficerBWoyden", PlayerPrefs.GetInt("OfficerBWoyden"));
            PlayerPrefs.SetInt("ShellyAnneKingston", PlayerPrefs.GetInt("ShellyAnneKingston"));
            PlayerPrefs.SetInt("OfficerPAGunn", PlayerPrefs.GetInt("OfficerPAGunn"));
            PlayerPrefs.SetInt("RichieRyder", PlayerPrefs.GetInt("RichieRyder"));
            PlayerPrefs.SetInt("RufusBacari", PlayerPrefs.GetInt("RufusBacari"));
            PlayerPrefs.SetInt("ReginalRobinson", PlayerPrefs.GetInt("ReginalRobinson"));
            PlayerPrefs.SetInt("BobbyBarington", PlayerPrefs.GetInt("BobbyBarington"));
            PlayerPrefs.SetInt("DexterArmstrong", PlayerPrefs.GetInt("DexterArmstrong"));
            PlayerPrefs.SetInt("CurtisMiller", PlayerPrefs.GetInt("CurtisMiller"));
            PlayerPrefs.SetInt("IceNBerg", PlayerPrefs.GetInt("IceNBerg"));
            PlayerPrefs.SetInt("JeanPol", PlayerPrefs.GetInt("JeanPol"));
            PlayerPrefs.SetInt("Vibes", PlayerPrefs.GetInt("Vibes"));
            PlayerPrefs.SetInt("EnergyMan", PlayerPrefs.GetInt("EnergyMan"));
            PlayerPrefs.SetInt("WYardie", PlayerPrefs.GetInt("WYardie"));
            PlayerPrefs.SetInt("MarionTaylor", PlayerPrefs.GetInt("MarionTaylor"));
            PlayerPrefs.SetInt("Vado", PlayerPrefs.GetInt("Vado"));
            PlayerPrefs.SetInt("BBaton", PlayerPrefs.GetInt("BBaton"));
            PlayerPrefs.SetInt("SteveSterling", PlayerPrefs.GetInt("SteveSterling"));
            PlayerPrefs.SetInt("RyeYou", PlayerPrefs.GetInt("RyeYou"));
            PlayerPrefs.SetInt("GarfielDavis", PlayerPrefs.GetInt("GarfielDavis"));
            PlayerPrefs.SetInt("MissyHen", PlayerPrefs.GetInt("MissyHen"));
            PlayerPrefs.SetInt("DWayneThunder", PlayerPrefs.GetInt("DWayneThunder"));
            //Set our tokens
            EncryptionTelsavan._thisEncryption.EncryptThisDataInt("totalCoinsEarned", PlayerPrefs.GetInt("totalCoinsEarned"));
            PlayerPrefs.SetInt("totalMetresRun", PlayerPrefs.GetInt("totalMetresRun"));
            PlayerPrefs.SetInt("bestSingleRun", PlayerPrefs.GetInt("bestSingleRun"));
            PlayerPrefs.SetInt("totalPeopleBucked", PlayerPrefs.GetInt("totalPeopleBucked"));
            PlayerPrefs.SetInt("bestSingleTotalPeopleBucked", PlayerPrefs.GetInt("bestSingleTotalPeopleBucked"));
            PlayerPrefs.SetInt("bestSingleCoinsEarned", PlayerPrefs.GetInt("bestSingleCoinsEarned"));
            PlayerPrefs.SetInt("totalPeopleBucked", PlayerPrefs.GetInt("totalPeopleBucked"));
            PlayerPrefs.SetInt("totalCoinsEarnedOverLifetime", PlayerPrefs.GetInt("totalCoinsEarnedOverLifetime"));

            //Power up numbers.
            PlayerPrefs.SetInt("TotalPowerupsCollected", PlayerPrefs.GetInt("TotalPowerupsCollected")); //Add to this when powerups are collected!
            PlayerPrefs.SetInt("AverageCoinsCollected", PlayerPrefs.GetInt("AverageCoinsCollected"));
            PlayerPrefs.SetInt("AverageMetresRun", PlayerPrefs.GetInt("AverageMetresRun"));
            PlayerPrefs.SetInt("AveragePeopleBucked", PlayerPrefs.GetInt("AveragePeopleBucked"));
            PlayerPrefs.SetInt("AverageObjectsBroken", PlayerPrefs.GetInt("AverageObjectsBroken"));
            PlayerPrefs.SetInt("AverageTimePerTry", PlayerPrefs.GetInt("AverageTimePerTry"));
            PlayerPrefs.SetInt("TotalNumberOfPlays", PlayerPrefs.GetInt("TotalNumberOfPlays"));

        }

        // This load section runs for every path. Each field or property is filled from its key, so
        // afterwards the in-memory values mirror storage and are the copy that SaveGameStats
        // writes back.
        BrokeWoodenFence = PlayerPrefs.GetInt("BreakWoodenFence");
        BrokeLadder = PlayerPrefs.GetInt("BrokeLadder");
        BrokeCrate = PlayerPrefs.GetInt("BreakCrate");
        BrokeMetalFence = PlayerPrefs.GetInt("BreakMetalFence");
        SonnyHoliday = PlayerPrefs.GetInt("SonnyHoliday");
        OlZaggai = PlayerPrefs.GetInt("OlZaggai");
        ReggieBrown = PlayerPrefs.GetInt("ReggieBrown");
        Pinky = PlayerPrefs.GetInt("Pinky");
        SylvesterStringvest = PlayerPrefs.GetInt("SylvesterStringvest");
        MrChang = PlayerPrefs.GetInt("MrChang");
        PatriciaChang = PlayerPrefs.GetInt("PatriciaChang");
        WinstonHurst = PlayerPrefs.GetInt("WinstonHurst");
        ChefDixon = PlayerPrefs.GetInt("ChefDixon");
        LloydLovell = PlayerPrefs.GetInt("LloydLovell");
        BrianSanDal = PlayerPrefs.GetInt("BrianSanDal");
        CrossyChicken = PlayerPrefs.GetInt("CrossyChicken");
        LequishaHenry = PlayerPrefs.GetInt("LequishaHenry");
        TanishaHenry = PlayerPrefs.GetInt("TanishaHenry");
        ClintonBlack = PlayerPrefs.GetInt("ClintonBlack");
        ShirleyAltieri = PlayerPrefs.GetInt("ShirleyAltieri");
        MitsyAnnePalmer = PlayerPrefs.GetInt("MitsyAnnePalmer");
        GordonHackett = PlayerPrefs.GetInt("GordonHackett");
        DelroyDSilva = PlayerPrefs.GetInt("DelroyDSilva");
        NeilGoat = PlayerPrefs.GetInt("NeilGoat");
        OfficerBWoyden = PlayerPrefs.GetInt("OfficerBWoyden");
        ShellyAnneKingston = PlayerPrefs.GetInt("ShellyAnneKingston");
        OfficerPAGunn = PlayerPrefs.GetInt("OfficerPAGunn");
        RichieRyder = PlayerPrefs.GetInt("RichieRyder");
        RufusBacari = PlayerPrefs.GetInt("RufusBacari");
        ReginalRobinson = PlayerPrefs.GetInt("ReginalRobinson");
        BobbyBarington = PlayerPrefs.GetInt("BobbyBarington");
        DexterArmstrong = PlayerPrefs.GetInt("DexterArmstrong");
        CurtisMiller = PlayerPrefs.GetInt("CurtisMiller");
        IceNBerg = PlayerPrefs.GetInt("IceNBerg");
        JeanPol = PlayerPrefs.GetInt("JeanPol");
        Vibes = PlayerPrefs.GetInt("Vibes");
        EnergyMan = PlayerPrefs.GetInt("EnergyMan");
        WYardie = PlayerPrefs.GetInt("WYardie");
        MarionTaylor = PlayerPrefs.GetInt("MarionTaylor");
        Vado = PlayerPrefs.GetInt("Vado");
        BBaton = PlayerPrefs.GetInt("BBaton");
        SteveSterling = PlayerPrefs.GetInt("SteveSterling");
        RyeYou = PlayerPrefs.GetInt("RyeYou");
        GarfielDavis = PlayerPrefs.GetInt("GarfielDavis");
        MissyHen = PlayerPrefs.GetInt("MissyHen");
        DWayneThunder = PlayerPrefs.GetInt("DWayneThunder");

        //Set our tokens
        spoolReturnType = EncryptionTelsavan._thisEncryption.FetchTheValue("totalCoinsEarned", false);
        totalMetresRun = PlayerPrefs.GetInt("totalMetresRun");
        bestSingleRun = PlayerPrefs.GetInt("bestSingleRun");
        totalPeopleBucked = PlayerPrefs.GetInt("totalPeopleBucked");
        bestSingleTotalPeopleBucked = PlayerPrefs.GetInt("bestSingleTotalPeopleBucked");
        bestSingleCoinsEarned = PlayerPrefs.GetInt("bestSingleCoinsEarned");
        totalPeopleBucked = PlayerPrefs.GetInt("totalPeopleBucked");
        totalCoinsEarnedOverLifetime = PlayerPrefs.GetInt("totalCoinsEarnedOverLifetime");

        //Power up numbers.
        TotalPowerupsCollected = PlayerPrefs.GetInt("TotalPowerupsCollected"); //Add to this when powerups are collected!
        AverageCoinsCollected = PlayerPrefs.GetInt("AverageCoinsCollected");
        AverageMetresRun = PlayerPrefs.GetInt("AverageMetresRun");
        AveragePeopleBucked = PlayerPrefs.GetInt("AveragePeopleBucked");
        AverageObjectsBroken = PlayerPrefs.GetInt("AverageObjectsBroken");
        AverageTimePerTry = PlayerPrefs.GetInt("AverageTimePerTry");
        TotalNumberOfPlays = PlayerPrefs.GetInt("TotalNumberOfPlays");

    }

    /// <summary>
    /// Holds the current coin balance. Its property adds instead of assigning, and it is persisted
    /// only through EncryptionTelsavan under "totalCoinsEarned", in SaveMoneyUpdate, SaveGameStats
    /// and the two coin methods that save immediately.
    /// </summary>
    protected int spoolReturnType = 0;

    /// <summary>
    /// The setter accumulates: with spoolReturnType at 100, SpoolReturnType = 30 leaves it at 130,
    /// and the getter then returns 130. Assigning a negative value lowers it; nothing here clamps
    /// at zero or checks for overflow.
    /// </summary>
    public int SpoolReturnType {
        get { return spoolReturnType; }
        set {
            spoolReturnType += value;
        }
    }

    /// <summary>
    /// The totals (totalMetresRun, totalPeopleBucked, totalCoinsEarnedOverLifetime) change through
    /// accumulating setters. The best-ever fields change through plain setters that replace the
    /// value.
    /// </summary>
    protected int totalMetresRun = 0;
    protected int bestSingleRun = 0;
    protected int totalPeopleBucked = 0;
    protected int bestSingleTotalPeopleBucked = 0;
    protected int bestSingleCoinsEarned = 0;
    protected int totalCoinsEarnedOverLifetime = 0;

    /// <summary>
    /// This is a plain assignment with no comparison. CheckBestSingleCoinsEarned is the method that
    /// sets it only when a value beats the stored best.
    /// </summary>
    public int BestSingleCoinsEarned {
        get { return bestSingleCoinsEarned; }
        set {
            bestSingleCoinsEarned = value;
        }
    }

    /// <summary>
    /// Adds the assigned value. PrintStats assigns the run's distance, so a total of 1000 plus a
    /// 250 m run becomes 1250; assigning the current total here would double it.
    /// </summary>
    public int TotalMetresRun {
        get { return totalMetresRun; }
        set {
            totalMetresRun += value;
        }
    }

    /// <summary>
    /// Replaces the value; PrintStats assigns it only when the new distance is strictly greater.
    /// </summary>
    public int BestSingleRun {
        get { return bestSingleRun; }
        set {
            bestSingleRun = value;
        }
    }

    /// <summary>
    /// Accumulates like TotalMetresRun, so assign the people bucked in one run, not the new total.
    /// </summary>
    public int TotalPeopleBucked {
        get { return totalPeopleBucked; }
        set {
            totalPeopleBucked += value;
        }
    }

    /// <summary>
    /// Replaces the value; CheckNewSinglePeopleBucked sets it together with the stored key.
    /// </summary>
    public int BestSingleTotalPeopleBucked {
        get { return bestSingleTotalPeopleBucked; }
        set {
            bestSingleTotalPeopleBucked = value;
        }
    }

    /// <summary>
    /// Accumulates. The coin award methods assign the same amount, doubled or not, here and to
    /// SpoolReturnType, so both grow together on each award.
    /// </summary>
    public int TotalCoinsEarnedOverLifetime {
        get { return totalCoinsEarnedOverLifetime; }
        set {
            totalCoinsEarnedOverLifetime += value;
        }
    }

    /// <summary>
    /// From here down the properties are plain auto-properties: assignment replaces the value, so
    /// callers must do the adding themselves, for example BrokeCrate += 1. Each one has a matching
    /// PlayerPrefs key that is loaded in InitialiseGameStats and written in SaveGameStats.
    /// </summary>
    public int TotalPowerupsCollected {
        get; set;
    }

    public int AverageCoinsCollected {
        get; set;
    }

    public int AverageMetresRun {
        get; set;
    }

    public int AveragePeopleBucked {
        get; set;
    }

    public int AverageObjectsBroken {
        get; set;
    }

    public int AverageTimePerTry {
        get; set;
    }

    public int TotalNumberOfPlays {
        get; set;
    }

    /// <summary>
    /// Break counters for the three breakable objects; GetCorrectStats(ObjectToBreak) reads these
    /// three.
    /// </summary>
    public int BrokeWoodenFence {
        get; set;
    }

    public int BrokeLadder
    {
        get; set;
    }

    public int BrokeMetalFence
    {
        get; set;
    }

    public int BrokeCrate
    {
        get; set;
    }

    /// <summary>
    /// Per-character counters, each stored under a key spelled like its property name and returned
    /// by GetCorrectStats(CharacterToBuck) for its matching enum member.
    /// </summary>
    public int SonnyHoliday
    {
        get; set;
    }

    public int OlZaggai
    {
        get;set;
    }

    public int ReggieBrown
    {
        get;set;
    }

    public int Pinky
    {
        get; set;
    }

    public int SylvesterStringvest
    {
        get; set;
    }

    public int MrChang
    {
        get; set;
    }

    public int PatriciaChang
    {
        get; set;
    }

    public int WinstonHurst
    {
        get; set;
    }

    public int ChefDixon
    {
        get; set;
    }

    public int LloydLovell
    {
        get; set;
    }

    public int BrianSanDal
    {
        get; set;
    }

    public int CrossyChicken
    {
        get; set;
    }

    public int LequishaHenry
    {
        get; set;
    }

    public int TanishaHenry
    {
        get; set;
    }

    public int ClintonBlack
    {
        get; set;
    }

    public int ShirleyAltieri
    {
        get; set;
    }

    public int MitsyAnnePalmer
    {
        get; set;
    }

    public int GordonHackett
    {
        get; set;
    }

    public int DelroyDSilva
    {
        get; set;
    }

    public int NeilGoat
    {
        get; set;
    }

    public int OfficerBWoyden
    {
        get; set;
    }

    public int ShellyAnneKingston
    {
        get; set;
    }

    public int OfficerPAGunn
    {
        get; set;
    }

    public int RichieRyder
    {
        get; set;
    }

    public int RufusBacari
    {
        get; set;
    }

    public int ReginalRobinson
    {
        get; set;
    }

    public int BobbyBarington
    {
        get; set;
    }

    public int DexterArmstrong
    {
        get; set;
    }

    public int CurtisMiller
    {
        get; set;
    }

    public int IceNBerg
    {
        get; set;
    }

    public int JeanPol
    {
        get; set;
    }

    public int Vibes
    {
        get; set;
    }

    public int EnergyMan
    {
        get; set;
    }

    public int WYardie
    {
        get; set;
    }

    public int MarionTaylor
    {
        get; set;
    }

    public int Vado
    {
        get; set;
    }

    public int BBaton
    {
        get; set;
    }

    public int SteveSterling
    {
        get; set;
    }

    public int RyeYou
    {
        get; set;
    }

    public int GarfielDavis
    {
        get; set;
    }

    public int MissyHen
    {
        get; set;
    }

    public int DWayneThunder
    {
        get; set;
    }

    /// <summary>
    /// Writes only the coin balance and leaves the other stats in memory; it does not call
    /// PlayerPrefs.Save.
    /// </summary>
    public void SaveMoneyUpdate() {
        EncryptionTelsavan._thisEncryption.EncryptThisDataInt("totalCoinsEarned", SpoolReturnType);
    }

    /// <summary>
    /// Writes every in-memory stat to its key, then PlayerPrefs.Save flushes them to disk. The
    /// accumulating setters mean the fields already hold totals, so this writes them as they are
    /// without adding anything.
    /// </summary>
    public void SaveGameStats() {

        // Key strings must stay identical to those read in InitialiseGameStats, or a saved value
        // will not be found on the next load and will read back as 0.
        PlayerPrefs.SetInt("BreakWoodenFence", BrokeWoodenFence);
        PlayerPrefs.SetInt("BrokeLadder", BrokeLadder);
        PlayerPrefs.SetInt("BreakCrate", BrokeCrate);
        PlayerPrefs.SetInt("BreakMetalFence", BrokeMetalFence);
        PlayerPrefs.SetInt("SonnyHoliday", SonnyHoliday);
        PlayerPrefs.SetInt("OlZaggai", OlZaggai);
        PlayerPrefs.SetInt("ReggieBrown", ReggieBrown);
        PlayerPrefs.SetInt("Pinky", Pinky);
        PlayerPrefs.SetInt("SylvesterStringvest", SylvesterStringvest);
        PlayerPrefs.SetInt("MrChang", MrChang);
        PlayerPrefs.SetInt("PatriciaChang", PatriciaChang);
        PlayerPrefs.SetInt("WinstonHurst", WinstonHurst);
        PlayerPrefs.SetInt("ChefDixon", ChefDixon);
        PlayerPrefs.SetInt("LloydLovell", LloydLovell);
        PlayerPrefs.SetInt("BrianSanDal", BrianSanDal);
        PlayerPrefs.SetInt("CrossyChicken", CrossyChicken);
        PlayerPrefs.SetInt("LequishaHenry", LequishaHenry);
        PlayerPrefs.SetInt("TanishaHenry", TanishaHenry);
        PlayerPrefs.SetInt("ClintonBlack", ClintonBlack);
        PlayerPrefs.SetInt("ShirleyAltieri", ShirleyAltieri);
        PlayerPrefs.SetInt("MitsyAnnePalmer", MitsyAnnePalmer);
        PlayerPrefs.SetInt("GordonHackett", GordonHackett);
        PlayerPrefs.SetInt("DelroyDSilva", DelroyDSilva);
        PlayerPrefs.SetInt("NeilGoat", NeilGoat);
        PlayerPrefs.SetInt("OfficerBWoyden", OfficerBWoyden);
        PlayerPrefs.SetInt("ShellyAnneKingston", ShellyAnneKingston);
        PlayerPrefs.SetInt("OfficerPAGunn", OfficerPAGunn);
        PlayerPrefs.SetInt("RichieRyder", RichieRyder);
        PlayerPrefs.SetInt("RufusBacari", RufusBacari);
        PlayerPrefs.SetInt("ReginalRobinson", ReginalRobinson);
        PlayerPrefs.SetInt("BobbyBarington", BobbyBarington);
        PlayerPrefs.SetInt("DexterArmstrong", DexterArmstrong);
        PlayerPrefs.SetInt("CurtisMiller", CurtisMiller);
        PlayerPrefs.SetInt("IceNBerg", IceNBerg);
        PlayerPrefs.SetInt("JeanPol", JeanPol);
        PlayerPrefs.SetInt("Vibes", Vibes);
        PlayerPrefs.SetInt("EnergyMan", EnergyMan);
        PlayerPrefs.SetInt("WYardie", WYardie);
        PlayerPrefs.SetInt("MarionTaylor", MarionTaylor);
        PlayerPrefs.SetInt("Vado", Vado);
        PlayerPrefs.SetInt("BBaton", BBaton);
        PlayerPrefs.SetInt("SteveSterling", SteveSterling);
        PlayerPrefs.SetInt("RyeYou", RyeYou);
        PlayerPrefs.SetInt("GarfielDavis", GarfielDavis);
        PlayerPrefs.SetInt("MissyHen", MissyHen);
        PlayerPrefs.SetInt("DWayneThunder", DWayneThunder);

        // The coin balance goes through EncryptionTelsavan; every other value in this method is a
        // plain PlayerPrefs int.
        PlayerPrefs.SetInt("totalCoinsEarnedOverLifetime", totalCoinsEarnedOverLifetime);
        EncryptionTelsavan._thisEncryption.EncryptThisDataInt("totalCoinsEarned", spoolReturnType);
        PlayerPrefs.SetInt("totalMetresRun", totalMetresRun);
        PlayerPrefs.SetInt("bestSingleRun", bestSingleRun);
        PlayerPrefs.SetInt("totalPeopleBucked", totalPeopleBucked);
        PlayerPrefs.SetInt("bestSingleTotalPeopleBucked", bestSingleTotalPeopleBucked);
        PlayerPrefs.SetInt("bestSingleCoinsEarned", BestSingleCoinsEarned);
        PlayerPrefs.SetInt("totalPeopleBucked", TotalPeopleBucked);
        //Power up numbers.
        PlayerPrefs.SetInt("TotalPowerupsCollected", TotalPowerupsCollected); //Add to this when powerups are collected!
        PlayerPrefs.SetInt("AverageCoinsCollected", AverageCoinsCollected);
        PlayerPrefs.SetInt("AverageMetresRun", AverageMetresRun);
        PlayerPrefs.SetInt("AveragePeopleBucked", AveragePeopleBucked);
        PlayerPrefs.SetInt("AverageObjectsBroken", AverageObjectsBroken);
        PlayerPrefs.SetInt("AverageTimePerTry", AverageTimePerTry);
        PlayerPrefs.SetInt("TotalNumberOfPlays", TotalNumberOfPlays);

        // This is the only PlayerPrefs.Save call in this class. Keys written by the other methods
        // reach disk at this point, or whenever Unity saves PlayerPrefs itself, such as on a
        // normal quit.
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Returns a display name for the three handled breakables; any other ObjectToBreak value falls
    /// through and returns string.Empty.
    /// </summary>
    public string FetchStringNameOfBreakable(CharacterChildBreak.ObjectToBreak objToBreak) {
        string _stringFetched = string.Empty;
        switch(objToBreak) {
            case CharacterChildBreak.ObjectToBreak.CRATE:
                _stringFetched = "crate";
                break;
            case CharacterChildBreak.ObjectToBreak.FENCE_METAL:
                _stringFetched = "metal fence";
                break;
            case CharacterChildBreak.ObjectToBreak.FENCE_WOOD:
                _stringFetched = "wooden fence";
                break;
        }
        return _stringFetched;
    }

    /// <summary>
    /// The order matters. The singleton is set first, the "DebugStats" flag is read before any coin
    /// award can be doubled, and then InitialiseGameStats fills the values.
    /// EncryptionTelsavan._thisEncryption must already be assigned when this runs, because both
    /// calls use it.
    /// </summary>
    void Awake() {
        _thisGameStats = this;
        DebugStats();
        InitialiseGameStats();
    }

    /// <summary>
    /// Returns the stored break count for the given object; unhandled enum values return 0.
    /// </summary>
    public int GetCorrectStats(CharacterChildBreak.ObjectToBreak _objectToBreak) {
        int _val = 0;
        switch (_objectToBreak) {
            case(CharacterChildBreak.ObjectToBreak.CRATE):
                _val = BrokeCrate;
                break;
            case (CharacterChildBreak.ObjectToBreak.FENCE_METAL):
                _val = BrokeMetalFence;
                break;
            case (CharacterChildBreak.ObjectToBreak.FENCE_WOOD):
                _val = BrokeWoodenFence;
                break;
        }
        return _val;
    }

    /// <summary>
    /// Compares against the value in PlayerPrefs, not the field, and uses a strict test. With 12
    /// stored, 15 writes 15 to both the key and the property and returns true, while 12 returns
    /// false. The key is set at once but reaches disk only when PlayerPrefs is saved.
    /// </summary>
    public bool CheckNewSinglePeopleBucked(int _num) {
        if (_num > PlayerPrefs.GetInt("bestSingleTotalPeopleBucked")) {
            PlayerPrefs.SetInt("bestSingleTotalPeopleBucked", _num);
            BestSingleTotalPeopleBucked = _num;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Also compares strictly against the stored key, but on a new best it updates only the
    /// property. The key "bestSingleCoinsEarned" keeps its old value until SaveGameStats writes it,
    /// and that old value is what this comparison reads.
    /// </summary>
    public bool CheckBestSingleCoinsEarned(int _num) {
        if (_num > PlayerPrefs.GetInt("bestSingleCoinsEarned")) {
            BestSingleCoinsEarned = _num;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns cnDblrBght unchanged, so other classes can see whether coin awards are being
    /// doubled.
    /// </summary>
    public bool praIkz()
    {
        return cnDblrBght;
    }

    /// <summary>
    /// Each handled enum member returns one per-character property. Enum member names and property
    /// names do not always line up, so the pairing is defined only by this switch; check it when
    /// adding a character. Members not listed return 0.
    /// </summary>
    public int GetCorrectStats(CharacterChildBuck.CharacterToBuck _charToBuck) {
        int _val = 0;
        switch (_charToBuck) {
            case(CharacterChildBuck.CharacterToBuck.OL_ZAGGAI):
                _val = OlZaggai;
                break;
            case (CharacterChildBuck.CharacterToBuck.SONNY_HOLIDAY):
                _val = SonnyHoliday;
                break;
            case (CharacterChildBuck.CharacterToBuck.DAVINA_BROWN):
                _val = ReggieBrown;
                break;
            case (CharacterChildBuck.CharacterToBuck.PINKY):
                _val = Pinky;
                break;
            case (CharacterChildBuck.CharacterToBuck.BIGGA_D):
                _val = SylvesterStringvest;
                break;
            case (CharacterChildBuck.CharacterToBuck.PATRICK_PENFOLD):
                _val = MrChang;
                break;
            case (CharacterChildBuck.CharacterToBuck.PATRICIA_PENFOLD):
                _val = PatriciaChang;
                break;
            case (CharacterChildBuck.CharacterToBuck.WINSTON_HURST):
                _val = WinstonHurst;
                break;
            case (CharacterChildBuck.CharacterToBuck.CHEF_DIXON):
                _val = ChefDixon;
                break;
            case (CharacterChildBuck.CharacterToBuck.LLOYD_LOVELL):
                _val = LloydLovell;
                break;
            case (CharacterChildBuck.CharacterToBuck.BRIAN_SANDAL):
                _val = BrianSanDal;
                break;
            case (CharacterChildBuck.CharacterToBuck.CROSSY_CHICKEN):
                _val = CrossyChicken;
                break;
            case (CharacterChildBuck.CharacterToBuck.LEQUISHA_HENRY):
                _val = LequishaHenry;
                break;
            case (CharacterChildBuck.CharacterToBuck.TANISHA_HENRY):
                _val = TanishaHenry;
                break;
            case (CharacterChildBuck.CharacterToBuck.CLINTON_BLACK):
                _val = ClintonBlack;
                break;
            case (CharacterChildBuck.CharacterToBuck.SHIRLEY_ALTIERI):
                _val = ShirleyAltieri;
                break;
            case (CharacterChildBuck.CharacterToBuck.MITSY_ANNE_PALMER):
                _val = MitsyAnnePalmer;
                break;
            case (CharacterChildBuck.CharacterToBuck.GORDAN_HACKETT):
                _val = GordonHackett;
                break;
            case (CharacterChildBuck.CharacterToBuck.DELROY_D_SILVA):
                _val = DelroyDSilva;
                break;
            case (CharacterChildBuck.CharacterToBuck.NEIL_GOATER):
                _val = NeilGoat;
                break;
            case (CharacterChildBuck.CharacterToBuck.OFFICER_B_WOYDEM):
                _val = OfficerBWoyden;
                break;
            case (CharacterChildBuck.CharacterToBuck.SHELLY_ANNE_KINGSTON):
                _val = ShellyAnneKingston;
                break;
            case (CharacterChildBuck.CharacterToBuck.OFFICER_P_A_GUNN):
                _val = OfficerPAGunn;
                break;
            case (CharacterChildBuck.CharacterToBuck.RICHIE_RYDER):
                _val = RichieRyder;
                break;
            case (CharacterChildBuck.CharacterToBuck.RUFUS_BACARI):
                _val = RufusBacari;
                break;
            case (CharacterChildBuck.CharacterToBuck.REGINALD_ROBINSON):
                _val = ReginalRobinson;
                break;
            case (CharacterChildBuck.CharacterToBuck.BOBBY_BARRINGTON):
                _val = BobbyBarington;
                break;
            case (CharacterChildBuck.CharacterToBuck.DEXTER_ARMSTRONG):
                _val = DexterArmstrong;
                break;
            case (CharacterChildBuck.CharacterToBuck.CURTIS_MILLER):
                _val = CurtisMiller;
                break;
            case (CharacterChildBuck.CharacterToBuck.ICEBERG):
                _val = IceNBerg;
                break;
            case (CharacterChildBuck.CharacterToBuck.JEAN_PAUL):
                _val = JeanPol;
                break;
            case (CharacterChildBuck.CharacterToBuck.VIBES):
                _val = Vibes;
                break;
            case (CharacterChildBuck.CharacterToBuck.ENERGY_MAN):
                _val = EnergyMan;
                break;
            case (CharacterChildBuck.CharacterToBuck.W_YARDIE):
                _val = WYardie;
                break;
            case (CharacterChildBuck.CharacterToBuck.MARION_TAYLOR):
                _val = MarionTaylor;
                break;
            case (CharacterChildBuck.CharacterToBuck.VADO):
                _val = Vado;
                break;
            case (CharacterChildBuck.CharacterToBuck.B_BATON):
                _val = BBaton;
                break;
            case (CharacterChildBuck.CharacterToBuck.STEVE_STERLING):
                _val = SteveSterling;
                break;
            case (CharacterChildBuck.CharacterToBuck.RIYU):
                _val = RyeYou;
                break;
            case (CharacterChildBuck.CharacterToBuck.GARFIELD_DAVIS):
                _val = GarfielDavis;
                break;
            case (CharacterChildBuck.CharacterToBuck.MISS_HEN):
                _val = MissyHen;
                break;
            case (CharacterChildBuck.CharacterToBuck.D_WAYNE_THUNDER):
                _val = DWayneThunder;
                break;
        }
        return _val;
    }

    /// <summary>
    /// A bonus of 50 adds 100 when cnDblrBght is true and 50 when it is false. The same amount goes
    /// to SpoolReturnType and TotalCoinsEarnedOverLifetime through their accumulating setters. Both
    /// values are then written to their keys straight away, without PlayerPrefs.Save.
    /// </summary>
    public void SaveBonusCoinsFromUnlock(int _bonus) {
        int _andInTotal = _bonus * (cnDblrBght ? 2 : 1);
        SpoolReturnType = _andInTotal;
        TotalCoinsEarnedOverLifetime = _andInTotal;
        PlayerPrefs.SetInt("totalCoinsEarnedOverLifetime", TotalCoinsEarnedOverLifetime);
        EncryptionTelsavan._thisEncryption.EncryptThisDataInt("totalCoinsEarned", spoolReturnType);
    }

    /// <summary>
    /// Same steps as SaveBonusCoinsFromUnlock, but the amount comes from the string returned by
    /// UICurryGoat.FinalCoins(). It is parsed with int.Parse, which throws if the string is not a
    /// plain integer. For example, "120" adds 120, or 240 when cnDblrBght is true.
    /// </summary>
    public void SaveDoubledCoinsFromWatchingVideoAd() {
        int _andInTotal = int.Parse(UICurryGoat.FinalCoins()) * (cnDblrBght ? 2 : 1);
        SpoolReturnType = _andInTotal;
        TotalCoinsEarnedOverLifetime = _andInTotal;
        PlayerPrefs.SetInt("totalCoinsEarnedOverLifetime", TotalCoinsEarnedOverLifetime);
        EncryptionTelsavan._thisEncryption.EncryptThisDataInt("totalCoinsEarned", spoolReturnType);
    }

    /// <summary>
    /// Adds the run's coins to memory only, with the same parsing and doubling as the video method.
    /// They are stored when SaveGameStats or one of the immediate coin savers runs later.
    /// </summary>
    public void SaveCoinsEarned() {
        int _andInTotal = int.Parse(UICurryGoat.FinalCoins()) * (cnDblrBght ? 2 : 1);
        SpoolReturnType = _andInTotal;
        TotalCoinsEarnedOverLifetime = _andInTotal;
    }

    /// <summary>
    /// Updates and saves rather than printing. The run's distance from UICurryGoat.FinalDistance()
    /// is added to TotalMetresRun, BestSingleRun is replaced if beaten, the highest combo is
    /// stored, and SaveGameStats then writes and flushes everything. int.Parse throws if the
    /// distance string is not a plain integer.
    /// </summary>
    public void PrintStats() {

        //Total metres.
        TotalMetresRun = int.Parse(UICurryGoat.FinalDistance());

        //Best single run ever.
        if (int.Parse(UICurryGoat.FinalDistance()) > BestSingleRun) {
            // Uses a strict test, so a run equal to the current best leaves it unchanged.
            BestSingleRun = int.Parse(UICurryGoat.FinalDistance());
        }

        // HighestCombo has no field here and is kept only in PlayerPrefs. It is written straight
        // to its key when beaten, and a missing key reads as 0.
        if (UICurryGoat.highestComboCount > PlayerPrefs.GetInt("HighestCombo")) {
            PlayerPrefs.SetInt("HighestCombo", UICurryGoat.highestComboCount);
        }

        // Must come last so the distance and combo updates above are included in the write and
        // flush.
        SaveGameStats();
    }

}
