/*
 * In-game variant of the options screen. Instead of returning a state to a caller, it closes
 * itself with Hide(true) when a back press reaches the top page, and it polls the Android back key
 * in its own Update.
 */
using UnityEngine;
using static Options;

public class EZOptionsInGame : EZOptions
{
	/// <summary>
	/// Kept apart from the base field, which is private to EZOptions, so this class sets its own in
	/// Awake.
	/// </summary>
	AndroidInputManager androidInputManager;

	public new void Awake()
	{
		androidInputManager = LevelSpawnController.AndroidInputManagerInstance;

		for(int i=0;i<PlacementContainers.Length;i++)
		{
			PlacementContainers[i].active = false;
		}
		background.gameObject.SetActiveRecursively(false);
	}
	
	public override void Init()
	{
		backButton.AddInputDelegate(ClickBackOptions);
		current = EZMainMenuController.MainMenuState.Options;
		PageNode.Init(null, this);
	}
	
	void ClickBackOptions(ref POINTER_INFO ptr)
	{
		if(PageNode == null || current == EZMainMenuController.MainMenuState.MainMenu) 
			return;
		
		if(ptr.evt == POINTER_INFO.INPUT_EVENT.TAP || ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE)
		{
			EZOptionsPage page = PageNode.Back();
			
			// page == top
			if(PageNode.Parent == null)
				Hide(true);
			else
				PageNode = page;
		}
	}

	public void Update()
	{
		if(androidInputManager.BackDown)
		{
			EZOptionsPage page = PageNode.Back();

			// first level
			if(PageNode.Parent == null)
				Hide(true);
			else
				PageNode = page;
            }
    }
    
	/// <summary>
	/// Unlike the base Hide, this one leaves current unchanged.
	/// </summary>
	public override void Hide(bool status)
	{
		for(int i=0;i<PlacementContainers.Length;i++)
		{
			PlacementContainers[i].active = !status;
		}

		background.gameObject.SetActiveRecursively(!status);
		backButton.gameObject.SetActiveRecursively(!status);

		if(!PageNode)
			return;

		PageNode.gameObject.SetActiveRecursively(!status);
		if(!status)
				PageNode.Show();
        }

}
