// Stand-in for the Unity engine's UnityEngine.SocialPlatforms namespace: the game imports it and uses
// nothing from it; the one internal type only makes the namespace exist for the importing assembly.
namespace UnityEngine.SocialPlatforms
{
	static class NamespaceMarker
	{
	}
}
