/*
 * Fires once the named clip has stopped playing, or, with no clip named, once no clip plays.
 */
using UnityEngine;

public class AnimationNotPlayingTransition : FSMTransition
{
	string clip;

	public AnimationNotPlayingTransition( string fromState, string toState, string clip ) : base( fromState, toState )
	{
		this.clip = clip;
	}

	public override bool Update( float timeDelta )
	{
		if( clip == null )
		{
			return !gameObject.animation.isPlaying;
		}

		return !gameObject.animation.IsPlaying( clip );
	}
}
