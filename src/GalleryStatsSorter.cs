/*
 * Fills a gallery stats list in which every character gets one row, with locked characters first
 * and unlocked characters after them. SortThroughCharacterData splits the incoming characters by
 * unlock state and refreshes each unlocked character's buck count. It then sorts both groups and
 * writes each one into the shared row arrays through the two display helpers.
 * AssignSpriteForCharacter turns a character's prefab value into a portrait index. The divider
 * objects are moved so that they sit between the two groups.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
public class GalleryStatsSorter : MonoBehaviour
{
    Dictionary<int, bool> areTheCharactersUnlocked = new Dictionary<int, bool>();
    /// <summary>
    /// Holds the number of locked rows from the most recent sort. Unlocked rows start at this slot,
    /// so the display helper and the sprite loop both offset by it.
    /// </summary>
    int lockedCharacterCount;
    public GameObject[] allCharacterGOs;
    public GameObject[] allCharacterBarGOs;
    /// <summary>
    /// These row arrays run in parallel and are indexed by display slot, not by character. Each one
    /// needs at least as many entries as the list passed to SortThroughCharacterData, or the loops
    /// go past the end.
    /// </summary>
    public Image[] allCharacterSprites;
    public Image[] allCharacterFillAmount;
    public Text[] allCharacterUnlockTasks;
    public Text[] allCharacterBuckAmount;

    public Text[] allCharacterName;
    /// <summary>
    /// Portraits are indexed by the values AssignSpriteForCharacter returns, which reach 41, so
    /// this array needs at least 42 entries.
    /// </summary>
    public Sprite[] allCharSpritesReference;
    List<CharacterParent> unlockedChars = new List<CharacterParent>();
    List<CharacterParent> lockedChars = new List<CharacterParent>();
    public GameObject blankSpaceGO;
    public GameObject peopleBuckedTitleGO;


    /// <summary>
    /// Sets up a locked row with its progress bar visible, the fill and task text filled in, and
    /// the buck count blanked. The slot is used as given because locked rows start at zero.
    /// </summary>
    void DisplayCorrectStatsLOCKED(int _char, float fillAmount, string _taskProgress, string _name)
    {
        allCharacterBarGOs[_char].SetActive(true);
        allCharacterFillAmount[_char].fillAmount = fillAmount;
        allCharacterUnlockTasks[_char].text = _taskProgress;
        allCharacterBuckAmount[_char].text = string.Empty;
        allCharacterName[_char].text = _name;
    }

    /// <summary>
    /// Takes a position within the unlocked group. For example, with 3 locked rows, unlocked
    /// position 0 lands in slot 3.
    /// </summary>
    void DisplayCorrectStatsUNlocked(int _char, string buckAmount, string _name)
    {
        _char += lockedCharacterCount;
        // The bar is hidden rather than cleared, so the fill and task text left over from an
        // earlier locked state stay set but out of view.
        allCharacterBarGOs[_char].SetActive(false);
        allCharacterBuckAmount[_char].text = buckAmount;
        allCharacterName[_char].text = _name;
    }

    /// <summary>
    /// Can be called again to refresh the list. Each call rebuilds both groups from the list it is
    /// given.
    /// </summary>
    public void SortThroughCharacterData(List<CharacterParent> listOfChars)
    {
        // Without these resets, repeated calls would pile up duplicate characters and push the
        // locked count past the real number of rows.
        unlockedChars.Clear();
        lockedChars.Clear();
        lockedCharacterCount = 0;

        for (int i = 0; i < listOfChars.Count; i++)
        {


            if (listOfChars[i].CharacterUnlocked == true)
            {
                unlockedChars.Add(listOfChars[i]);
            }else
            {
                lockedChars.Add(listOfChars[i]);
                lockedCharacterCount++;
            }
        }
        for(int i = 0; i < unlockedChars.Count;i ++)
        {
            // The prefab value is cast to the other enum by its underlying integer. This only
            // works while both enums number the characters the same way. The count is stored on
            // the character so that the sort below can use it.
            unlockedChars[i].numberOfTimesBucked = GameStatsOverall._thisGameStats.GetCorrectStats((CharacterChildBuck.CharacterToBuck)unlockedChars[i].characterPrefab);
        }

        // OrderByDescending is stable, so characters with the same count keep the order they had
        // in the input list. The unlocked group is ordered by buck count with the highest first,
        // and the locked group by unlock progress with the furthest along first.
        var sortedUnlockedList = unlockedChars.OrderByDescending(o => o.numberOfTimesBucked).ToList();
        List<CharacterParent> sortedLockedList = lockedChars.OrderByDescending(o => o.statsScreenUnlockProgressFillAmount).ToList();

        for (int i = 0; i < sortedLockedList.Count; i++)
        {
            DisplayCorrectStatsLOCKED(i, sortedLockedList[i].statsScreenUnlockProgressFillAmount, sortedLockedList[i].statsScreenUnlockDescription, GalleryUnlockedItems._thisGalleryUnlockedItems.FetchStringNameOfPrefab(sortedLockedList[i].characterPrefab));
            allCharacterSprites[i].sprite = allCharSpritesReference[AssignSpriteForCharacter(sortedLockedList[i].characterPrefab)];
            // Locked portraits are tinted black. Unlocked rows set the tint back to white, which
            // matters because a reused slot may still be black from an earlier call.
            allCharacterSprites[i].color = Color.black;
        }

        // These positions are worked out from the locked count. For example, with 3 locked rows
        // the blank space moves to sibling index 4 and the title to index 5.
        blankSpaceGO.transform.SetSiblingIndex(lockedCharacterCount + 1);
        peopleBuckedTitleGO.transform.SetSiblingIndex(lockedCharacterCount+2);


        for (int i = 0; i < sortedUnlockedList.Count; i++)
        {
            // The displayed count is read from the game stats again instead of taken from
            // numberOfTimesBucked, although both come from the same call.
            DisplayCorrectStatsUNlocked(i, GameStatsOverall._thisGameStats.GetCorrectStats((CharacterChildBuck.CharacterToBuck)sortedUnlockedList[i].characterPrefab).ToString(), GalleryUnlockedItems._thisGalleryUnlockedItems.FetchStringNameOfPrefab(sortedUnlockedList[i].characterPrefab));
            // This offset has to match the one DisplayCorrectStatsUNlocked adds internally, or the
            // portraits and text would land in different rows.
            allCharacterSprites[i + lockedCharacterCount].sprite = allCharSpritesReference[AssignSpriteForCharacter(sortedUnlockedList[i].characterPrefab)];
            allCharacterSprites[i + lockedCharacterCount].color = Color.white;
        }
    }
    /// <summary>
    /// Maps each prefab value to a slot in allCharSpritesReference. Each listed case has its own
    /// index, and any value not listed falls to the default of 0, so it shares that portrait slot.
    /// </summary>
    int AssignSpriteForCharacter(CharacterParent.CharacterPrefab _charName)
    {
        int imageToPass = 0;
        switch (_charName)
        {
            case CharacterParent.CharacterPrefab.B_BATON:
                imageToPass = 36;
                break;
            case CharacterParent.CharacterPrefab.BIGGA_D:
                imageToPass = 4;
                break;
            case CharacterParent.CharacterPrefab.BOBBY_BARRINGTON:
                imageToPass = 26;
                break;
            case CharacterParent.CharacterPrefab.BRIAN_SANDAL:
                imageToPass = 10;
                break;
            case CharacterParent.CharacterPrefab.CHEF_DIXON:
                imageToPass = 8;
                break;
            case CharacterParent.CharacterPrefab.CLINTON_BLACK:
                imageToPass = 14;
                break;
            case CharacterParent.CharacterPrefab.CROSSY_CHICKEN:
                imageToPass = 11;
                break;
            case CharacterParent.CharacterPrefab.CURTIS_MILLER:
                imageToPass = 28;
                break;
            case CharacterParent.CharacterPrefab.D_WAYNE_THUNDER:
                imageToPass = 41;
                break;
            case CharacterParent.CharacterPrefab.DAVINA_BROWN:
                imageToPass = 2;
                break;
            case CharacterParent.CharacterPrefab.DELROY_D_SILVA:
                imageToPass = 18;
                break;
            case CharacterParent.CharacterPrefab.DEXTER_ARMSTRONG:
                imageToPass = 27;
                break;
            case CharacterParent.CharacterPrefab.ENERGY_MAN:
                imageToPass = 32;
                break;
            case CharacterParent.CharacterPrefab.GARFIELD_DAVIS:
                imageToPass = 39;
                break;
            case CharacterParent.CharacterPrefab.GORDAN_HACKETT:
                imageToPass = 17;
                break;
            case CharacterParent.CharacterPrefab.ICEBERG:
                imageToPass = 29;
                break;
            case CharacterParent.CharacterPrefab.JEAN_PAUL:
                imageToPass = 30;
                break;
            case CharacterParent.CharacterPrefab.LEQUISHA_HENRY:
                imageToPass = 12;
                break;
            case CharacterParent.CharacterPrefab.LLOYD_LOVELL:
                imageToPass = 9;
                break;
            case CharacterParent.CharacterPrefab.MARION_TAYLOR:
                imageToPass = 34;
                break;
            case CharacterParent.CharacterPrefab.MISS_HEN:
                imageToPass = 40;
                break;
            case CharacterParent.CharacterPrefab.MITSY_ANNE_PALMER:
                imageToPass = 16;
                break;
            case CharacterParent.CharacterPrefab.NEIL_GOATER:
                imageToPass = 19;
                break;
            case CharacterParent.CharacterPrefab.OFFICER_B_WOYDEM:
                imageToPass = 20;
                break;
            case CharacterParent.CharacterPrefab.OFFICER_P_A_GUNN:
                imageToPass = 22;
                break;
            case CharacterParent.CharacterPrefab.OL_ZAGGAI:
                imageToPass = 1;
                break;
            case CharacterParent.CharacterPrefab.PATRICIA_PENFOLD:
                imageToPass = 6;
                break;
            case CharacterParent.CharacterPrefab.PATRICK_PENFOLD:
                imageToPass = 5;
                break;
            case CharacterParent.CharacterPrefab.PINKY:
                imageToPass = 3;
                break;
            case CharacterParent.CharacterPrefab.REGINALD_ROBINSON:
                imageToPass = 25;
                break;
            case CharacterParent.CharacterPrefab.RICHIE_RYDER:
                imageToPass = 23;
                break;
            case CharacterParent.CharacterPrefab.RIYU:
                imageToPass = 38;
                break;
            case CharacterParent.CharacterPrefab.RUFUS_BACARI:
                imageToPass = 24;
                break;
            case CharacterParent.CharacterPrefab.SHELLY_ANNE_KINGSTON:
                imageToPass = 21;
                break;
            case CharacterParent.CharacterPrefab.SHIRLEY_ALTIERI:
                imageToPass = 15;
                break;
            case CharacterParent.CharacterPrefab.SONNY_HOLIDAY:
                imageToPass = 0;
                break;
            case CharacterParent.CharacterPrefab.STEVE_STERLING:
                imageToPass = 37;
                break;
            case CharacterParent.CharacterPrefab.TANISHA_HENRY:
                imageToPass = 13;
                break;
            case CharacterParent.CharacterPrefab.VADO:
                imageToPass = 35;
                break;
            case CharacterParent.CharacterPrefab.VIBES:
                imageToPass = 31;
                break;
            case CharacterParent.CharacterPrefab.W_YARDIE:
                imageToPass = 33;
                break;
            case CharacterParent.CharacterPrefab.WINSTON_HURST:
                imageToPass = 7;
                break;
            default:
                break;
        }
        return imageToPass;
     }
   }
