/*
 * Scrolls a credits roller upward at a fixed speed, wraps it back to its start height, lets the
 * player hold it with a drag, and returns the menu state the owner should switch to. Awake stores
 * the start position, Init wires the input handlers, and Hide(false) opens the screen and resets
 * the returned state to Credits until back is chosen.
 */
using UnityEngine;

public class EZCreditsMenu : MonoBehaviour
{
	private const float CreditsFinalSpeed = 4f;

	public UIPanel creditsPanel;

	public UIButton backButton;

	public Transform creditsRoller;

	private Vector3 creditsRollerStartPosition;

	private bool creditsGrabbed;

	private float grabOffset;

	private float startPositionY;

	public GameObject[] PlacementContainers;

	private AndroidInputManager androidInputManager;

	private EZMainMenuController.MainMenuState current;

	public void Awake()
	{
		this.androidInputManager = LevelSpawnController.AndroidInputManagerInstance;
		this.creditsRoller.gameObject.SetActiveRecursively(false);
		this.creditsRollerStartPosition = this.creditsRoller.transform.position;
		for (int i = 0; i < this.PlacementContainers.Length; i++)
		{
			this.PlacementContainers[i].active = false;
		}
	}

	private void CreditsGrab(ref POINTER_INFO ptr)
	{
		// Any event other than a drag clears the grab, so letting go resumes automatic scrolling.
		this.creditsGrabbed = false;
		this.grabOffset = 0f;
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.DRAG)
		{
			this.creditsGrabbed = true;
			// The offset is the drag distance from where the press began, and CreditsUpdate adds
			// it every frame while grabbed.
			this.grabOffset = ptr.origPos.y - ptr.devicePos.y;
		}
	}

	private void ClickBackCredits(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP || ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE)
		{
			this.current = EZMainMenuController.MainMenuState.MainMenu;
		}
	}

	public void Init()
	{
		this.backButton.AddInputDelegate(new EZInputDelegate(this.ClickBackCredits));
		this.creditsRoller.GetComponent<UIButton>().AddInputDelegate(new EZInputDelegate(this.CreditsGrab));
		this.startPositionY = this.creditsRoller.transform.position.y;
	}

	public EZMainMenuController.MainMenuState CreditsUpdate(float timeDelta)
	{
		Vector3 position = this.creditsRoller.transform.position;
		if (!this.creditsGrabbed)
		{
			// At 4 units per second, a 0.5 s step moves the roller 2 units; once its local height
			// would pass 55 it jumps back to the height stored by Init.
			float scroll = EZCreditsMenu.CreditsFinalSpeed * timeDelta;
			position.y += scroll;
			if (this.creditsRoller.localPosition.y + scroll > 55f)
			{
				position.y = this.startPositionY;
			}
		}
		else
		{
			position.y += this.grabOffset;
		}
		this.creditsRoller.transform.position = position;
		if (this.androidInputManager.BackDown)
		{
			this.current = EZMainMenuController.MainMenuState.MainMenu;
		}
		return this.current;
	}

	public void Hide(bool status)
	{
		this.current = EZMainMenuController.MainMenuState.Credits;
		for (int i = 0; i < this.PlacementContainers.Length; i++)
		{
			this.PlacementContainers[i].active = !status;
		}
		this.backButton.gameObject.SetActiveRecursively(!status);
		this.creditsRoller.gameObject.SetActiveRecursively(!status);
		if (status)
		{
			// Closing rewinds the roller to the position captured in Awake, so the next opening
			// starts from the top.
			this.creditsRoller.transform.position = this.creditsRollerStartPosition;
		}
	}
}
