// Stand-in for the Unity engine's Renderer, MeshRenderer, SkinnedMeshRenderer, Material, Texture,
// Texture2D, ParticleEmitter, LightmapSettings and LightmapData: nothing is drawn; their state is kept
// for the scripts (and the host) to read back.
namespace UnityEngine
{
	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
		}
	}

	public class Material : Object
	{
		public Color color = Color.white;

		public Material()
		{
		}

		public Material(Material source)
		{
			name = source.name;
			color = source.color;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		[System.NonSerialized] bool ownMaterial;

		/// The renderer's own material: on first use a copy of the shared one, as the engine makes it.
		public Material material
		{
			get
			{
				if (!ownMaterial)
				{
					sharedMaterial = sharedMaterial != null ? new Material(sharedMaterial) : new Material();
					ownMaterial = true;
				}
				return sharedMaterial;
			}
			set
			{
				sharedMaterial = value;
				ownMaterial = true;
			}
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
	}

	public class ParticleEmitter : Component
	{
		/// Whether it emits particles continuously.
		public bool emit;

		/// Emits a burst of particles at once.
		public void Emit()
		{
		}
	}

	public sealed class LightmapData
	{
		public Texture2D lightmapFar;
		public Texture2D lightmapNear;
	}

	public static class LightmapSettings
	{
		public static LightmapData[] lightmaps = new LightmapData[0];
	}
}
