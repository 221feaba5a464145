/*
 * Shows the how-to-play screen and reports which main-menu state should be active next. Hide shows
 * or hides its containers, Android background and back button, and resets the reported state to
 * HowToPlay. The back button or the device back key switch it to MainMenu, which the menu
 * controller reads on its next HowToPlayUpdate call.
 */
using UnityEngine;

public class EZHowToPlay : MonoBehaviour 
{
	
	private EZMainMenuController.MainMenuState current;
	public UIButton backButton;
	public SimpleSprite background;
	public SimpleSprite androidBackground;
	private AndroidInputManager androidInputManager;
	public GameObject[] PlacementContainers;
	
	public void Awake()
	{
		androidInputManager = LevelSpawnController.AndroidInputManagerInstance;
		for(int i = 0; i < PlacementContainers.Length; ++i)
		{
			// All placement containers and both backgrounds start hidden; Hide later shows only
			// the Android background, never the plain one.
			PlacementContainers[i].active = false;
		}
		
		background.gameObject.SetActiveRecursively(false);
		androidBackground.gameObject.SetActiveRecursively(false);
	}
	
	public void Init()
	{
		backButton.AddInputDelegate(ClickBackHowToPlay);
		
		current = EZMainMenuController.MainMenuState.HowToPlay;
	}
	
	private void ClickBackHowToPlay(ref POINTER_INFO ptr)
	{
		if( ptr.evt == POINTER_INFO.INPUT_EVENT.TAP || ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE)
		{
			current = EZMainMenuController.MainMenuState.MainMenu;
		}
	}
	
	public EZMainMenuController.MainMenuState HowToPlayUpdate(float timeDelta)
	{
		// Polled on each update so the hardware back key acts like the back button.
		if(androidInputManager.BackDown)
		{
			current = EZMainMenuController.MainMenuState.MainMenu;
		}
		
		return current;
	}
	
	public void Hide(bool status)
	{
		current = EZMainMenuController.MainMenuState.HowToPlay;
		for(int i = 0; i < PlacementContainers.Length; ++i)
		{
			PlacementContainers[i].active = !status;
		}
		
		androidBackground.gameObject.SetActiveRecursively(!status);
		backButton.gameObject.SetActiveRecursively(!status);
	}	
}
