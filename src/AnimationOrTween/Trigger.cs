using UnityEngine;

namespace AnimationOrTween
{
	// Type of action that will initiate the tween
	public enum Trigger
	{
		/// <summary>
		/// Values are implicit from 0 in order; append new triggers at the end.
		/// </summary>
		OnClick,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
		OnActivate,
		OnActivateTrue,
		OnActivateFalse,
		OnDoubleClick,
		OnSelect,
		OnSelectTrue,
		OnSelectFalse,
	}
}
