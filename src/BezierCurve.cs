/*
 * Evaluates a Bézier curve of any degree in Bernstein form from 2D control points, and estimates
 * its length by adding up straight chords along it. SetPath must run before Interpolate or Length,
 * because it fills the coefficients that both depend on.
 */
using UnityEngine;

public class BezierCurve {
	
	private Vector2[] controlPoints;
	private int[] coefficients;
	
	private float length;
	
	public BezierCurve () {
	
	}
	
	public void SetPath(Vector2[] controlPoints)
	{
		this.controlPoints = controlPoints;
		// Coefficients must come first, because CalculateLength samples the curve through
		// Interpolate.
		CalculateCoefficients();
		CalculateLength();
	}
	
	public float Length
	{
		get{ return length; }
	}
	
	private void CalculateCoefficients()
	{
	coefficients = new int[controlPoints.Length];
				
		ulong n = (ulong)(controlPoints.Length - 1);
		
		for(ulong i = 0, len = (ulong)controlPoints.Length; i < len; i++) // ( n ) 
		{
			ulong nfactorial = Fac(n); // ( i )
			ulong ifactorial = Fac(i);
			ulong nminusifac = Fac(n - i);
			
			// Binomial C(n, i); for example, four points give n = 3 and coefficients 1, 3, 3, 1.
			coefficients[i] = (int)(nfactorial / (ifactorial * nminusifac));
		}
	}
	
	private void CalculateLength()
	{
		// Twenty chords per control point, so four points give a step of 1/80.
		float step = 1 / (float)(controlPoints.Length * 20);
		
		float f = 0f;
		length = 0f;
		while(true)
		{
			Vector2 a = Interpolate(f);
			f += step;
			// Clamping makes the last chord end exactly at t = 1.
			if(f > 1f)
				f = 1f;
			Vector2 b = Interpolate(f);
			
			length += (b - a).magnitude;
			
			if(f >= 1f)
				break;
		}
	}
		
	public Vector2 Interpolate(float t)
	{
		Vector2 final = Vector2.zero;
		int n = controlPoints.Length - 1;
		
		for (int i = 0; i < controlPoints.Length; i++)
		{
				float factor = coefficients[i] * Pow(1f - t, n - i) * Pow(t, i);
				final += factor * controlPoints[i];
				
		}
		return final;
	}
	
	private float Pow(float x, int y)
	{
		if(y == 0)
			return 1f;
		
		return x * Pow(x, y - 1);
	}
	
	private ulong Fac(ulong x)
	{
		if(x == 0)
			return 1;
		return x * Fac(x - 1);
	}
	
}
