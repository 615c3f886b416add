using UnityEngine;

namespace AnimationOrTween
{
	// When the target should be disabled after playing
	public enum DisableCondition
	{
		/// <summary>
		/// Values match Direction: -1 pairs with Reverse and 1 with Forward.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
}
