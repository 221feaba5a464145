/*
 * Fills the scene's lightmap table from resource textures on Awake, then every frame advances the
 * audio controller fetched in Start, so Start must run before audio updates.
 */
using UnityEngine;

/// <summary>
/// Scene manager
/// </summary>
public class SceneManager : MonoBehaviour {
	
	private WaveController	waveController;
	private AudioController	audioController;
	
	/// <summary>
	/// Load the lightmaps
	/// </summary>
	private void Awake()
	{
		LightmapData[] lightmaps = LightmapSettings.lightmaps;
		LightmapData lightData 	 = null;
		
		// Keeps at least two slots; every slot is replaced by fresh data loaded by index, e.g.
		// slot 1 gets "LightmapFar-1" and "LightmapNear-1".
		if(lightmaps.Length < 2)
		{
			lightmaps = new LightmapData[2];
		}
			
		for(int i = 0; i < lightmaps.Length; ++i)
		{
			lightData = new LightmapData();
			
			if(lightData.lightmapFar == null)
			{
				lightData.lightmapFar = Resources.Load("LightmapFar-" + i.ToString()) as Texture2D;
			}
			
			if(lightData.lightmapNear == null)
			{
				lightData.lightmapNear = Resources.Load("LightmapNear-" + i.ToString()) as Texture2D;
			}
			
			lightmaps[i] = lightData;
		}
		
		LightmapSettings.lightmaps = lightmaps;
	}
	
	private void Start()
	{
		this.audioController = LevelSpawnController.AudioControllerInstance;
		this.waveController = LevelSpawnController.WaveControllerInstance;
		
		if(this.waveController == null)
		{
			return;
		}
	}
	
	private void Update()
	{
		// With timeScale 0, deltaTime is 0, so the fixed step keeps audio advancing during pause.
		if(Time.timeScale == 0)
		{
			this.audioController.Update(Time.fixedDeltaTime);
		}
		else
		{
			this.audioController.Update(Time.deltaTime);
		}
	}
}
