/*
 * Options screen that walks a tree of option pages and tells the main menu when to leave. Back
 * presses, from the back button or the Android back key, step PageNode back. Once the current node
 * has no parent, current becomes MainMenu, and OptionsUpdate returns that to the caller polling it
 * each frame.
 */
using UnityEngine;
using static Options;

public class EZOptions : MonoBehaviour
{
	public EZMainMenuController.MainMenuState current;
	public UIButton backButton;
	public SimpleSprite background;
	public GameObject[] PlacementContainers;
	public EZOptionsPage PageNode;
    AndroidInputManager androidInputManager;

	public void Awake()
	{
		androidInputManager = LevelSpawnController.AndroidInputManagerInstance;
		for(int i=0;i<PlacementContainers.Length;i++)
		{
			PlacementContainers[i].active = false;
		}
		background.gameObject.SetActiveRecursively(false);
	}

	public virtual void Init()
	{
		backButton.AddInputDelegate(ClickBackOptions);

		current = EZMainMenuController.MainMenuState.Options;
		PageNode.Init(null, this);
	}

	void ClickBackOptions(ref POINTER_INFO ptr)
	{
		// Once current is MainMenu, further taps are ignored until Hide resets it to Options.
		if(PageNode == null || current == EZMainMenuController.MainMenuState.MainMenu) 
			return;

		if(ptr.evt == POINTER_INFO.INPUT_EVENT.TAP || ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE)
		{
			EZOptionsPage page = PageNode.Back();
			if(PageNode.Parent == null) 
			{
				current = EZMainMenuController.MainMenuState.MainMenu;
			}
			else
				PageNode = page;
		}
	}


	public virtual EZMainMenuController.MainMenuState OptionsUpdate(float timeDelta)
	{
		if (androidInputManager.BackDown) {
			EZOptionsPage page = PageNode.Back();
			if (PageNode.Parent == null) {
				current = EZMainMenuController.MainMenuState.MainMenu;
			} else
				PageNode = page;
		}
		return current;
	}

	public virtual void Hide(bool status)
	{
		// Resets the state so the screen can be entered again after it returned MainMenu.
		current = EZMainMenuController.MainMenuState.Options;
		for(int i=0;i<PlacementContainers.Length;i++)
		{
			PlacementContainers[i].active = !status;
		}
		
		background.gameObject.SetActiveRecursively(!status);
		backButton.gameObject.SetActiveRecursively(!status);

		// Unity's object test is false for an unassigned or destroyed page, so only the containers
		// are toggled then.
		if(!PageNode)
			return;

		PageNode.gameObject.SetActiveRecursively(!status);
		if(!status)
			PageNode.Show();
	}
}
