using UnityEngine;

/// <summary>
/// A blood marker on the screen: shown on a hit, then fades away
/// </summary>
public class HitMarker
{
	private const float FadeTime = 1.5f;
	
	private GameObject marker;
	private Material material;
	private float timer;
	
	public void Initialize(GameObject marker)
	{
		this.marker = marker;
		this.material = marker.renderer.material;
	}
	
	/// <summary>
	/// Shows the marker at full colour; the marker is already the one of the hit's side
	/// </summary>
	public void Activate(Vector3 direction)
	{
		this.timer = FadeTime;
		this.marker.active = true;
		SetAlpha(1.0f);
	}
	
	public void Restart()
	{
		this.timer = 0.0f;
		this.marker.active = false;
	}
	
	public void Update(float timeDelta)
	{
		if(this.timer <= 0.0f)
		{
			return;
		}
		
		this.timer -= timeDelta;
		if(this.timer <= 0.0f)
		{
			Restart();
		}
		else
		{
			SetAlpha(this.timer / FadeTime);
		}
	}
	
	private void SetAlpha(float alpha)
	{
		Color color = this.material.color;
		color.a = alpha;
		this.material.color = color;
	}
}
