/// <summary>
/// This helper transition checks if a blockade is active or not, and if it is,
/// it simply fails.
/// 
/// //uses delegate
/// </summary>
public class TransitionBlockade : FSMTransition
{

	BlockDelegate blockCallback;
	FSMTransition transition;
	public TransitionBlockade( string fromState, string toState, BlockDelegate block, FSMTransition transition ) : base(fromState, toState)
	{
		blockCallback = block;
		this.transition = transition;
	}
	
	/// <summary>
	/// The wrapped transition is updated only while the callback returns true. Otherwise any timer
	/// inside it pauses and this transition never fires.
	/// </summary>
	public override bool Update(float timeDelta)
	{
		if(blockCallback.Invoke())
		{
			return transition.Update(timeDelta);
		}
		
		return false;
	}
	
	
	/// <summary>
	/// Callback returning whether the wrapped transition may be evaluated.
	/// </summary>
	public delegate bool BlockDelegate();
}
