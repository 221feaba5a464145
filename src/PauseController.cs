/*
 * PauseController stops time and deactivates every PauseComponent object on pause. It keeps the
 * list it found so the same objects are reactivated on resume, then restores a time scale of 1.
 */
using UnityEngine;

class PauseComponent : MonoBehaviour {

	public void Pause(bool val){
		gameObject.active = !val;
	}	
}

public class PauseController {

	PauseComponent[] pauseComponents = null;
	bool paused = false;

	public bool Paused {
		get { return paused; }
	}
	
	public void Pause(bool val){
		
		if( pauseComponents == null ){
			Time.timeScale = 0.0f;
			pauseComponents = Object.FindSceneObjectsOfType(typeof(PauseComponent)) as PauseComponent[];
		}
		
		foreach(PauseComponent pc in pauseComponents){
			pc.Pause(val);
		}
		
		if( !val ){
			// reset to default
			pauseComponents = null;
			Time.timeScale = 1.0f;
		}
		
		paused = val;
		
		Debug.Log("Paused the game " + paused);
	}

	public void Restart(){
		Time.timeScale = 1.0f;
		if( paused ){
			Pause(false);
		}
	}
}
