/*
 * The values are signed so that Reverse and Forward are opposite numbers, with Toggle at zero.
 */
namespace AnimationOrTween
{
	/// <summary>
	/// What direction the trigger will move the animation in.
	/// </summary>

	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
}
