/*
 * Settings panel for the controller with ID 1, which has a single group of four sliders bound to
 * fields 0 to 3 of Thumbsticks[1]. Showing the panel loads the stored values into the sliders,
 * SaveData writes them back, and ResetToDefault reloads them after the defaults are restored.
 */
using UnityEngine;
using static Options.Controls;

public class EZXperiaController : EZControllerBase
{
	public UISlider[] Sliders;
	public SpriteText[] Texts;

	public void Awake()
	{
		for(int i=0;i<PlacementContainers.Length;i++)
		{
			PlacementContainers[i].active = false;
		}
	}

	public override void Init(Thumbstick[] thumbsticks)
	{
		ID = 1;
		base.Init(thumbsticks);
	}

	void GetData()
	{
		Sliders[0].Value = Thumbsticks[1].GetData(ID, 0);
		Sliders[1].Value = Thumbsticks[1].GetData(ID, 1);
		Sliders[2].Value = Thumbsticks[1].GetData(ID, 2);
		Sliders[3].Value = Thumbsticks[1].GetData(ID, 3);
	}

	void SetData()
	{
		Thumbsticks[1].SetData(ID, 0, Sliders[0].Value);
		Thumbsticks[1].SetData(ID, 1, Sliders[1].Value);
		Thumbsticks[1].SetData(ID, 2, Sliders[2].Value);
		Thumbsticks[1].SetData(ID, 3, Sliders[3].Value);
	}

	public override void SaveData()
	{
		SetData();
	}

	public override void ResetToDefault()
	{
		base.ResetToDefault();
		GetData();
	}

	public override void Hide(bool result)
	{
		base.Hide(result);
		if(!result)
	{
			GetData();
		}
	}
}
