/*
 * Handles menu button presses for the title screen. Each button carries a MenuButtonType, and
 * ButtonPressed routes that type through GalleryMenu, SettingsMenu or Menu singletons. The routed
 * actions include starting the game, opening character or area views, switching gallery tabs and
 * wiping saved data. PlayGame starts the game at most once per component. When the stats tab
 * opens, a coroutine grows the layout's cell height.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class UiButtons3D : MonoBehaviour
{
	/// <summary>
	/// The member order fixes each numeric value. Inserting members in the middle would shift the
	/// values of every later member, including any already set on buttons.
	/// </summary>
	public enum MenuButtonType
	{
		PLAY,
		CHAR1,
		CHAR2,
		CHAR3,
		CHAR4,
		CHAR5,
		CHAR6,
		CHAR7,
		CHAR8,
		CHAR9,
		CHAR10,
		CHAR11,
		CHAR12,
           CHAR13,
           CHAR14,
           CHAR15,
           CHAR16,
           CHAR17,
           CHAR18,
           CHAR19,
           CHAR20,
           CHAR21,
           CHAR22,
           CHAR23,
           CHAR24,
           CHAR25,
           CHAR26,
           CHAR27,
           CHAR28,
           CHAR29,
           CHAR30,
           CHAR31,
           CHAR32,
           CHAR33,
           CHAR34,
           CHAR35,
           CHAR36,
           CHAR37,
           CHAR38,
           CHAR39,
           CHAR40,
           CHAR41,
           CHAR42,
           CHAR43,
           CHAR44,
           CHAR45,
           CHAR46,
           CHAR47,
           CHAR48,
           CLOSECHARBTN,
            
		NEXT_PG,
		PREVIOUS_PG,
        
            
		AREAS,
		CHARACTERS,
		STATS,
           DELETE_SAVE_DATA,
        
		AREA1,
		AREA2,
		AREA3,
		AREA4,
		AREA5,
		AREA6,
        
		CLOSEAREASBTN
	}

	public MenuButtonType menuBtnType;

	/// <summary>
	/// Set false in Start and true in PlayGame, and never reset anywhere else, so PlayGame begins
	/// the game only once for each component.
	/// </summary>
	private bool gameLoading;
    
	private void Start () {
		gameLoading = false;
	}
    
	private void Update () {
	}
    
	public void PlayGame(){
		// A second press while the game is loading returns without calling BeginGame again.
		if (!gameLoading ) {
			gameLoading = true;

               Menu._thisMenu.BeginGame();

			RenderSettings.fog = true;
		}
	}

	public void ButtonPressed()
	{
        
		print ("Button p[ressed is: " + menuBtnType);
		switch (menuBtnType)
		{
		// Settings changes are saved before the game starts. This path does not use the
		// gameLoading guard or turn fog on the way PlayGame does.
		case MenuButtonType.PLAY: SettingsMenu._thisSettingsMenu.SaveSettingsChanges(); Menu._thisMenu.BeginGame(); break;
		   
		// CHARn maps to ViewCharacter(n - 1). Only CHAR1 to CHAR12 have cases. CHAR13 to CHAR47
		// reach the default branch, and CHAR48 and CLOSECHARBTN are matched but do nothing.
		case MenuButtonType.CHAR1: GalleryMenu._thisGalleryMenu.ViewCharacter(0); break;
		case MenuButtonType.CHAR2: GalleryMenu._thisGalleryMenu.ViewCharacter(1); break;
		case MenuButtonType.CHAR3: GalleryMenu._thisGalleryMenu.ViewCharacter(2); break;
		case MenuButtonType.CHAR4: GalleryMenu._thisGalleryMenu.ViewCharacter(3); break;
		case MenuButtonType.CHAR5: GalleryMenu._thisGalleryMenu.ViewCharacter(4); break;
		case MenuButtonType.CHAR6: GalleryMenu._thisGalleryMenu.ViewCharacter(5); break;
		case MenuButtonType.CHAR7: GalleryMenu._thisGalleryMenu.ViewCharacter(6); break;
		case MenuButtonType.CHAR8: GalleryMenu._thisGalleryMenu.ViewCharacter(7); break;
		case MenuButtonType.CHAR9: GalleryMenu._thisGalleryMenu.ViewCharacter(8); break;
		case MenuButtonType.CHAR10: GalleryMenu._thisGalleryMenu.ViewCharacter(9); break;
		case MenuButtonType.CHAR11: GalleryMenu._thisGalleryMenu.ViewCharacter(10); break;
		case MenuButtonType.CHAR12: GalleryMenu._thisGalleryMenu.ViewCharacter(11); break;
           case MenuButtonType.CHAR48: break;
           case MenuButtonType.CLOSECHARBTN: break;

		case MenuButtonType.NEXT_PG: GalleryMenu._thisGalleryMenu.NextPage(); break;
		case MenuButtonType.PREVIOUS_PG: GalleryMenu._thisGalleryMenu.PreviousPage(); break;
		  
		// The viewing type is set before GalleryMenus(1) so the gallery knows which tab it is
		// showing when it switches.
		case MenuButtonType.AREAS: GalleryMenu._thisGalleryMenu.GalleryCurrentlyViewing = GalleryMenu.GalleryTypeView.AREAS; print("Supoosedsdlty");  GalleryUnlockedItems._thisGalleryUnlockedItems.HideOrShowAreas(4,18);  GalleryMenu._thisGalleryMenu.GalleryMenus(1); break;
		case MenuButtonType.CHARACTERS: GalleryMenu._thisGalleryMenu.GalleryCurrentlyViewing = GalleryMenu.GalleryTypeView.CHARACTERS;  GalleryMenu._thisGalleryMenu.GalleryMenus(0); break;
		// The stats animation runs only when GalleryMenus(2) returns true. The cell height is
		// first collapsed to -40, then AnimateStatsScreen grows it back.
		case MenuButtonType.STATS: GalleryMenu._thisGalleryMenu.GalleryCurrentlyViewing = GalleryMenu.GalleryTypeView.STATS; if(GalleryMenu._thisGalleryMenu.GalleryMenus(2)){GalleryMenu._thisGalleryMenu.layoutGroup.cellSize = new Vector2(411,-40);StartCoroutine(AnimateStatsScreen());} break;
           // All PlayerPrefs keys are deleted, the Title scene is loaded and scene index 1 is
           // recorded. ButtonPressed, DELETEALLDATA and OnMouseDown each repeat this same
           // sequence.
           case MenuButtonType.DELETE_SAVE_DATA: PlayerPrefs.DeleteAll ();Application.LoadLevel ("Title");SaveLoadedLevel.UpdateCurrentScene(1); break;
		      
		case MenuButtonType.AREA1: GalleryMenu._thisGalleryMenu.ViewArea(0); break;
		case MenuButtonType.AREA2: GalleryMenu._thisGalleryMenu.ViewArea(1); break;
		case MenuButtonType.AREA3: GalleryMenu._thisGalleryMenu.ViewArea(2); break;
		case MenuButtonType.AREA4: GalleryMenu._thisGalleryMenu.ViewArea(3); break;
		case MenuButtonType.AREA5: GalleryMenu._thisGalleryMenu.ViewArea(4); break;
		case MenuButtonType.AREA6: GalleryMenu._thisGalleryMenu.ViewArea(5); break;
		case MenuButtonType.CLOSEAREASBTN: GalleryMenu._thisGalleryMenu.CloseAreaView(); break;
		      
		default: break;
		}
		
	}
	public void DELETEALLDATA(){
		print("AllDeleted");
		PlayerPrefs.DeleteAll ();Application.LoadLevel ("Title");SaveLoadedLevel.UpdateCurrentScene(1);
	}
   
    
	/// <summary>
	/// Unity calls OnMouseDown when the object's collider is clicked. Only the DELETE_SAVE_DATA
	/// type responds here.
	/// </summary>
	void OnMouseDown()
	{
		switch (menuBtnType)
		{
		case MenuButtonType.DELETE_SAVE_DATA: PlayerPrefs.DeleteAll ();Application.LoadLevel ("Title");SaveLoadedLevel.UpdateCurrentScene(1); break;
            
		}
		
	}
    
	IEnumerator AnimateStatsScreen()
	{
		// Lerp moves the height a fraction of the remaining gap each frame and only approaches 50
		// without reaching it, so the loop stops at 49. For example, with deltaTime 0.02 the
		// factor is 0.1, so the first step takes -40 to -31.
		while (GalleryMenu._thisGalleryMenu.layoutGroup.cellSize.y < 49)
		{
			GalleryMenu._thisGalleryMenu.layoutGroup.cellSize = new Vector2(411,Mathf.Lerp(GalleryMenu._thisGalleryMenu.layoutGroup.cellSize.y,50,Time.deltaTime*5));
			yield return null;
		}
	}
    
	public void OnDrag(PointerEventData eventData)
	{
		print("WEFsdxweafs");
	}
    
}
