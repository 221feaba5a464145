/*
 * Plays a fixed five-slide intro story on top of the loading screen, then fades into gameplay.
 * Init fills in each slide's text and time and finds each slide's parts under its container. It
 * then deactivates the story and wires the skip button. Activate shows the story and brings in the
 * first slide. StoryUpdate must then be called each frame: it updates the current slide and moves
 * on when that slide is done. After the last slide or a skip it starts the loading screen's end
 * fade, and it returns true once that fade ends and the story has been torn down.
 */
using UnityEngine;

public class EZGuiStory : MonoBehaviour
{
	
	private const int SlideCount = 5;
	
	public UIButton skipButton;
	public AudioSource TypeWriter;
	public GameObject TextBackground;
	
	private bool startStory;
	private bool startBackgroundFade;
	private bool skipStory;
	private bool setToBlack;
	
	/// <summary>
	/// These three arrays are parallel: index i of each describes the same slide.
	/// </summary>
	private EZStorySlide[] storySlide = new EZStorySlide[SlideCount];
	private string[] storyText = new string[SlideCount];
	private float[] timerText = new float[SlideCount];
	
	/// <summary>
	/// -1 means no slide is shown yet; Switch increments before use, so the first Activate shows
	/// slide 0.
	/// </summary>
	private int currentSlide = -1;
	private Color color;
	
	private float fadeInTimer;
	private float alpha;
	
	private EZLoadingScreen loadingScreen;
	public Transform[] slideContainer = new Transform[SlideCount];
	
	private UIButton[] slides = new UIButton[SlideCount];
	
	private GameObject player;
	
	public void Start()
	{
		// Hides the parent of the skip button, so the whole skip group stays hidden until the
		// first slide's text appears.
		skipButton.gameObject.transform.parent.gameObject.SetActiveRecursively(false);
	}
	
	public void Init(EZLoadingScreen loadingScreen)
	{
		startBackgroundFade = false;
		setToBlack = false;
		this.loadingScreen = loadingScreen;
		loadingScreen.Hide(false);
		
		player = GameObject.FindGameObjectWithTag("Player");
		
		storyText[0] =  "..We were not safe. Had to move.\nWhole city full of them, a city of the dead.";
		// Seconds handed to the slide together with its text in the loop below.
		timerText[0] = 6.0f;
		
		storyText[1] = "Got to the car. All in one piece.\nHad to leave. Get out before it is too late.";
		timerText[1] = 5.0f;
		
		storyText[2] = "The cabin, in the mountains, our holiday retreat, that \nwill be our safe haven. ";
		storyText[2] += "Packed the gun,\njust to be on the safe side.";
		timerText[2] = 8.0f;
		
		storyText[3] = "..It had spread, to even here. Need to reach the safety of the cabin\n";
		storyText[3] += "Can't let my wife and daughter, daddy's little sweetheart, be \nslaughtered.. or worse.";
		timerText[3] = 10.0f;
		
		storyText[4] = "Nowhere to run. They are soon upon us.\n";
		storyText[4] += "Hide the family in the bathroom and then send some of \nthese clowns back to their grave.";
		timerText[4] = 6.6f;
		
		for(int i = 0; i < SlideCount; ++i)
		{
			storySlide[i] = new EZStorySlide();
			// Each container needs a child named Background with a UIButton and a
			// Container/TextPlane child; FindChild finds them by these exact names.
			slides[i] = slideContainer[i].gameObject.transform.FindChild("Background").gameObject.GetComponent<UIButton>();
			GameObject go = slideContainer[i].gameObject.transform.FindChild("Container").FindChild("TextPlane").gameObject;
			
			AudioPlayQueue audio = slides[i].gameObject.GetComponent<AudioPlayQueue>();
		
			storySlide[i].Init(timerText[i], storyText[i], slides[i], go, audio);
		}
		
		// The story is deactivated right after setup; Activate turns it back on.
		gameObject.SetActiveRecursively(false);
		skipButton.AddInputDelegate(SkipDelegate);
		skipStory = false;
	}
	
	private void SkipDelegate(ref POINTER_INFO ptr)
	{
		if( ptr.evt == POINTER_INFO.INPUT_EVENT.TAP || ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE)
		{
			skipButton.gameObject.transform.parent.gameObject.SetActiveRecursively(false);
			skipStory = true;
			// Lets the slide showing now react to the skip; once it reports done, StoryUpdate sees
			// skipStory and starts the end fade.
			storySlide[currentSlide].PlayerSkipped();
		}
	}
	
	public void DestroyStory()
	{
		gameObject.SetActiveRecursively(false);
		loadingScreen.gameObject.SetActiveRecursively(false);
		
		for(int i = 0; i < storySlide.Length; ++i)
		{
			storySlide[i].Delete();
		}
		
		// Tearing down the story also starts the ambient fire sound through the shared audio
		// controller.
		LevelSpawnController.AudioControllerInstance.PlayAmbientFire(true);
	}
	
	public void Activate()
	{
		gameObject.SetActiveRecursively(true);
		Switch();
	}
	
	private bool Switch()
	{
		if(currentSlide >= 0)
		{
			storySlide[currentSlide].HideSlide(true);
		}
		
		currentSlide ++;
		
		// Running past the last slide or a pending skip ends the sequence: the player object is
		// reactivated and true tells StoryUpdate to start the end fade.
		if(currentSlide > SlideCount-1 || skipStory)
		{
			player.active = true;
			return true;
		}
		else
		{
			storySlide[currentSlide].BringIn();
		}	
		
		return false;
	}
	
	private bool FadeBackground(float timeDelta)
	{
		fadeInTimer -= timeDelta;
		alpha = fadeInTimer/2;
			
		color.a = alpha;
		loadingScreen.SetColor(color);
		
		if(fadeInTimer < 0)
		{
			fadeInTimer = 0;
			alpha = 0;
			DestroyStory();
			return true;
		}
		
		return false;
	}
	
	public bool StoryUpdate(float deltaTime)
	{
		// The loading screen is set to opaque black once, on the first frame the current slide
		// reports it is showing its story.
		if(setToBlack == false && storySlide[currentSlide].IsShowingStory() == true)
		{
			loadingScreen.SetColor(Color.black);
			setToBlack = true;
		}
		
		// Once the end fade has started, slides are no longer updated; this waits until the
		// loading screen reports inactive, then tears down and returns true.
		if(startBackgroundFade == true)
		{
			if(loadingScreen.IsActive() == false)
			{
				startBackgroundFade = false;
				DestroyStory();
				return true;
			}
			
			return false;
		}
		
		// 2.0f is passed to the slide together with the frame time.
		storySlide[currentSlide].Update(2.0f, deltaTime);
		
		// The skip group is revealed only during the first slide and only after its text is
		// showing.
		if( currentSlide == 0 && storySlide[currentSlide].IsShowingStory() == true && skipButton.gameObject.active == false)
		{
			skipButton.gameObject.transform.parent.gameObject.SetActiveRecursively(true);
		}
		
		if(storySlide[currentSlide].IsDone() == true)
		{
			// Switch runs before skipStory is read, so the finished slide is hidden and the index
			// advanced even on a skip.
			if(Switch() == true || skipStory == true)
			{
				skipButton.gameObject.transform.parent.gameObject.SetActiveRecursively(false);
				color	  	= Color.black;
				startBackgroundFade = true;
				// ShowEndLoad starts the loading screen's fade back to clear; its IsActive turning
				// false is what the branch above waits for.
				loadingScreen.ShowEndLoad();
				fadeInTimer = 2.0f;
				alpha = 1;
			}
		}
		
		return false;
	}
}
