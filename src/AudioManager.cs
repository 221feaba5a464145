using UnityEngine;

/// <summary>
/// Sound packages: a name mapped to clips, one of which is played on the asking source
/// </summary>
public class AudioManager : MonoBehaviour
{
	[System.Serializable]
	public class AudioPackage
	{
		public string Name;
		public AudioClip[] Clips;
	}
	
	public AudioPackage[] Packages;
	
	public void PlayPackage(string packageName, AudioSource source)
	{
		for(int i = 0; i < this.Packages.Length; ++i)
		{
			AudioPackage package = this.Packages[i];
			if(package.Name != packageName)
			{
				continue;
			}
			
			if(source != null && package.Clips.Length > 0)
			{
				source.clip = package.Clips[Random.Range(0, package.Clips.Length)];
				source.Play();
			}
			return;
		}
		
		Debug.LogWarning("Audio package " + packageName + " not found");
	}
}
