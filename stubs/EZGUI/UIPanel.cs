// Stand-in for the EZ GUI asset's UIPanel: a group of controls shown or hidden together by a transition.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	// Bringing a panel in activates its object and all its children; dismissing deactivates them.
	public void StartTransition(UIPanelManager.SHOW_MODE mode)
	{
		gameObject.SetActiveRecursively(mode == UIPanelManager.SHOW_MODE.BringInForward);
	}
}
