using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MansSpawner : MonoBehaviour {

	public static MansSpawner _thisMansSpawner;
	
	//Definition of all mandems
	public GameObject[] mandems; //Will be slowly filled over time as more characters are uonlocked in the game
	//The chackins
	public GameObject[] chackins; //Always only 2 in this array
	public PostGameStatsScreen postGameStatsScreen;
	
	//Will be set to true when these crossers are loaded
	private bool crossyChickenUnlocked;
	private bool missyChickenUnlocked;
	
	public Transform[] walkSpawnPoints;
	public Transform[] groupSpawnPointsLEFT;
	public Transform[] groupSpawnPointsRIGHT;
	
	public Transform groupLeftCentre;
	public Transform groupRightCentre;
	public Transform[] crossRoadpawnPoints;
	
	
	//These are being used for spawning (randomised)
	private Vector2 timerGroup = new Vector2 (1.5f, 4f);
	private Vector2 timerRunningAtUser = new Vector2 (0.5f, 1f);
	private Vector2 timerCrossing = new Vector2 (0.5f, 2.5f);
	
	//Vector2 only used for timing the end when they cross road
	private Vector2 timerChicken = new Vector2 (0.5f, 2.5f);
	
	//This is a temp holder for spawning in anytype - its job then is to hold the reference for the AI to set upon spawning in
	private Transform tempInstantiatedTransform;
	
	private List <int> groupSpawnPointsNotUsedList = new List <int> ();
	
	private List <TypeOfMans.TypesOfMans> mansUserHasHit = new List<TypeOfMans.TypesOfMans> ();

    public void UpdateAllSpawnTimers(int _frequency)
    {
        switch (_frequency)
        {
            //goes from 0-4, 0 being the least amount of spawning, 4 being the most
            case 0:
                timerGroup = new Vector2(1.75f, 4.25f);
                timerRunningAtUser = new Vector2(0.75f, 1.25f);
                timerCrossing = new Vector2(1f, 2.75f);
                break;
            case 1:
                timerGroup = new Vector2(1.5f, 4.25f);
                timerRunningAtUser = new Vector2(0.65f, 1.15f);
                timerCrossing = new Vector2(.75f, 2.75f);
                break;
            case 2:
                timerGroup = new Vector2(1.5f, 4f);
                timerRunningAtUser = new Vector2(.5f, 1f);
                timerCrossing = new Vector2(.5f, 2.5f);
                break;
            case 3:
                timerGroup = new Vector2(1.25f, 3f);
                timerRunningAtUser = new Vector2(.5f, .75f);
                timerCrossing = new Vector2(.5f, 2.25f);
                break;
            case 4:
                timerGroup = new Vector2(1.15f, 2.75f);
                timerRunningAtUser = new Vector2(.4f, .65f);
                timerCrossing = new Vector2(.45f, 1.75f);
                break;
            default:
                break;
        }
    }

    public void StartAfterTutorial()
    {
        Start();
    }
    private void Awake()
    {
        _thisMansSpawner = this;
    }

    void Start()
    {
        //This loads all the mans that we need into a list
        mandems = LoadUnlockedCharacters();

        //Clear so starts in game with 0 men hit - makes more sense with unlockedChallenges this way
        mansUserHasHit.Clear ();
        StartCoroutine (SpawnGroup (0f));
        StartCoroutine (SpawnMandemsRunningAtUser (0f));

        if (crossyChickenUnlocked == true)
        {
            if (missyChickenUnlocked == true)
            {
                StartCoroutine(SpawnBothChicken(0f));
                print("BOTH");
            }
            else
            {
                StartCoroutine(SpawnCrossyChicken(0f));
                print("single");
            }
        }

        StartCoroutine (SpawnCrosser (0f));
    }

    public int TotalPeopleHit()
    {
        return mansUserHasHit.Count;
    }
    
    private GameObject[] LoadUnlockedCharacters()
    {
        //Returns the dictionary for this gallery item
        Dictionary<int, bool> unlockedCharacterReferences = GalleryUnlockedItems._thisGalleryUnlockedItems.FetchListOfUnlockedCharacters();

        int amount = 0;
        int indexPosition = 0;
        //Outlines how many to take in, unlocked chackins are not counted
        int loadCharacterCount = EncryptionTelsavan._thisEncryption.FetchValueLowEncryption("LoadCharacterCount");
        int[] unlockedCharacterIndexes = new int[loadCharacterCount];

        //Sets them to false when enters the method - so crossy chicken won't show in the data if they aren't unlocked
        crossyChickenUnlocked = false;
        missyChickenUnlocked = false;
        
        //Fill the temp object
        for (int i = 0; i < unlockedCharacterReferences.Count; i++)
        {
            if (unlockedCharacterReferences[i] == true) //The pair is active and unlocked
            {
                if (i == 11)
                {
                    //This is crossy chicken and hasn't been invlcuded in the count - so we need to jump it to somewhere in the actual spawn areas
                    chackins[0] = mandems[i];
                    crossyChickenUnlocked = true;
                }
                else if (i == 40)
                {
                    //Miss hen
                    chackins[1] = mandems[i];
                    missyChickenUnlocked = true;
                }
                else
                {
                    amount++;
                    //Enter array
                    unlockedCharacterIndexes[indexPosition] = i;
                    indexPosition++;
                }
            }
        }

        // create an array (amount from indexPosition)
        GameObject[] actuallyUsed = new GameObject[amount];
        
        //Fill the array
        for (int i = 0; i < actuallyUsed.Length; i++)
        {
            //take the int of the index and return the value to the list index
            actuallyUsed[i] = mandems[unlockedCharacterIndexes[i]];
        }

        return actuallyUsed;
    }
	public void AddNewMandemsHit(TypeOfMans.TypesOfMans _hitMans)
	{
		//If it returns a valid type on the enum, key into the list and save to the stats
		if(_hitMans != TypeOfMans.TypesOfMans.NULL)
		{
			mansUserHasHit.Add(_hitMans);
			
			SaveManHitInStats(_hitMans);
		}
	}
	
	private void SaveManHitInStats(TypeOfMans.TypesOfMans _hitMans)
	{
		GameStatsOverall._thisGameStats.TotalPeopleBucked = 1; //+1 when someone is hit - you bucked a man
		
		switch (_hitMans)
		{
			case TypeOfMans.TypesOfMans.B_BANTON:
			GameStatsOverall._thisGameStats.BBaton++;
			break;
			case TypeOfMans.TypesOfMans.BARRINGTON:
			GameStatsOverall._thisGameStats.BobbyBarington++;
			break;
			case TypeOfMans.TypesOfMans.BIGGA_D:
			GameStatsOverall._thisGameStats.SylvesterStringvest++;
			break;
			case TypeOfMans.TypesOfMans.BRIAN_SANDAL:
			GameStatsOverall._thisGameStats.BrianSanDal++;
			break;
			case TypeOfMans.TypesOfMans.CHEF_DIXON:
			GameStatsOverall._thisGameStats.ChefDixon++;
			break;
			case TypeOfMans.TypesOfMans.CLINTON_BLACK:
			GameStatsOverall._thisGameStats.ClintonBlack++;
			break;
			case TypeOfMans.TypesOfMans.CROSSY_CHICKEN:
			GameStatsOverall._thisGameStats.CrossyChicken++;
			break;
			case TypeOfMans.TypesOfMans.CURTIS_MILLER:
			GameStatsOverall._thisGameStats.CurtisMiller++;
			break;
			case TypeOfMans.TypesOfMans.DAVINA_BROWN:
			GameStatsOverall._thisGameStats.ReggieBrown++;
			break;
			case TypeOfMans.TypesOfMans.DELROY_DESILVA:
			GameStatsOverall._thisGameStats.DelroyDSilva++;
			break;
			case TypeOfMans.TypesOfMans.DEXTER_ARMSTRONG:
			GameStatsOverall._thisGameStats.DexterArmstrong++;
			break;
			case TypeOfMans.TypesOfMans.DWAYNE_THUNDER:
			GameStatsOverall._thisGameStats.DWayneThunder++;
			break;
			case TypeOfMans.TypesOfMans.ENERGY_MAN:
			GameStatsOverall._thisGameStats.EnergyMan++;
			break;
			case TypeOfMans.TypesOfMans.GARFIELD_DAVIS:
			GameStatsOverall._thisGameStats.GarfielDavis++;
			break;
			case TypeOfMans.TypesOfMans.GORDON_HACKETT:
			GameStatsOverall._thisGameStats.GordonHackett++;
			break;
			case TypeOfMans.TypesOfMans.ICENBERG:
			GameStatsOverall._thisGameStats.IceNBerg++;
			break;
			case TypeOfMans.TypesOfMans.JEAN_PAUL:
			GameStatsOverall._thisGameStats.JeanPol++;
			break;
			case TypeOfMans.TypesOfMans.LEQUISHA_HENRY:
			GameStatsOverall._thisGameStats.LequishaHenry++;
			break;
			case TypeOfMans.TypesOfMans.LLOYD_LOVELL:
			GameStatsOverall._thisGameStats.LloydLovell++;
			break;
			case TypeOfMans.TypesOfMans.MARION_TAYLOR:
			GameStatsOverall._thisGameStats.MarionTaylor++;
			break;
			case TypeOfMans.TypesOfMans.MISS_HEN:
			GameStatsOverall._thisGameStats.MissyHen++;
			break;
			case TypeOfMans.TypesOfMans.MISTY_ANNE_PALMER:
			GameStatsOverall._thisGameStats.MitsyAnnePalmer++;
			break;
			case TypeOfMans.TypesOfMans.NEIL_GOATER:
			GameStatsOverall._thisGameStats.NeilGoat++;
			break;
			case TypeOfMans.TypesOfMans.OFFICER_B_WOYDEM:
			GameStatsOverall._thisGameStats.OfficerBWoyden++;
			break;
			case TypeOfMans.TypesOfMans.OFFICER_P_A_GUNN:
			GameStatsOverall._thisGameStats.OfficerPAGunn++;
			break;
			case TypeOfMans.TypesOfMans.OL_ZAGGAI:
			GameStatsOverall._thisGameStats.OlZaggai++;
			break;
			case TypeOfMans.TypesOfMans.PATRICIA:
			GameStatsOverall._thisGameStats.PatriciaChang++;
			break;
			case TypeOfMans.TypesOfMans.PATRICK:
			GameStatsOverall._thisGameStats.MrChang++;
			break;
			case TypeOfMans.TypesOfMans.PINKY:
			GameStatsOverall._thisGameStats.Pinky++;
			break;
			case TypeOfMans.TypesOfMans.REGINAL_ROBINSON:
			GameStatsOverall._thisGameStats.ReginalRobinson++;
			break;
			case TypeOfMans.TypesOfMans.RICHIE_RYDER:
			GameStatsOverall._thisGameStats.RichieRyder++;
			break;
			case TypeOfMans.TypesOfMans.RUFUS_BACARI:
			GameStatsOverall._thisGameStats.RufusBacari++;
			break;
			case TypeOfMans.TypesOfMans.RYE_YOU:
			GameStatsOverall._thisGameStats.RyeYou++;
			break;
			case TypeOfMans.TypesOfMans.SHELLY_ANNE_KINGSTON:
			GameStatsOverall._thisGameStats.ShellyAnneKingston++;
			break;
			case TypeOfMans.TypesOfMans.SHIRLEY_ALTIERI:
			GameStatsOverall._thisGameStats.ShirleyAltieri++;
			break;
			case TypeOfMans.TypesOfMans.SONNY_HOLIDAY:
			GameStatsOverall._thisGameStats.SonnyHoliday++;
			break;
			case TypeOfMans.TypesOfMans.STEVE_STERLING:
			GameStatsOverall._thisGameStats.SteveSterling++;
			break;
			case TypeOfMans.TypesOfMans.TANISHA_HENRY:
			GameStatsOverall._thisGameStats.TanishaHenry++;
			break;
			case TypeOfMans.TypesOfMans.VADO:
			GameStatsOverall._thisGameStats.Vado++;
			break;
			case TypeOfMans.TypesOfMans.VIBES:
			GameStatsOverall._thisGameStats.Vibes++;
			break;
			case TypeOfMans.TypesOfMans.WHITE_YARDIE:
			GameStatsOverall._thisGameStats.WYardie++;
			break;
			case TypeOfMans.TypesOfMans.WINSTON_HURST:
			GameStatsOverall._thisGameStats.WinstonHurst++;
			break;
			default:
			//Just for case - do nothing, should always be set to one of the above though when goes in
			break;
		}
	}
	
	public void PopulatePostGameScreen()
	{
		postGameStatsScreen.PopulateHitMansArea(mansUserHasHit);
		//Also used in challenges to see how many people user has hit IN TOTAL in all games
		EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION("TotalMansBucked", EncryptionTelsavan._thisEncryption.FetchValueLowEncryption("TotalMansBucked") + mansUserHasHit.Count);
	}
	
	public int ChallengesNumberOfBucked()
	{
		return mansUserHasHit.Count;
	}
	
	public void PrintTestMANS()
	{
		if(mansUserHasHit.Count > 0)
		{
			print (" Number of mans hit is: " + mansUserHasHit.Count  );
			for(int i = 0; i < mansUserHasHit.Count; i++)
			{
				print (i + ": " + mansUserHasHit[i]);
			}
		}
	}

    public void GameOverStopSpawning()
    {
        //Called from carHandler to stop mans spawning
        StopAllCoroutines();
    }

    public void RestartSpawning()
    {
        //If restarted game - spawn everything again (reference from carhandler)
        StartCoroutine(SpawnGroup(0f));
        StartCoroutine(SpawnMandemsRunningAtUser(0f));
        StartCoroutine(SpawnCrosser(0f));
        if (crossyChickenUnlocked == true)
        {
            StartCoroutine(missyChickenUnlocked == true ? SpawnBothChicken(0f) : SpawnCrossyChicken(0f));
        }
    }
	
	private IEnumerator SpawnMandemsRunningAtUser(float delay)
	{
		yield return new WaitForSeconds (delay);
		
		//Spawn a man based on the count of the size of the mandems array
		tempInstantiatedTransform = EZ_Pooling.EZ_PoolManager.Spawn(mandems[Random.Range(0, mandems.Length)].transform, Vector3.zero, Quaternion.identity);
		tempInstantiatedTransform.transform.GetComponent<MandemsAI>().MansSpawnType = MandemsAI.MandemsSpawnType.RUNNING_AT_BILLY_GOAT;
		tempInstantiatedTransform.transform.parent = null;
		//Call coroutine again in some time
		StartCoroutine (SpawnMandemsRunningAtUser(Random.Range(timerRunningAtUser.x, timerRunningAtUser.y)));
	}
	
	private IEnumerator SpawnCrosser(float delay)
	{
		yield return new WaitForSeconds (delay);
		
		//Spawn a man based on the count of the size of the mandems array
		tempInstantiatedTransform = EZ_Pooling.EZ_PoolManager.Spawn(mandems[Random.Range(0, mandems.Length)].transform, Vector3.zero, Quaternion.identity);
		
		switch (Random.Range(0, 2))
		{
			case 0:
			tempInstantiatedTransform.transform.GetComponent<MandemsAI>().MansSpawnType = MandemsAI.MandemsSpawnType.LEFT_CROSSER_HEADING_RIGHT;
			break;
			case 1:
			tempInstantiatedTransform.transform.GetComponent<MandemsAI>().MansSpawnType = MandemsAI.MandemsSpawnType.RIGHT_CROSSER_HEADING_LEFT;
			break;
			default:
			break;
		}

        tempInstantiatedTransform.transform.parent = null;
		//Call coroutine again in some time
		StartCoroutine (SpawnCrosser(Random.Range(timerCrossing.x, timerCrossing.y)));
	}
	
	private IEnumerator SpawnCrossyChicken(float delay)
	{
		yield return new WaitForSeconds (delay);
		
		groupSpawnPointsNotUsedList.Clear ();
		
		for (int i = 0; i < 5; i++)
		{
			groupSpawnPointsNotUsedList.Add (i);
		}
		
		switch (Random.Range(0, 2))
		{
			case 0:
			for (int i = 0; i < Random.Range (3, 6); i++ )
			{
				//Spawn a man based on the count of the size of the mandems array
				tempInstantiatedTransform = EZ_Pooling.EZ_PoolManager.Spawn(chackins[0].transform, Vector3.zero, Quaternion.identity);
				tempInstantiatedTransform.transform.GetComponent<ChackinAI>().MansSpawnType = RandomGroupPositionPickerForChicken(true);
				
				tempInstantiatedTransform.transform.GetComponent<ChackinAI>().MansSpawnType = ChackinAI.MandemsSpawnType.LEFT_CROSSER_HEADING_RIGHT;
			}
				
			break;
			case 1:
			for (int i = 0; i < Random.Range (3, 6); i++ )
			{
				//Spawn a man based on the count of the size of the mandems array
				tempInstantiatedTransform = EZ_Pooling.EZ_PoolManager.Spawn(chackins[0].transform, Vector3.zero, Quaternion.identity);
				tempInstantiatedTransform.transform.GetComponent<ChackinAI>().MansSpawnType = RandomGroupPositionPickerForChicken(false);
				
				tempInstantiatedTransform.transform.GetComponent<ChackinAI>().MansSpawnType = ChackinAI.MandemsSpawnType.RIGHT_CROSSER_HEADING_LEFT;
			}
				
			break;
			default:
			break;
		}

        tempInstantiatedTransform.transform.parent = null;
		//Call coroutine again in some time
		StartCoroutine (SpawnCrossyChicken(Random.Range(timerChicken.x, timerChicken.y)));
	}

	private IEnumerator SpawnBothChicken(float delay)
	{
		yield return new WaitForSeconds (delay);

		groupSpawnPointsNotUsedList.Clear ();

		for (int i = 0; i < 5; i++)
		{
			groupSpawnPointsNotUsedList.Add (i);
		}
		
		switch (Random.Range(0, 2))
		{
			case 0:
			for (int i = 0; i < Random.Range (3, 6); i++ )
			{
				//Spawn a man based on the count of the size of the mandems array
				tempInstantiatedTransform = EZ_Pooling.EZ_PoolManager.Spawn(chackins[Random.Range (0, 2)].transform, Vector3.zero, Quaternion.identity);
				tempInstantiatedTransform.transform.GetComponent<ChackinAI>().MansSpawnType = RandomGroupPositionPickerForChicken(true);
			}
				
			break;
			case 1:
			for (int i = 0; i < Random.Range (3, 6); i++ )
			{
				//Spawn a man based on the count of the size of the mandems array
				tempInstantiatedTransform = EZ_Pooling.EZ_PoolManager.Spawn(chackins[Random.Range (0, 2)].transform, Vector3.zero, Quaternion.identity);
				tempInstantiatedTransform.transform.GetComponent<ChackinAI>().MansSpawnType = RandomGroupPositionPickerForChicken(false);
			}
				
			break;
			default:
			break;
		}

        tempInstantiatedTransform.transform.parent = null;
		//Call coroutine again in some time
		StartCoroutine (SpawnBothChicken(Random.Range(timerChicken.x, timerChicken.y)));
	}
	
	private IEnumerator SpawnGroup(float delay)
	{
		yield return new WaitForSeconds (delay);

        groupSpawnPointsNotUsedList.Clear();
        for (int i = 0; i < 5; i++)
		{
			groupSpawnPointsNotUsedList.Add (i);
		}
				
		switch (Random.Range(0, 2))
		{
		case 0:
			for (int i = 0; i < Random.Range (2, 6); i++ )
			{
				//Spawn a man based on the count of the size of the mandems array
				tempInstantiatedTransform = EZ_Pooling.EZ_PoolManager.Spawn(mandems[Random.Range(0, mandems.Length)].transform, Vector3.zero, Quaternion.identity);
				tempInstantiatedTransform.transform.GetComponent<MandemsAI>().MansSpawnType = RandomGroupPositionPicker(true);
			}
				
			break;
		case 1:
			for (int i = 0; i < Random.Range (2, 6); i++ )
			{
				//Spawn a man based on the count of the size of the mandems array
				tempInstantiatedTransform = EZ_Pooling.EZ_PoolManager.Spawn(mandems[Random.Range(0, mandems.Length)].transform, Vector3.zero, Quaternion.identity);
				tempInstantiatedTransform.transform.GetComponent<MandemsAI>().MansSpawnType = RandomGroupPositionPicker(false);
			}
				
			break;
		default:
			break;
		}
		
		tempInstantiatedTransform.transform.parent = null;
		//Call coroutine again in some time
		StartCoroutine (SpawnGroup(Random.Range(timerGroup.x, timerGroup.y)));
	}
	
	private MandemsAI.MandemsSpawnType RandomGroupPositionPicker(bool _left)
	{
		MandemsAI.MandemsSpawnType _spawnType = MandemsAI.MandemsSpawnType.GROUP_LEFT_0;

		if(_left)
		{
			switch (groupSpawnPointsNotUsedList[Random.Range(0, groupSpawnPointsNotUsedList.Count)]) 
			{
				case 0:
				_spawnType = MandemsAI.MandemsSpawnType.GROUP_LEFT_0;
				groupSpawnPointsNotUsedList.Remove (0);
				break;
				case 1:
				_spawnType = MandemsAI.MandemsSpawnType.GROUP_LEFT_1;
				groupSpawnPointsNotUsedList.Remove (1);
				break;
				case 2:
				_spawnType = MandemsAI.MandemsSpawnType.GROUP_LEFT_2;
				groupSpawnPointsNotUsedList.Remove (2);
				break;
				case 3:
				_spawnType = MandemsAI.MandemsSpawnType.GROUP_LEFT_3;
				groupSpawnPointsNotUsedList.Remove (3);
				break;
				case 4:
				_spawnType = MandemsAI.MandemsSpawnType.GROUP_LEFT_4;
				groupSpawnPointsNotUsedList.Remove (4);
				break;
				default:
				break;
			}
		}
		else
		{
			switch (groupSpawnPointsNotUsedList[Random.Range (0, groupSpawnPointsNotUsedList.Count)])
			{
				case 0:
				_spawnType = MandemsAI.MandemsSpawnType.GROUP_RIGHT_0;
				groupSpawnPointsNotUsedList.Remove (0);
				break;
				case 1:
				_spawnType = MandemsAI.MandemsSpawnType.GROUP_RIGHT_1;
				groupSpawnPointsNotUsedList.Remove (1);
				break;
				case 2:
				_spawnType = MandemsAI.MandemsSpawnType.GROUP_RIGHT_2;
				groupSpawnPointsNotUsedList.Remove (2);
				break;
				case 3:
				_spawnType = MandemsAI.MandemsSpawnType.GROUP_RIGHT_3;
				groupSpawnPointsNotUsedList.Remove (3);
				break;
				case 4:
				_spawnType = MandemsAI.MandemsSpawnType.GROUP_RIGHT_4;
				groupSpawnPointsNotUsedList.Remove (4);
				break;
				default:
				break;
			}
		}
		
		return _spawnType;
	}

    private ChackinAI.MandemsSpawnType RandomGroupPositionPickerForChicken(bool _left)
    {
        ChackinAI.MandemsSpawnType _spawnType = ChackinAI.MandemsSpawnType.GROUP_LEFT_0;

        if (_left)
        {
            switch (groupSpawnPointsNotUsedList[Random.Range(0, groupSpawnPointsNotUsedList.Count)])
            {
                case 0:
                    _spawnType = ChackinAI.MandemsSpawnType.GROUP_LEFT_0;
                    groupSpawnPointsNotUsedList.Remove(0);
                    break;
                case 1:
                    _spawnType = ChackinAI.MandemsSpawnType.GROUP_LEFT_1;
                    groupSpawnPointsNotUsedList.Remove(1);
                    break;
                case 2:
                    _spawnType = ChackinAI.MandemsSpawnType.GROUP_LEFT_2;
                    groupSpawnPointsNotUsedList.Remove(2);
                    break;
                case 3:
                    _spawnType = ChackinAI.MandemsSpawnType.GROUP_LEFT_3;
                    groupSpawnPointsNotUsedList.Remove(3);
                    break;
                case 4:
                    _spawnType = ChackinAI.MandemsSpawnType.GROUP_LEFT_4;
                    groupSpawnPointsNotUsedList.Remove(4);
                    break;
                default:
                    break;
            }
        }
        else
        {
            switch (groupSpawnPointsNotUsedList[Random.Range(0, groupSpawnPointsNotUsedList.Count)])
            {
                case 0:
                    _spawnType = ChackinAI.MandemsSpawnType.GROUP_RIGHT_0;
                    groupSpawnPointsNotUsedList.Remove(0);
                    break;
                case 1:
                    _spawnType = ChackinAI.MandemsSpawnType.GROUP_RIGHT_1;
                    groupSpawnPointsNotUsedList.Remove(1);
                    break;
                case 2:
                    _spawnType = ChackinAI.MandemsSpawnType.GROUP_RIGHT_2;
                    groupSpawnPointsNotUsedList.Remove(2);
                    break;
                case 3:
                    _spawnType = ChackinAI.MandemsSpawnType.GROUP_RIGHT_3;
                    groupSpawnPointsNotUsedList.Remove(3);
                    break;
                case 4:
                    _spawnType = ChackinAI.MandemsSpawnType.GROUP_RIGHT_4;
                    groupSpawnPointsNotUsedList.Remove(4);
                    break;
                default:
                    break;
            }
        }

        return _spawnType;
    }
}
