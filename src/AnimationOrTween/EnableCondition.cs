using UnityEngine;

namespace AnimationOrTween
{
	// How a disabled target is handled before playing
	public enum EnableCondition
	{
		/// <summary>
		/// Explicit values; keep them stable where this enum is stored.
		/// </summary>
		DoNothing = 0,
		EnableThenPlay = 1,
		IgnoreDisabledState = 2,
	}
}
