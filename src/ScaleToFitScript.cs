using UnityEngine;

/// <summary>
/// Will fit the popup message boxes to the current user screen, smaller/taller
/// </summary>
public class ScaleToFitScript : MonoBehaviour {

	public ScaleToFitScript()
	{
	}
	
	public void Awake()
	{
		Recalculate();
	}
	
	public void Start()
	{
		Recalculate();
	}
	
	public void Recalculate()
	{
		float aspectRatio = (float)Screen.width/Screen.height;
		Vector3 currentScale = gameObject.transform.localScale;
		currentScale.y = 30 /(aspectRatio * 2)/ 10;
		gameObject.transform.localScale = currentScale;
	}
}
