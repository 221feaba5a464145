using UnityEngine;

/// <summary>
/// A page of the options tree: its buttons open the sub pages, a controls page shows the sliders of
/// its controller; going back saves what the page edits
/// </summary>
public class EZOptionsPage : MonoBehaviour
{
	// Each button opens the page of the same index
	public UIButton[] PageButtons;
	public EZOptionsPage[] Pages;
	
	// The controls this page edits, if any, and the button that restores their defaults
	public EZControllerBase Controller;
	public UIButton ResetButton;
	
	private EZOptionsPage parent;
	private EZOptions owner;
	
	public EZOptionsPage Parent
	{
		get
		{
			return parent;
		}
	}
	
	public void Init(EZOptionsPage parent, EZOptions owner)
	{
		this.parent = parent;
		this.owner = owner;
		
		for(int i = 0; i < Pages.Length; i++)
		{
			EZOptionsPage page = Pages[i];
			PageButtons[i].AddInputDelegate(delegate(ref POINTER_INFO ptr)
			{
				if(ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
				{
					Open(page);
				}
			});
			page.Init(this, owner);
		}
		
		if(Controller != null)
		{
			Controller.Init(LevelSpawnController.OptionsInstance.controls.thumbsticks);
		}
		
		if(ResetButton != null)
		{
			ResetButton.AddInputDelegate(ClickReset);
		}
	}
	
	public void Show()
	{
		gameObject.SetActiveRecursively(true);
		for(int i = 0; i < Pages.Length; i++)
		{
			Pages[i].Hide();
		}
		
		if(Controller != null)
		{
			Controller.Hide(false);
		}
	}
	
	/// <summary>
	/// Saves what the page edits, hides it and shows its parent. Returns the parent, null from the top page.
	/// </summary>
	public EZOptionsPage Back()
	{
		if(Controller != null)
		{
			Controller.SaveData();
			LevelSpawnController.OptionsInstance.Save();
		}
		
		Hide();
		if(parent != null)
		{
			parent.Show();
		}
		return parent;
	}
	
	private void Hide()
	{
		gameObject.SetActiveRecursively(false);
		for(int i = 0; i < Pages.Length; i++)
		{
			Pages[i].Hide();
		}
		
		if(Controller != null)
		{
			Controller.Hide(true);
		}
	}
	
	private void Open(EZOptionsPage page)
	{
		// Only the page on screen opens its pages
		if(owner.PageNode != this)
		{
			return;
		}
		
		Hide();
		owner.PageNode = page;
		page.Show();
	}
	
	private void ClickReset(ref POINTER_INFO ptr)
	{
		if(ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			Controller.ResetToDefault();
		}
	}
}
