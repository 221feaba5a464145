/*
 * Modal message window that fades in, waits for a button tap or the Android back key, then fades
 * out and reports the chosen button index to a result callback. Show starts the fade-in. Update
 * drives a FADE_IN, IDLE, FADE_OUT cycle by applying one shared alpha to the text, buttons,
 * background and active notification icon. The pending answer only becomes final when the alpha
 * reaches zero, and an optional next delegate can keep the window open after a tap.
 */
using UnityEngine;
using static Options;

public class EZNotificationsWindow : MonoBehaviour
{
    public delegate void ClickedDelegate(int result);
    public delegate bool NextDelegate();

    enum States
    {
        FADE_IN,
        FADE_OUT,
        IDLE,
    }

    bool _visible;
    float _fadeTime = 0.25f;
    float _timer;
    /// <summary>
    /// -1 means no answer yet; _tempAnswere holds the pick during the fade-out and is copied here
    /// once it ends.
    /// </summary>
    int _answere = -1;
    int _tempAnswere = -1;
    ClickedDelegate _delegate;
    NextDelegate _nextDelegate;

    public SpriteText text;
    public UIButton[] buttons;
    public UIButton background;
	public UIButton[] notifications;
    UIButton activeNotification;
    public AudioSource[] notificationSounds;

    AndroidInputManager androidInputManager;

    States _state;

    public void Init(ClickedDelegate del)
    {
        androidInputManager = LevelSpawnController.AndroidInputManagerInstance;

        _answere = -1;
        _visible = false;
        _delegate = del;

        foreach (UIButton button in buttons)
        {
            button.AddInputDelegate(ClickAnswere);
        }

        this.gameObject.SetActiveRecursively(false);
        background.enabled = false;
        _state = States.IDLE;
    }

	public void Update()
	{
	   switch(_state) 
		{	
			case States.IDLE:
                // The back key counts as an answer one past the last button index, e.g. 3 with
                // three buttons.
                if(androidInputManager.BackDown) {
                    _answere = buttons.Length;
                    _tempAnswere = buttons.Length;
                    Hide();
                }
				break;

			case States.FADE_IN:
				float dTime = Time.deltaTime;
				// Time.deltaTime is zero while the time scale is zero, so the fixed step keeps the
				// fade moving even when the game is paused.
				if(Time.deltaTime == 0)
					dTime = Time.fixedDeltaTime;
				_timer += dTime;
				if(_timer >= _fadeTime)
				{
					_timer = _fadeTime;
					_state = States.IDLE;
				}
				
				float alpha = 0;
				// Alpha is the fraction of _fadeTime elapsed, e.g. 0.125 s into a 0.25 s fade
				// gives 0.5.
				if(_timer != 0)
					alpha = _timer / _fadeTime;
				
				text.color.a = alpha;
				text.SetColor(text.color);
				foreach(UIButton button in buttons) {
					button.SetColor(text.color);
				}
				background.SetColor(text.color);
				
				if(activeNotification != null)
					activeNotification.SetColor(text.color);
				
				break;
			
			case States.FADE_OUT:
				float dTime2 = Time.deltaTime;
				if(Time.deltaTime == 0)
					dTime2 = Time.fixedDeltaTime;
				_timer -= dTime2;
				if(_timer <= 0)
				{
					_timer = 0;
					_state = States.IDLE;
					_answere = _tempAnswere;
					// The callback fires once per fade-out, after the answer is committed and
					// before the window is deactivated.
					_delegate(_answere);
					_visible = false;
					this.gameObject.SetActiveRecursively(false);
				}		
				
				float alpha2 = 0;
				if(_timer != 0)
					alpha2 = _timer / _fadeTime;
				
				text.color.a = alpha2;
				text.SetColor(text.color);
				
				foreach(UIButton button in buttons) {
					button.SetColor(text.color);
				}
				background.SetColor(text.color);
				
				if(activeNotification != null)
					activeNotification.SetColor(text.color);
				
				break;
				
				
	}
	}
	public void SetResultDelegate(ClickedDelegate del)
	{
		_delegate = del;
	}

	public void SetShowNextDelegate(NextDelegate del)
	{
		_nextDelegate = del;
	}

	public bool Responsive()
	{
		return _state == States.IDLE;
	}


	public void Show(string text)
	{
		_state = States.FADE_IN;
		_answere = -1;
		_timer = 0;
		_visible = true;
		this.text.Text = text;
		
		// Runs one fade step right away, so the colours already carry the low starting alpha when
		// the object is activated.
		Update();
		this.gameObject.SetActiveRecursively(true);
	}

	public void Show(string text, int notification)
	{
		this.text.Text = text;
		
		// A window that is already showing only gets its text replaced; the fade does not restart.
		if( (!_visible) && (_state == States.IDLE)) {
			_state = States.FADE_IN;
			_answere = -1;
			_timer = 0;
			_visible = true;
			Update();
			this.gameObject.SetActiveRecursively(true);
		}
		
		if(notifications != null) {
			// Only the notification and sound at the given index are turned on; an index outside
			// both arrays hides every notification and plays nothing.
			for(int i = 0; i < notifications.Length; i++) {
				UIButton notif = notifications[i];
				if(i == notification) {
					notif.transform.gameObject.active = true;
					activeNotification = notif;
					Debug.Log("Found Notification " + i);
				} else {
					notif.transform.gameObject.active = false;
					Debug.Log("Hide Notification " + i);
				}
			}
		}
		
		if(notificationSounds != null) {
			for(int i = 0; i < notificationSounds.Length; i++) {
				AudioSource sound = notificationSounds[i];
				if(i == notification) {
					sound.Play();
				}
			}
		}
	}

	public void Hide()
	{
		_state = States.FADE_OUT;
	}
	
	public int Answere()
	{
		return _answere;
	}

	public bool Visible()
	{
		return _visible;
	}

	void ClickAnswere(ref POINTER_INFO ptr)
	{
		// Taps during a fade are ignored, so an answer can't change while the window fades out.
		if(_state != States.IDLE)
			return;

		if(ptr.evt == POINTER_INFO.INPUT_EVENT.TAP || ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE)
		{

			bool hideWindow = true;

			if (_nextDelegate != null)
			{
				// A next delegate that returns true keeps the window open, e.g. to show a
				// following page.
				hideWindow = !_nextDelegate();
			}

			if (hideWindow)
			{
				for (int i = 0; i < buttons.Length; i++)
				{
					buttons[i].transform.gameObject.active = false;
					if (buttons[i] == ptr.targetObj)
						_tempAnswere = i;
				}
				
				Hide();
			}
		}
	
	}
}
