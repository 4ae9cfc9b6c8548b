using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AreaSpawner : MonoBehaviour
{
    public static AreaSpawner instance;

    public GameObject[] pooledAreas;
    public string[] pooledAreaSceneNames;
    public bool populatedPooledAreas;
    public GameObject[] unlockedAreas;

    private int areaLoadCounter;
    private List<GameObject> areasInUse = new List<GameObject>();
    private List<GameObject> areasNotInUse = new List<GameObject>();
    private int areasCount;

    private void Awake()
    {

        instance = this;

        if (!populatedPooledAreas)
        {
            
            Resources.UnloadUnusedAssets();
          
            
            StartCoroutine(WaitTillAreasLoaded());

        }

    }



    public void LoadAreaIntoPooledAreaList(GameObject area)
    {
        if (areaLoadCounter == pooledAreas.Length)
        {
            return;
        }
        pooledAreas[areaLoadCounter] = area;

        areaLoadCounter++;
    }



    private IEnumerator WaitTillAreasLoaded()
    {

       LoadUnlockedAreas();


        while (areaLoadCounter != pooledAreas.Length)
        {
            yield return null;
        }

        populatedPooledAreas = true;
        areasCount = pooledAreas.Length;
        InitialiseAreas();

    }

    private void LoadUnlockedAreas()
    {

        //Go and get our Areas we've already unlocked
        Dictionary<int, bool> areasUnlocked = GalleryUnlockedItems._thisGalleryUnlockedItems.FetchListOfUnlockedAreas();

        int numberOfUnlockedAreas = 0;

        int counter = 0;
        int[] unlockedAreaArray = new int[EncryptionTelsavan._thisEncryption.FetchValueLowEncryption("LoadAreaCount")];
        for (int i = 0; i < areasUnlocked.Count; i++)
        {
            if (areasUnlocked[i])
            {
                numberOfUnlockedAreas++;
                unlockedAreaArray[counter] = i;
                counter++;
            }
             
        }

        for (int i = 0; i < 8; i++)
        {
            int areaToLoad = unlockedAreaArray[UnityEngine.Random.Range(0, unlockedAreaArray.Length)];
            #if !UNITY_EDITOR
            Application.LoadLevelAdditive(pooledAreaSceneNames[areaToLoad]);
            #endif
        } 

    }

    



    private void InitialiseAreas()
    {
        for (int i = 0; i < areasCount; i++)
        {

            areasNotInUse.Add(pooledAreas[i]);
            areasNotInUse[i].SetActive(false);
        }

        PickNewArea();
        previousArea = areasInUse[0].gameObject;

        previousArea.transform.position = new Vector3(previousArea.name == "Optimised Area 16(Clone)" || previousArea.name == "Optimised Area 16" ? -106 : -100, 0, -100);
        previousArea.SetActive(true);

        PickNewArea();

        areasInUse[1].transform.position = new Vector3(areasInUse[1].name == "Optimised Area 16(Clone)" || areasInUse[1].name == "Optimised Area 16" ? -106 : -100, 0, previousArea.transform.position.z + 200);
        areasInUse[1].SetActive(true);

        previousArea = areasInUse[1].gameObject;

    }

    void PickNewArea()
    {
        areasInUse.Add(areasNotInUse[UnityEngine.Random.Range(0, areasNotInUse.Count)]);

        var newArea = areasInUse[areasInUse.Count - 1].gameObject;


        areasNotInUse.Remove( newArea);

        UpdateSpawnRatesOfCoinsAndPeopleDependantOnAreaSpawned(areasInUse[areasInUse.Count - 1].name);

       

    }

    void SpawnNewArea()
    {
        areasInUse.Add(areasNotInUse[UnityEngine.Random.Range(0, areasNotInUse.Count)]);

        var newArea = areasInUse[areasInUse.Count - 1].gameObject;


        areasNotInUse.Remove(newArea);


        areasInUse[areasInUse.Count - 1].transform.position = new Vector3(
            areasInUse[areasInUse.Count - 1].name == "Optimised Area 16" || areasInUse[areasInUse.Count - 1].name == "Optimised Area 16(Clone)" ? -106 : -100
            , 0, previousArea.transform.position.z + 200);
        previousArea = areasInUse[areasInUse.Count - 1].gameObject;
        previousArea.SetActive(true);


        UpdateSpawnRatesOfCoinsAndPeopleDependantOnAreaSpawned(areasInUse[areasInUse.Count - 1].name);

 

    }

    void UpdateSpawnRatesOfCoinsAndPeopleDependantOnAreaSpawned(string _NewAreaName)
    {
        switch (_NewAreaName)
        {
            case "Optimised Area 1(Clone)":
                MansSpawner._thisMansSpawner.UpdateAllSpawnTimers(0);
                Coins._thisCoins.UpdateAllSpawnTimers(0);
                break;
            case "Optimised Area 2(Clone)":
                MansSpawner._thisMansSpawner.UpdateAllSpawnTimers(0);
                Coins._thisCoins.UpdateAllSpawnTimers(1);
                break;
            case "Optimised Area 3(Clone)":
                MansSpawner._thisMansSpawner.UpdateAllSpawnTimers(1);
                Coins._thisCoins.UpdateAllSpawnTimers(0);
                break;
            case "Optimised Area 4(Clone)":
                MansSpawner._thisMansSpawner.UpdateAllSpawnTimers(1);
                Coins._thisCoins.UpdateAllSpawnTimers(1);
                break;
            case "Optimised Area 5(Clone)":
                MansSpawner._thisMansSpawner.UpdateAllSpawnTimers(1);
                Coins._thisCoins.UpdateAllSpawnTimers(2);
                break;
            case "Optimised Area 6(Clone)":
                MansSpawner._thisMansSpawner.UpdateAllSpawnTimers(2);
                Coins._thisCoins.UpdateAllSpawnTimers(1);
                break;
            case "Optimised Area 7(Clone)":
                MansSpawner._thisMansSpawner.UpdateAllSpawnTimers(2);
                Coins._thisCoins.UpdateAllSpawnTimers(2);
                break;
            case "Optimised Area 8(Clone)":
                MansSpawner._thisMansSpawner.UpdateAllSpawnTimers(1);
                Coins._thisCoins.UpdateAllSpawnTimers(3);
                break;
            case "Optimised Area 9(Clone)":
                MansSpawner._thisMansSpawner.UpdateAllSpawnTimers(3);
                Coins._thisCoins.UpdateAllSpawnTimers(0);
                break;
            case "Optimised Area 10(Clone)":
                MansSpawner._thisMansSpawner.UpdateAllSpawnTimers(2);
                Coins._thisCoins.UpdateAllSpawnTimers(2);
                break;
            case "Optimised Area 11(Clone)":
                MansSpawner._thisMansSpawner.UpdateAllSpawnTimers(3);
                Coins._thisCoins.UpdateAllSpawnTimers(3);
                break;
            case "Optimised Area 12(Clone)":
                MansSpawner._thisMansSpawner.UpdateAllSpawnTimers(2);
                Coins._thisCoins.UpdateAllSpawnTimers(4);
                break;
            case "Optimised Area 13(Clone)":
                MansSpawner._thisMansSpawner.UpdateAllSpawnTimers(1);
                Coins._thisCoins.UpdateAllSpawnTimers(2);
                break;
            case "Optimised Area 14(Clone)":
                MansSpawner._thisMansSpawner.UpdateAllSpawnTimers(3);
                Coins._thisCoins.UpdateAllSpawnTimers(3);
                break;
            case "Optimised Area 15(Clone)":
                MansSpawner._thisMansSpawner.UpdateAllSpawnTimers(3);
                Coins._thisCoins.UpdateAllSpawnTimers(2);
                break;
            case "Optimised Area 16(Clone)":
                MansSpawner._thisMansSpawner.UpdateAllSpawnTimers(4);
                Coins._thisCoins.UpdateAllSpawnTimers(4);
                break;
            case "Optimised Area 17(Clone)":
                MansSpawner._thisMansSpawner.UpdateAllSpawnTimers(3);
                Coins._thisCoins.UpdateAllSpawnTimers(4);
                break;
            case "Optimised Area 18(Clone)":
                MansSpawner._thisMansSpawner.UpdateAllSpawnTimers(4);
                Coins._thisCoins.UpdateAllSpawnTimers(4);
                break;
            case "Optimised Area 19(Clone)":
                MansSpawner._thisMansSpawner.UpdateAllSpawnTimers(4);
                Coins._thisCoins.UpdateAllSpawnTimers(4);
                break;

            case "Optimised Area 1":
                MansSpawner._thisMansSpawner.UpdateAllSpawnTimers(0);
                Coins._thisCoins.UpdateAllSpawnTimers(0);
                break;
            case "Optimised Area 2":
                MansSpawner._thisMansSpawner.UpdateAllSpawnTimers(0);
                Coins._thisCoins.UpdateAllSpawnTimers(1);
                break;
            case "Optimised Area 3":
                MansSpawner._thisMansSpawner.UpdateAllSpawnTimers(1);
                Coins._thisCoins.UpdateAllSpawnTimers(0);
                break;
            case "Optimised Area 4":
                MansSpawner._thisMansSpawner.UpdateAllSpawnTimers(1);
                Coins._thisCoins.UpdateAllSpawnTimers(1);
                break;
            case "Optimised Area 5":
                MansSpawner._thisMansSpawner.UpdateAllSpawnTimers(1);
                Coins._thisCoins.UpdateAllSpawnTimers(2);
                break;
            case "Optimised Area 6":
                MansSpawner._thisMansSpawner.UpdateAllSpawnTimers(2);
                Coins._thisCoins.UpdateAllSpawnTimers(1);
                break;
            case "Optimised Area 7":
                MansSpawner._thisMansSpawner.UpdateAllSpawnTimers(2);
                Coins._thisCoins.UpdateAllSpawnTimers(2);
                break;
            case "Optimised Area 8":
                MansSpawner._thisMansSpawner.UpdateAllSpawnTimers(1);
                Coins._thisCoins.UpdateAllSpawnTimers(3);
                break;
            case "Optimised Area 9":
                MansSpawner._thisMansSpawner.UpdateAllSpawnTimers(3);
                Coins._thisCoins.UpdateAllSpawnTimers(0);
                break;
            case "Optimised Area 10":
                MansSpawner._thisMansSpawner.UpdateAllSpawnTimers(2);
                Coins._thisCoins.UpdateAllSpawnTimers(2);
                break;
            case "Optimised Area 11":
                MansSpawner._thisMansSpawner.UpdateAllSpawnTimers(3);
                Coins._thisCoins.UpdateAllSpawnTimers(3);
                break;
            case "Optimised Area 12":
                MansSpawner._thisMansSpawner.UpdateAllSpawnTimers(2);
                Coins._thisCoins.UpdateAllSpawnTimers(4);
                break;
            case "Optimised Area 13":
                MansSpawner._thisMansSpawner.UpdateAllSpawnTimers(1);
                Coins._thisCoins.UpdateAllSpawnTimers(2);
                break;
            case "Optimised Area 14":
                MansSpawner._thisMansSpawner.UpdateAllSpawnTimers(3);
                Coins._thisCoins.UpdateAllSpawnTimers(3);
                break;
            case "Optimised Area 15":
                MansSpawner._thisMansSpawner.UpdateAllSpawnTimers(3);
                Coins._thisCoins.UpdateAllSpawnTimers(2);
                break;
            case "Optimised Area 16":
                MansSpawner._thisMansSpawner.UpdateAllSpawnTimers(4);
                Coins._thisCoins.UpdateAllSpawnTimers(4);
                break;
            case "Optimised Area 17":
                MansSpawner._thisMansSpawner.UpdateAllSpawnTimers(3);
                Coins._thisCoins.UpdateAllSpawnTimers(4);
                break;
            case "Optimised Area 18":
                MansSpawner._thisMansSpawner.UpdateAllSpawnTimers(4);
                Coins._thisCoins.UpdateAllSpawnTimers(4);
                break;
            case "Optimised Area 19":
                MansSpawner._thisMansSpawner.UpdateAllSpawnTimers(4);
                Coins._thisCoins.UpdateAllSpawnTimers(4);
                break;


            default:
                break;
        }
    }
   private GameObject previousArea;
 
    public void RecycleThisArea(GameObject _area)
    {
        _area.SetActive(false);

        areasNotInUse.Add(_area);

        areasInUse.Remove(_area); 

        SpawnNewArea();
    }
}
