/*
 * Keeps the in-game HUD in step with PlayerInformation by polling its change flags each frame and
 * clearing each flag once handled. Update refreshes the health bar, swaps the visible weapon
 * widgets on a gun switch, picks up new clip and ammo counts and times the player's spoken phrase;
 * FixedUpdate redraws the ammo text whenever textHasChanged is set. The pause button only requests
 * a pause through the global level settings and is ignored after death or game over.
 */
using UnityEngine;

public class EZGuiController : MonoBehaviour
{
	/// <summary>
	/// Groups one weapon's icon, crosshair and ammo icon so they are shown or hidden together; only
	/// the icon's input is switched on and off.
	/// </summary>
	private class SingleWeaponGui
	{
		private UIButton weaponIcon;

		private UIButton weaponCrosshair;

		public UIButton ammoIcon;

		public void Set(UIButton icon, UIButton crosshair, UIButton bulletIcon)
		{
			this.weaponIcon = icon;
			this.weaponCrosshair = crosshair;
			this.ammoIcon = bulletIcon;
		}

		public void Hide(bool status)
		{
			this.weaponIcon.Hide(status);
			this.weaponCrosshair.Hide(status);
			this.ammoIcon.Hide(status);
			this.weaponIcon.controlIsEnabled = !status;
		}
	}

	private PlayerInformation playerInformation;

	public EZJoystick[] joysticks;

	private int previousHealth;

	private int previousWeapon;

	private int currentAmmo;

	private int currentClip;

	private bool textHasChanged;

	private bool playerSpoke;

	private float fraseTimer;

	private EZGuiContentLoader contentLoader;

	/// <summary>
	/// One widget set per PlayerInformation weapon, indexed by the weapon enum value.
	/// </summary>
	private EZGuiController.SingleWeaponGui[] weaponGuis = new EZGuiController.SingleWeaponGui[(int)PlayerInformation.Weapon.Count];

	private void OnApplicationPause()
	{
	}

	private void Awake()
	{
		Screen.sleepTimeout = 0f;
		GUI.enabled = false;
		this.textHasChanged = true;
		this.playerInformation = LevelSpawnController.PlayerInformationInstance;
		this.contentLoader = LevelSpawnController.EZContentLoader;
		this.contentLoader.TopContainer.gameObject.SetActiveRecursively(false);
		this.contentLoader.TopContainer.gameObject.SetActiveRecursively(true);
		this.contentLoader.BottomContainer.gameObject.SetActiveRecursively(false);
		this.contentLoader.BottomContainer.gameObject.SetActiveRecursively(true);
		this.contentLoader.ProgressBar.Value = 1f;
		this.contentLoader.PauseButton.AddInputDelegate(new EZInputDelegate(this.PressedStartButton));
		this.playerSpoke = false;
		this.fraseTimer = 0f;
		this.contentLoader.PlayerFraseText.Hide(true);
		this.contentLoader.ReloadButton.AddInputDelegate(new EZInputDelegate(this.playerInformation.ButtonInput));
		GameObject.Find("CheatButton").GetComponent<UIButton>().AddInputDelegate(new EZInputDelegate(this.CheatClicked));
		int currentWeapon = (int)this.playerInformation.currentWeapon;
		this.previousWeapon = ((currentWeapon != 0) ? 0 : 1);
		for (int i = 0; i < this.weaponGuis.Length; i++)
		{
			this.weaponGuis[i] = new EZGuiController.SingleWeaponGui();
			// The icon widget is the "Image" child of each WeaponIcons entry, not the entry
			// itself.
			this.weaponGuis[i].Set(this.contentLoader.WeaponIcons[i].transform.FindChild("Image").gameObject.GetComponent<UIButton>(), this.contentLoader.WeaponCrosshair[i], this.contentLoader.WeaponAmmo[i]);
			this.weaponGuis[i].Hide(true);
		}
		// Every set starts hidden and set 0 is then shown; the first gun switch shows the current
		// weapon's set instead.
		this.weaponGuis[0].Hide(false);
		this.previousWeapon = currentWeapon;
		this.currentAmmo = this.playerInformation.GetCurrentAmmo();
		this.currentClip = this.playerInformation.GetCurrentClip();
	}

	private void CheatClicked(ref POINTER_INFO ptr)
	{
	}

	private void ResetClicked(ref POINTER_INFO ptr)
	{
	}

	private void DebugButtonClicked(ref POINTER_INFO ptr)
	{
	}

	private void Update()
	{
		int currentHealth = this.playerInformation.GetCurrentHealth();
		if (this.previousHealth != currentHealth)
		{
			// Health maps onto the bar as a fraction of 100, e.g. 75 gives 0.75; the panel
			// transition runs only when the value changed since the last frame.
			this.contentLoader.ProgressBar.Value = currentHealth / 100f;
			this.contentLoader.ProgressBarPanel.StartTransition(UIPanelManager.SHOW_MODE.BringInForward);
		}
		this.previousHealth = currentHealth;
		if (this.playerInformation.GunHasBeenSwitched)
		{
			this.playerInformation.GunHasBeenSwitched = false;
			this.textHasChanged = true;
			int currentWeapon = (int)this.playerInformation.currentWeapon;
			for (int i = 0; i < this.weaponGuis.Length; i++)
			{
				// Each set is hidden unless its index is the current weapon.
				this.weaponGuis[i].Hide(i != currentWeapon);
			}
			this.weaponGuis[currentWeapon].Hide(false);
			this.currentAmmo = this.playerInformation.GetCurrentAmmo();
			this.currentClip = this.playerInformation.GetCurrentClip();
			this.previousWeapon = currentWeapon;
		}
		else if (this.playerInformation.HasReloaded)
		{
			this.textHasChanged = true;
			this.playerInformation.HasReloaded = false;
			this.currentAmmo = this.playerInformation.GetCurrentAmmo();
			this.currentClip = this.playerInformation.GetCurrentClip();
		}
		// Firing only changes the clip, so the reserve ammo count is left as it is.
		if (this.playerInformation.HasFired)
		{
			this.textHasChanged = true;
			this.playerInformation.HasFired = false;
			this.currentClip = this.playerInformation.GetCurrentClip();
		}
		if (this.playerInformation.PlayerSpoke)
		{
			this.playerInformation.PlayerSpoke = false;
			this.playerSpoke = true;
			this.fraseTimer = 0f;
			this.contentLoader.PlayerFraseText.Text = this.playerInformation.frase;
			this.contentLoader.PlayerFraseText.Hide(false);
		}
		if (this.playerSpoke)
		{
			this.fraseTimer += Time.deltaTime;
			// A spoken phrase stays visible for 2 seconds, counted from the most recent phrase.
			if (this.fraseTimer >= 2f)
			{
				this.playerSpoke = false;
				this.fraseTimer = 0f;
				this.contentLoader.PlayerFraseText.Hide(true);
			}
		}
	}

	private void FixedUpdate()
	{
		if (this.textHasChanged)
		{
			this.textHasChanged = false;
			// The text reads clip then reserve, e.g. "12/48"; the current ammo icon is then placed
			// left of the text by its full width plus 0.5 units.
			this.contentLoader.ReloadText.Text = this.currentClip + "/" + this.currentAmmo;
			Vector3 position = this.weaponGuis[(int)this.playerInformation.currentWeapon].ammoIcon.transform.position;
			position.x = this.contentLoader.ReloadText.transform.position.x - this.contentLoader.ReloadText.TotalWidth - 0.5f;
			this.weaponGuis[(int)this.playerInformation.currentWeapon].ammoIcon.transform.position = position;
		}
		if (this.playerInformation.UpdateWeaponInfo)
		{
			this.playerInformation.UpdateWeaponInfo = false;
			// Refreshing the counts here sets textHasChanged, so the text shows them on the next
			// FixedUpdate.
			this.textHasChanged = true;
			this.currentAmmo = this.playerInformation.GetCurrentAmmo();
			this.currentClip = this.playerInformation.GetCurrentClip();
		}
	}

	private void PressedStartButton(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP || ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE)
		{
			// No pause request is made while the player is dead, game over is showing, or the
			// pause menu is already visible.
			if (LevelSpawnController.GlobalLevelInstance.PlayerIsDead || LevelSpawnController.GlobalLevelInstance.ShowGameOver)
			{
				return;
			}
			if (!LevelSpawnController.GlobalLevelInstance.PauseIsVisible)
			{
				LevelSpawnController.GlobalLevelInstance.PauseGame = true;
			}
		}
	}
}
