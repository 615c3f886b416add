using UnityEngine;

namespace AnimationOrTween
{
	// Direction in which the tween is played
	public enum Direction
	{
		/// <summary>
		/// Values are signs, so Forward and Reverse are each other's negation.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
}
