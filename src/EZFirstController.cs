/*
 * Settings panel with one slider group per thumbstick, and only one group shows at a time. Tapping
 * the LStick or RStick button shows that stick's sliders and texts and moves the other group away.
 * Hide(false) reads the stored values into the sliders and starts with the right group showing.
 * SaveData writes the slider values back, and Hide(true) returns both groups to their original
 * positions.
 */
using UnityEngine;
using static Options.Controls;

public class EZFirstController : EZControllerBase
{
	public UISlider[] LeftSliders;
	public UISlider[] RightSliders;

    public SpriteText[] LeftTexts;
    public SpriteText[] RightTexts;

	public UIButton LStick;
	public UIButton RStick;

	/// <summary>
	/// True while the left group is shifted away; HideLeftStick checks it so that each shift by
	/// 1000 is paired with exactly one shift back.
	/// </summary>
	bool leftHidden = false;
	bool rightHidden = false;

	public void Awake()
	{
		for(int i=0;i<PlacementContainers.Length;i++)
		{
			PlacementContainers[i].active = false;
		}
	}

	public override void Init(Thumbstick[] thumbsticks)
	{
		ID = 0;
		base.Init(thumbsticks);
	
		LStick.AddInputDelegate(HandleLeftStick);
		RStick.AddInputDelegate(HandleRightStick);
	}

	void HideLeftStick(bool result)
	{
		if(leftHidden == result) 
			return;	// was already de/activated

        leftHidden = result;

		// Hiding adds (1000,1000,1000) and showing subtracts it, so the positions only return to
		// where they started if the calls alternate, which the flag check above ensures.
		for (int i = 0; i<LeftSliders.Length; i++)
			{
			if(!result)
				LeftSliders[i].gameObject.transform.position -= new Vector3(1000,1000,1000);
			else
				LeftSliders[i].gameObject.transform.position += new Vector3(1000,1000,1000);
            }

		for (int i = 0; i<LeftTexts.Length; i++)
			{
			if(!result)
				LeftTexts[i].gameObject.transform.position -= new Vector3(1000,1000,1000);
			else
				LeftTexts[i].gameObject.transform.position += new Vector3(1000,1000,1000);
			}
		
		// The hidden group's button stays enabled so it can be tapped to bring that group back,
		// while the visible group's button is disabled.
		LStick.controlIsEnabled = result;
		RStick.controlIsEnabled = !result;
		}

	void HideRightStick(bool result)
	{
		if(rightHidden == result) 
			return;	// was already de/activated

        rightHidden = result;

		for (int i = 0; i<RightSliders.Length; i++)
			{
			if(!result)
				RightSliders[i].gameObject.transform.position -= new Vector3(1000,1000,1000);
			else
				RightSliders[i].gameObject.transform.position += new Vector3(1000,1000,1000);
            }

		for (int i = 0; i<RightTexts.Length; i++)
			{
			if(!result)
				RightTexts[i].gameObject.transform.position -= new Vector3(1000,1000,1000);
			else
				RightTexts[i].gameObject.transform.position += new Vector3(1000,1000,1000);
			}

		LStick.controlIsEnabled = !result;
		RStick.controlIsEnabled = result;
	}

	void HandleLeftStick(ref POINTER_INFO ptr)
{
		if(ptr.evt == POINTER_INFO.INPUT_EVENT.TAP || ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE)
		{
			HideLeftStick(false);
			HideRightStick(true);
		}
	}

	void HandleRightStick(ref POINTER_INFO ptr)
{
		if(ptr.evt == POINTER_INFO.INPUT_EVENT.TAP || ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE)
		{
			HideLeftStick(true);
			HideRightStick(false);
		}
	}

	void GetData()
	{
		// The left stick uses only fields 0 and 3 of Thumbsticks[0], on two sliders. The right
		// stick maps fields 0 to 3 of Thumbsticks[1] onto four sliders, so the slider order must
		// match these indices.
		LeftSliders[0].Value = Thumbsticks[0].GetData(ID, 0);
		LeftSliders[1].Value = Thumbsticks[0].GetData(ID, 3);

		RightSliders[0].Value = Thumbsticks[1].GetData(ID, 0);
		RightSliders[1].Value = Thumbsticks[1].GetData(ID, 1);
		RightSliders[2].Value = Thumbsticks[1].GetData(ID, 2);
		RightSliders[3].Value = Thumbsticks[1].GetData(ID, 3);
	}

	void SetData()
	{
		Thumbsticks[0].SetData(ID, 0, LeftSliders[0].Value);
		Thumbsticks[0].SetData(ID, 3, LeftSliders[1].Value);

		Thumbsticks[1].SetData(ID, 0, RightSliders[0].Value);
		Thumbsticks[1].SetData(ID, 1, RightSliders[1].Value);
		Thumbsticks[1].SetData(ID, 2, RightSliders[2].Value);
		Thumbsticks[1].SetData(ID, 3, RightSliders[3].Value);

	}

	public override void SaveData()
	{
		SetData();
	}
	
	public override void ResetToDefault()
	{
		base.ResetToDefault();
		// Reloads the sliders after the defaults are written, so the panel shows them.
		GetData();
	}
	public void ResetPositions() {
		if(rightHidden) HideRightStick(!rightHidden);
		if(leftHidden)	HideLeftStick(!leftHidden);
	}

	public override void Hide(bool result)
	{	
		base.Hide(result);
		if(!result)
		{
			GetData();
			// The right group is shown first; HideLeftStick(true) also enables LStick and disables
			// RStick.
			HideLeftStick(true);
        }
        else {	// if controls are not active
			ResetPositions();
        }
	}
	
}
