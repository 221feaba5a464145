/*
 * Holds the list of control schemes and activates the one chosen by the CurrentStrearing option.
 * On an Xperia Play device, Awake appends a generated ControlXperiaPlay as the last entry. Update
 * switches to that entry while the navigation is visible and back to the remembered scheme when it
 * is hidden.
 */
using UnityEngine;

internal class ControlManager : MonoBehaviour 
{	
	public ControllerBase[] Controls;
	private Options.Controls ControlsInstance = null;
	private AndroidInputManager androidInputManager = null;
	private int previousStearing = -1;
	// Use this for initialization
	void Awake () 
	{
		ControlsInstance = LevelSpawnController.OptionsInstance.controls;	
		previousStearing = ControlsInstance.CurrentStrearing;
		
		androidInputManager = LevelSpawnController.AndroidInputManagerInstance;		
		if(androidInputManager.IsXperiaPlay)
		{
			// The array is copied one slot larger, so the Xperia scheme sits at index
			// Controls.Length - 1, which Update relies on.
			ControllerBase[] newControls = new ControllerBase[Controls.Length + 1];
			for(int i = 0; i < Controls.Length; i++)
			{
				newControls[i] = Controls[i];
			}
			GameObject obj = new GameObject();
			ControlXperiaPlay xperiaPlay = obj.AddComponent<ControlXperiaPlay>();

			newControls[Controls.Length] = xperiaPlay; 
			Controls = newControls;
		}
  		Controls[ControlsInstance.CurrentStrearing].Activate(); 
	}
	
	void OnDestroy()
	{
		// Writes the remembered scheme back, so the appended slot's index does not stay in the
		// options after this object goes.
		ControlsInstance.CurrentStrearing = previousStearing;
	}
	
	public void Reset()
	{	
		androidInputManager = LevelSpawnController.AndroidInputManagerInstance;		
		for(int i = 0; i < Controls.Length; i++)
		{
			Controls[i].Reset();
		}
	}
	
	public ControllerBase CurrentController
	{
		get
		{
			return Controls[ControlsInstance.CurrentStrearing];
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		bool navigationVisible = androidInputManager.IsNavigationVisible;

		if(androidInputManager.IsXperiaPlay)
		{
			if(navigationVisible)
			{
				if(ControlsInstance.CurrentStrearing != Controls.Length - 1)
				{
					// Remembering the old index before switching lets the hidden-navigation branch
					// return to it.
					previousStearing = ControlsInstance.CurrentStrearing;
					ControlsInstance.CurrentStrearing = Controls.Length - 1;
					Controls[previousStearing].Deactivate();
					Controls[ControlsInstance.CurrentStrearing].Activate();
				}
			}
			else
			{
				if(ControlsInstance.CurrentStrearing == Controls.Length - 1)
				{
					Controls[ControlsInstance.CurrentStrearing].Deactivate();
					ControlsInstance.CurrentStrearing = previousStearing;
					Controls[ControlsInstance.CurrentStrearing].Activate();
				}
			}
		}
	}
}
