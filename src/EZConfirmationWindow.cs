/*
 * Runs a modal message window: Show fades it in over _fadeTime seconds, it then waits idle for a
 * button tap or the Android back key, fades out and passes the chosen index to the
 * ClickedDelegate. Init must run first to wire the button handlers, store the delegate and fetch
 * the input manager. The choice waits in _tempAnswere during the fade-out and reaches _answere
 * only when hiding ends, just before the delegate fires.
 */
using UnityEngine;

public class EZConfirmationWindow : MonoBehaviour
{
	public delegate void ClickedDelegate(int result);

	private enum States
	{
		FADE_IN,
		FADE_OUT,
		IDLE
	}

	public SpriteText text;

	public SpriteText caption;

	public UIButton[] buttons;

	public UIButton background;

	private bool _visible;

	private float _timer;

	private EZConfirmationWindow.ClickedDelegate _delegate;

	private AndroidInputManager androidInputManager;

	private EZConfirmationWindow.States _state;

	private int _answere = -1;

	private int _tempAnswere = -1;

	private float _fadeTime = 0.25f;

	public void Init(EZConfirmationWindow.ClickedDelegate del)
	{
		this.androidInputManager = LevelSpawnController.AndroidInputManagerInstance;
		this._answere = -1;
		this._visible = false;
		this._delegate = del;
		for (int i = 0; i < this.buttons.Length; i++)
		{
			this.buttons[i].AddInputDelegate(new EZInputDelegate(this.ClickAnswere));
		}
		base.gameObject.SetActiveRecursively(false);
		this.background.enabled = false;
	}

	public void SetResultDelegate(EZConfirmationWindow.ClickedDelegate del)
	{
		this._delegate = del;
	}

	public bool Responsive()
	{
		return this._state == EZConfirmationWindow.States.IDLE;
	}

	public void Show(string text)
	{
		this._state = EZConfirmationWindow.States.FADE_IN;
		this._answere = -1;
		this._timer = 0f;
		this._visible = true;
		this.text.Text = text;
		// Running one step here applies the starting alpha to text, buttons and background before
		// the object is activated, so the window does not appear at full opacity first.
		this.Update();
		base.gameObject.SetActiveRecursively(true);
	}

	public void Show(string text, string caption)
	{
		this._state = EZConfirmationWindow.States.FADE_IN;
		this._answere = -1;
		this._timer = 0f;
		this._visible = true;
		this.text.Text = text;
		if (this.caption != null)
		{
			this.caption.Text = caption;
		}
		this.Update();
		base.gameObject.SetActiveRecursively(true);
	}

	public void Hide()
	{
		this._state = EZConfirmationWindow.States.FADE_OUT;
	}

	public void Update()
	{
		switch (this._state)
		{
		case EZConfirmationWindow.States.FADE_IN:
		{
			float dTime = Time.deltaTime;
			// Time.deltaTime is zero when Time.timeScale is 0, so the fixed step keeps the fade
			// moving while the game is paused.
			if (dTime == 0f)
			{
				dTime = Time.fixedDeltaTime;
			}
			this._timer += dTime;
			if (this._timer >= this._fadeTime)
			{
				this._timer = this._fadeTime;
				this._state = EZConfirmationWindow.States.IDLE;
			}
			// Alpha is the elapsed fraction of the fade, e.g. a timer of 0.1 out of 0.25 gives
			// 0.4; the same colour goes to buttons and background so all of them fade together.
			this.text.color.a = this._timer / this._fadeTime;
			this.text.SetColor(this.text.color);
			for (int i = 0; i < this.buttons.Length; i++)
			{
				this.buttons[i].SetColor(this.text.color);
			}
			this.background.SetColor(this.text.color);
			break;
		}
		case EZConfirmationWindow.States.FADE_OUT:
		{
			float dTime = Time.deltaTime;
			if (dTime == 0f)
			{
				dTime = Time.fixedDeltaTime;
			}
			this._timer -= dTime;
			if (this._timer <= 0f)
			{
				this._timer = 0f;
				this._state = EZConfirmationWindow.States.IDLE;
				// Answere returns the pending choice only from this point; the delegate set by
				// Init or SetResultDelegate is called after the window is deactivated.
				this._answere = this._tempAnswere;
				this._visible = false;
				base.gameObject.SetActiveRecursively(false);
				this._delegate(this._answere);
			}
			this.text.color.a = this._timer / this._fadeTime;
			this.text.SetColor(this.text.color);
			for (int j = 0; j < this.buttons.Length; j++)
			{
				this.buttons[j].SetColor(this.text.color);
			}
			this.background.SetColor(this.text.color);
			break;
		}
		case EZConfirmationWindow.States.IDLE:
			if (this.androidInputManager.BackDown)
			{
				// The back key reports buttons.Length, one past the last button index, e.g. 2 for
				// a two-button window, so callers can tell it apart from any button.
				this._answere = this.buttons.Length;
				this._tempAnswere = this.buttons.Length;
				this.Hide();
			}
			break;
		}
	}

	public int Answere()
	{
		return this._answere;
	}

	public bool Visible()
	{
		return this._visible;
	}

	private void ClickAnswere(ref POINTER_INFO ptr)
	{
		if (this._state != EZConfirmationWindow.States.IDLE)
		{
			return;
		}
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP || ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE)
		{
			for (int i = 0; i < this.buttons.Length; i++)
			{
				// All buttons are deactivated on the first tap so no second choice registers; if
				// the target matches no button, _tempAnswere keeps its previous value.
				this.buttons[i].transform.gameObject.active = false;
				if (this.buttons[i] == ptr.targetObj)
				{
					this._tempAnswere = i;
				}
			}
			this.Hide();
		}
	}
}
