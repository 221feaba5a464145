/*
 * Shared base for the control-settings panels. Init stores the panel and the thumbstick settings
 * and starts the panel deactivated. Hide toggles the panel and its placement containers, and
 * ResetToDefault restores each thumbstick's defaults for this controller's ID.
 */
using UnityEngine;
using static Options.Controls;

public class EZControllerBase : MonoBehaviour
{
	public GameObject[] PlacementContainers;
	protected UIPanel _panel;
	protected Thumbstick[] Thumbsticks;
	protected int ID;
	
	public virtual void Init(Thumbstick[] thumbsticks)
	{
		_panel = gameObject.GetComponent<UIPanel>();
		Thumbsticks = thumbsticks;
		gameObject.SetActiveRecursively(false);
	}

	public virtual void Hide(bool result)
	{
		gameObject.SetActiveRecursively(!result);
		for(int i=0;i<PlacementContainers.Length;i++)
		{
			PlacementContainers[i].active = !result;
		}
		
		if(!result) {
			_panel.StartTransition(UIPanelManager.SHOW_MODE.BringInForward);
		}
	}

	public virtual void SaveData()
	{
	}

	public virtual void ResetToDefault() 
	{
		for(int i=0;i<Thumbsticks.Length;i++)
				{
			Thumbsticks[i].Default(ID);
					}
		}
}
