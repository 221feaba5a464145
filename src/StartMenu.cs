/*
 * Draws an immediate-mode start menu: a full-screen background and three stacked texture buttons
 * near the right edge.
 */
using UnityEngine;

public class StartMenu : MonoBehaviour {
	
	public Texture Background;
	public Texture Play;
	public Texture Quit;
	public Texture Credits;
	public GUISkin CustomSkin;
	private bool startedLevel;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnGUI()
	{

		Debug.Log ("MENU IMBA YOOO");
		GUI.skin = CustomSkin;
		// For example, on a 1024-pixel-wide screen the buttons start at x = 824. Each is 128 wide
		// and 64 tall, and they are spaced 64 apart.
		var w = Screen.width - 200;
		var h = 100;
		var bw = 64;
		var bh = 128;
        
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Background);

		// Once Play is pressed, later OnGUI calls skip the buttons. They draw the Credits texture
		// instead and request the level load again.
		if(!startedLevel)
		{
			if(GUI.Button(new Rect(w, h, bh, bw), Play))
			{
				Application.LoadLevel("Game10COllisionIn");
				startedLevel = true;
			}
			if(GUI.Button(new Rect(w, h + bw, bh, bw), Credits)) // i högra hörnet
			{
				
			}
			if(GUI.Button(new Rect(w, h + bw*2, bh, bw), Quit))
			{
				Application.Quit();
			}
		}else{
			GUI.DrawTexture(new Rect(w, h, bh, bw), Credits);
			Application.LoadLevel("Game10COllisionIn");
		}

	}
}
