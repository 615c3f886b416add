using System;using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace UGUI
{
	/// <summary>
	/// Static helpers for building the UI root and for reading and setting RectTransform positions
	/// in pixels and in world space.
	/// </summary>
	public static class Tools
	{
		/// <summary>
		/// Looked up with NameToLayer, so the project must define a layer with exactly this name.
		/// </summary>
		const string UI_LAYER_ANAME = "UI";

		public static GameObject CreateNewCanvas_Camera ()
		{
			GameObject objCanvas = new GameObject ("UIRoot");
			objCanvas.layer = LayerMask.NameToLayer (UI_LAYER_ANAME);
			Canvas newCanvas = objCanvas.AddComponent<Canvas>();
            // ScreenSpaceCamera draws through the camera the caller assigns as worldCamera; this
            // method assigns none.
            newCanvas.renderMode = RenderMode.ScreenSpaceCamera;
            newCanvas.pixelPerfect = true;
            objCanvas.AddComponent<CanvasScaler>();
            // GraphicRaycaster lets the EventSystem hit graphics on this canvas.
            objCanvas.AddComponent<GraphicRaycaster>();

			return objCanvas;
		}

		public static GameObject CreateNewCamera_Camera ()
		{
			GameObject objCamera = new GameObject ("UICamera");
			objCamera.layer = LayerMask.NameToLayer (UI_LAYER_ANAME);
			Camera newCamera = objCamera.AddComponent<Camera>();

			// A depth-only clear keeps what lower-depth cameras drew, and depth 100 draws after
			// them.
			newCamera.clearFlags = CameraClearFlags.Depth;
			newCamera.depth = 100f;
			newCamera.orthographic = true;
			newCamera.orthographicSize = 10f;

			// Culls everything but this object's layer. For example, layer 5 gives mask 32.
			int mask = 1 << objCamera.layer;
			newCamera.cullingMask = mask;

			return objCamera;
		}

		public static GameObject CreateEventSystem ()
		{
			// At most one EventSystem is made here. When one already exists, null is returned, not
			// that existing object.
			EventSystem esys = Component.FindObjectOfType<EventSystem> ();

			if (esys == null) {
				GameObject objES = new GameObject ("EventSystem");
				esys = objES.AddComponent<EventSystem> ();
				objES.AddComponent<StandaloneInputModule> ();
				return objES;
			}

			return null;
		}

		/// <summary>
		/// Whether the specified script is enabled and its game object is active in the hierarchy.
		/// </summary>
		
		[System.Diagnostics.DebuggerHidden]
		[System.Diagnostics.DebuggerStepThrough]
		static public bool GetActive (Behaviour mb) { return mb && mb.enabled && mb.gameObject.activeInHierarchy; }
		/// <summary>
		/// Unity's implicit bool is also false for destroyed objects, so these return false instead
		/// of throwing.
		/// </summary>
		[System.Diagnostics.DebuggerHidden]
		[System.Diagnostics.DebuggerStepThrough]
		static public bool GetActive (GameObject go) { return go && go.activeInHierarchy; }


		[System.Diagnostics.DebuggerHidden]
		[System.Diagnostics.DebuggerStepThrough]
		public static void SetActiveSelf (GameObject go, bool state) { go.SetActive (state); }

		/// <summary>
		/// Enable the specified game object and all of its children.
		/// </summary>
		
		static void Activate (Transform t) { Activate(t, false); }
		
		/// <summary>
		/// Activate the specified game object and all of its children.
		/// </summary>
		
		static void Activate (Transform t, bool compatibilityMode)
		{
			// The root is always activated. Children are touched only in compatibility mode.
			SetActiveSelf(t.gameObject, true);
			
			if (compatibilityMode)
			{
				// Unfortunately Unity 3.5.4+ doesn't appear to track it's 'hasChanged' bools per each game object as it presumably doesn't need to.
				// In this case the indices of 0+ children will determine whether it needs to be skipped. That's at least one unnecessary Set call.
				
				for (int i = 0, imax = t.childCount; i < imax; ++i)
				{
					Transform child = t.GetChild(i);
					// Stops at the first active child and leaves every child unchanged.
					if (child.gameObject.activeSelf) return;
				}
				
				for (int i = 0, imax = t.childCount; i < imax; ++i)
				{
					Transform child = t.GetChild(i);
					// Recurses depth-first, and each level applies the same active-child check.
					Activate(child, true);
				}
			}
		}
		
		/// <summary>
		/// Disable the specified game object and all of its children.
		/// </summary>
		
		static void Deactivate (Transform t) { SetActiveSelf(t.gameObject, false); }
		
		/// <summary>
		/// Set the active state of the game object and all of its descendants.
		/// </summary>
		
		static public void SetActive (GameObject go, bool state) { SetActive(go, state, true); }

		/// <summary>
		/// Set the active state of the game object and all of its descendants.
		/// </summary>
		
		static public void SetActive (GameObject go, bool state, bool compatibilityMode)
		{
			if (go)
			{
				if (state)
				{
					Activate(go.transform, compatibilityMode);
				}
				else
				{
					// Only the root is deactivated. Children keep activeSelf but stop being active
					// in the hierarchy.
					Deactivate(go.transform);
				}
			}
		}

		/// <summary>
		/// Find the specified parent component.
		/// </summary>
		
		static public T FindInParents<T> (GameObject go)  where T : Component
		{
			if (go == null) return null;
			var comp = go.GetComponent<T>();

			if (comp == null)
			{
				var t = go.transform.parent;
				// Checks go itself first, then each ancestor up to the root. Inactive objects are
				// searched too.
				while (t != null && comp == null)
				{
					comp = t.gameObject.GetComponent<T>();
					t = t.parent;
				}
			}
			return comp;
		}

		static public T FindInParents<T> (Transform trans) where T : Component
		{
			if (trans == null) return null;
			// GetComponentInParent also checks trans itself. By default it skips inactive objects,
			// unlike the GameObject overload.
			return trans.GetComponentInParent<T>();
		}

		/// <summary>
		/// Constrain the current target to be within the area of the other specified target.
		/// </summary>
		
		static public bool ConstrainTargetToOther (RectTransform target,
		                                           RectTransform other, bool immediate)
		{
			if (target == null || other == null) return false;

			Vector3 targetPos = target.localPosition;
			
			// Gives the localPosition range that keeps target's rect inside other's. The clamp
			// treats target.localPosition as measured in other's rect space. Example: other min
			// (-100,-50) max (100,50) and target min (-20,-10) max (20,10) allow x in [-80,80] and
			// y in [-40,40].
			Vector2 minOffset = other.rect.min - target.rect.min;
			Vector2 maxOffset = other.rect.max - target.rect.max;
			
			targetPos.x = Mathf.Clamp(target.localPosition.x, minOffset.x, maxOffset.x);
			targetPos.y = Mathf.Clamp(target.localPosition.y, minOffset.y, maxOffset.y);
			
			Vector2 distOffset = new Vector2(targetPos.x - target.localPosition.x, targetPos.y - target.localPosition.y);
			
			// Nothing moves when the target is already inside, and false is returned.
			if (distOffset.sqrMagnitude > 0f)
			{
				if(immediate) 
				{
					target.localPosition = targetPos;

					var sp = target.GetComponent<SpringPosition>();
					if(sp != null)
						sp.enabled = false;
				}
				else
				{
					// Starts a spring with strength 13. worldSpace is false because targetPos is
					// local. true is returned before the target arrives.
					SpringPosition sp = SpringPosition.Begin(target.gameObject, targetPos, 13f);
					sp.ignoreTimeScale = true;
					sp.worldSpace = false;
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Safely destroy the specified object.
		/// </summary>
		
		static public void Destroy (UnityEngine.Object obj)
		{
			if (obj != null)
			{
				// When transforms are destroyed, children are not destroyed. Nested usage of this function would cause errors
				// as outer would destroy the child, then inner would destroy the same child again.
				if (obj is Transform)
				{
					obj = ((Transform)obj).gameObject;
				}

				if (Application.isPlaying)
				{
					if (obj is GameObject)
					{
						GameObject go = obj as GameObject;
						// Destroy is deferred to frame end. Unparenting first removes the object
						// from its parent's children at once, so childCount and GetChild stop
						// seeing it.
						go.transform.SetParent(null, true);
					}
					UnityEngine.Object.Destroy(obj);
				}
				else UnityEngine.Object.DestroyImmediate(obj);
			}
		}

		static public void DestroyImmediate (UnityEngine.Object obj)
		{
			if (obj != null)
			{
				// Destroys immediately only inside the editor. Player builds always defer to frame
				// end.
				if (Application.isEditor) UnityEngine.Object.DestroyImmediate(obj);
				else UnityEngine.Object.Destroy(obj);
			}
		}

		/// <summary>
		/// Determines the X, Y size of the screen in pixels.
		/// </summary>
		
		static public Vector2 GetScreenSize ()
		{
			return new Vector2(Screen.width, Screen.height);
		}

		/// <summary>
		/// Indicate that that something has changed on the component.
		/// </summary>
		
		static public void SetDirty (UnityEngine.Object obj) { }

		/// <summary>
		/// Returns a string representation of the specified object, minus the assembly. It's a lot more readable than .ToString().
		/// </summary>
		
		static public string GetFuncName (object obj, string method)
		{
			if (obj == null) return "<null>";
			string type = obj.GetType().ToString();
			int period = type.LastIndexOf('/');
			if (period > 0) type = type.Substring(period + 1);
			return string.IsNullOrEmpty(method) ? type : type + "/" + method;
		}
		
		/// <summary>
		/// Add a component to the object even in edit mode
		/// </summary>
		
		static public T AddMissingComponent<T> (this GameObject go) where T : Component
		{
			// Returns the existing component when present, so repeated calls add only one.
			T comp = go.GetComponent<T>();
			if (comp == null) comp = go.AddComponent<T>();
			return comp;
		}

		/// <summary>
		/// Register an undo operation. Only works in the editor.
		/// </summary>

		static public void RegisterUndo (UnityEngine.Object obj, string name) { }

		public static Outline GetEffectOutline (GameObject go, bool createIfNull)
		{
			Outline effect = go.GetComponent<Outline> ();
			if (effect == null) {
				if (createIfNull) {
					effect = go.AddComponent<Outline> ();
				}
			}
			
			return effect;
		}

		/// <summary>
		/// Shared buffer reused to avoid allocating on every call; main thread only.
		/// </summary>
		static List<Shadow> sTempGetShadowList = new List<Shadow> ();

		public static Shadow GetEffectShadow (GameObject go, bool createIfNull)
		{
			Shadow effect = null;
			sTempGetShadowList.Clear ();
			go.GetComponents<Shadow> (sTempGetShadowList);
			for (int i=0; i<sTempGetShadowList.Count; i++) {
				// The exact type match skips Outline, which derives from Shadow. The last plain
				// Shadow found wins.
				if (sTempGetShadowList [i].GetType () == typeof(Shadow)) {
					effect = sTempGetShadowList [i];
				}
			}
			if (effect == null) {
				if (createIfNull) {
					effect = go.AddComponent<Shadow> ();
				}
			}
			
			return effect;
		}

		/// <summary>
		/// 获得RectTransform节点左上像素世界坐标
		/// </summary>
		public static Vector2 GetRectTransformPixelPos (RectTransform rectTrans)
		{
			// Returns the top-left corner in pixels from the parent's top-left, with y growing
			// downward. Example: parent 800x600, anchorMin.x 0.5, anchorMax.y 1, offsetMin.x 10
			// and offsetMax.y -20 give (410, 20).
			float x = 0f;
			float y = 0f;

			// Without a RectTransform parent, only the offsets count.
			if (rectTrans.parent != null) {
                RectTransform parentRect = rectTrans.parent.GetComponent<RectTransform>();
                if (parentRect != null) {
					Vector2 parentSize = parentRect.rect.size;
					
					Vector2 localPos = Vector2.zero;
                    Vector2 anchor = rectTrans.anchorMin;
					localPos.x = anchor.x * parentSize.x;
                    localPos.y = (1f - rectTrans.anchorMax.y) * parentSize.y;

					x = localPos.x;
					y = localPos.y;
				}
			}

			return new Vector2 (x + rectTrans.offsetMin.x, y + -rectTrans.offsetMax.y);
		}

		/// <summary>
		/// 获得RectTransform节点大小
		/// </summary>
		public static Vector2 GetRectTransformPixelSize (RectTransform rectTrans)
		{
			return rectTrans.rect.size;
		}

		/// <summary>
		/// 设置RectTransform节点宽度
		/// </summary>
		public static void SetRectTransformPixelWidth (RectTransform rectTrans, float width)
		{
			// Only offsetMax.x is written, so the left edge stays where it is.
			float parentWidth = 0f;
			if (rectTrans.parent != null) {
                RectTransform parentRect = rectTrans.parent.GetComponent<RectTransform>();
                if (parentRect != null) {
					parentWidth = parentRect.rect.size.x * (rectTrans.anchorMin.x - rectTrans.anchorMax.x);
				}
			}
			
			Vector2 offsetMin = rectTrans.offsetMin;
			Vector2 offsetMax = rectTrans.offsetMax;
			
			offsetMax.x = parentWidth + offsetMin.x + width;
			
			rectTrans.offsetMax = offsetMax;
		}

		/// <summary>
		/// 设置RectTransform节点高度
		/// </summary>
		public static void SetRectTransformPixelHeight (RectTransform rectTrans, float height)
		{
			float parentHeight = 0f;
			if (rectTrans.parent != null) {
                RectTransform parentRect = rectTrans.parent.GetComponent<RectTransform>();
                if (parentRect != null) {
					parentHeight = parentRect.rect.size.y * (rectTrans.anchorMax.y - rectTrans.anchorMin.y);
				}
			}
			
			Vector2 offsetMin = rectTrans.offsetMin;
			Vector2 offsetMax = rectTrans.offsetMax;
			
			// Keeps the top edge and moves the bottom. Example: anchors stretched 0..1, parent
			// height 600, offsetMax.y -20 and height 100 give offsetMin.y 480.
			offsetMin.y = parentHeight + offsetMax.y - height;
			
			rectTrans.offsetMin = offsetMin;
		}

		/// <summary>
		/// 获得RectTransform节点区矩形
		/// </summary>
		public static Rect GetRectTransformPixelRect (RectTransform rectTrans)
		{
			// y is measured downward from the parent's top, so the Rect's y is the top edge.
			Vector2 pos = GetRectTransformPixelPos (rectTrans);
			Vector2 size = GetRectTransformPixelSize (rectTrans);
			
			return new Rect (pos.x, pos.y, size.x, size.y);
		}

		/// <summary>
		/// 计算（transform）锚点所在位置相对于左上角的“差值”像素
		/// </summary>
		public static Vector2 GetPivotToInterOffset_Simple (RectTransform rectTrans, Vector2 inputInterOffset)
		{
			if (rectTrans == null) {
				return Vector2.zero;
			}
			
			// rect.x and rect.y are the bottom-left corner relative to the pivot, and
			// inputInterOffset is a 0..1 fraction from there. Example: a 200x100 rect with a
			// centred pivot and offset (0,1) gives (-100, 50).
			Rect rt = rectTrans.rect;
			Vector2 offset = Vector2.zero;
			offset.x = rt.x + rt.width * inputInterOffset.x;
			offset.y = rt.y + rt.height * inputInterOffset.y;
			
			return offset;
		}

		/// <summary>
		/// 获得RectTransform节点某处“插入点”世界坐标
		/// </summary>
		public static Vector2 GetWorldInterPosition (RectTransform trans, Vector2 inputInterOffset)
		{
			if (trans == null) {
				return Vector2.zero;
			}
			
			Vector2 offset = GetPivotToInterOffset_Simple(trans, inputInterOffset);
			
			// TransformPoint applies position, rotation and scale. z is dropped in the returned
			// Vector2.
			return trans.TransformPoint (offset);
		}

		/// <summary>
		/// 设置RectTransform节点某处“插入点”世界坐标
		/// </summary>
		public static void SetWorldInterPosition (RectTransform trans, Vector2 inputInterOffset, Vector2 worldPos)
		{
			if (trans == null) {
				return;
			}
			
			Vector2 offset = GetPivotToInterOffset_Simple(trans, inputInterOffset);
			// TransformVector applies rotation and scale but no translation, turning the local
			// offset into a world displacement.
			offset = trans.TransformVector(offset);
			
			Vector3 pos = trans.position;
			pos.x = worldPos.x - offset.x;
			pos.y = worldPos.y - offset.y;
			trans.position = pos;
		}

		/// <summary>
		/// 获得RectTransform节点世界坐标
		/// </summary>
		public static Vector2 GetWorldPosition (RectTransform trans)
		{
			if (trans == null) {
				return Vector2.zero;
			}
			
			Vector3 pos = trans.position;
			return new Vector2 (pos.x, pos.y);
		}

		/// <summary>
		/// 设置RectTransform节点世界坐标
		/// </summary>
		public static void SetWorldPosition (RectTransform trans, Vector2 worldPos)
		{
			if (trans == null) {
				return;
			}
			
			// Only x and y change; z keeps its current value.
			Vector3 pos = trans.position;
			pos.x = worldPos.x;
			pos.y = worldPos.y;
			trans.position = pos;
		}

		/// <summary>
		/// 获得RectTransform节点左上角世界坐标
		/// </summary>
		public static Vector2 GetWorldPosition_LT (RectTransform trans)
		{
			return GetWorldInterPosition (trans, RTInterPos.LeftTop);
		}

		/// <summary>
		/// 设置RectTransform节点左上角世界坐标
		/// </summary>
		public static void SetWorldPosition_LT (RectTransform trans, Vector2 worldPos)
		{
			SetWorldInterPosition (trans, RTInterPos.LeftTop, worldPos);
		}

		/// <summary>
		/// 获得RectTransform节点左中处的世界坐标
		/// </summary>
		public static Vector2 GetWorldPosition_LM (RectTransform trans)
		{
			return GetWorldInterPosition (trans, RTInterPos.LeftMiddle);
		}

		/// <summary>
		/// 设置RectTransform节点左中处的世界坐标
		/// </summary>
		public static void SetWorldPosition_LM (RectTransform trans, Vector2 worldPos)
		{
			SetWorldInterPosition (trans, RTInterPos.LeftMiddle, worldPos);
		}

		/// <summary>
		/// 获得RectTransform节点左下处的世界坐标
		/// </summary>
		public static Vector2 GetWorldPosition_LB (RectTransform trans)
		{
			return GetWorldInterPosition (trans, RTInterPos.LeftBottom);
		}

		/// <summary>
		/// 设置RectTransform节点左下处的世界坐标
		/// </summary>
		public static void SetWorldPosition_LB (RectTransform trans, Vector2 worldPos)
		{
			SetWorldInterPosition (trans, RTInterPos.LeftBottom, worldPos);
		}

		/// <summary>
		/// 获得RectTransform节点中上处的世界坐标
		/// </summary>
		public static Vector2 GetWorldPosition_CT (RectTransform trans)
		{
			return GetWorldInterPosition (trans, RTInterPos.CenterTop);
		}

		/// <summary>
		/// 设置RectTransform节点中上处的世界坐标
		/// </summary>
		public static void SetWorldPosition_CT (RectTransform trans, Vector2 worldPos)
		{
			SetWorldInterPosition (trans, RTInterPos.CenterTop, worldPos);
		}

		/// <summary>
		/// 获得RectTransform节点中心处的世界坐标
		/// </summary>
		public static Vector2 GetWorldPosition_CM (RectTransform trans)
		{
			return GetWorldInterPosition (trans, RTInterPos.CenterMiddle);
		}

		/// <summary>
		/// 设置RectTransform节点中心处的世界坐标
		/// </summary>
		public static void SetWorldPosition_CM (RectTransform trans, Vector2 worldPos)
		{
			SetWorldInterPosition (trans, RTInterPos.CenterMiddle, worldPos);
		}

		/// <summary>
		/// 获得RectTransform节点中下处的世界坐标
		/// </summary>
		public static Vector2 GetWorldPosition_CB (RectTransform trans)
		{
			return GetWorldInterPosition (trans, RTInterPos.CenterBottom);
		}

		/// <summary>
		/// 设置RectTransform节点中下处的世界坐标
		/// </summary>
		public static void SetWorldPosition_CB (RectTransform trans, Vector2 worldPos)
		{
			SetWorldInterPosition (trans, RTInterPos.CenterBottom, worldPos);
		}

		/// <summary>
		/// 获得RectTransform节点右上处的世界坐标
		/// </summary>
		public static Vector2 GetWorldPosition_RT (RectTransform trans)
		{
			return GetWorldInterPosition (trans, RTInterPos.RightTop);
		}

		/// <summary>
		/// 设置RectTransform节点右上处的世界坐标
		/// </summary>
		public static void SetWorldPosition_RT (RectTransform trans, Vector2 worldPos)
		{
			SetWorldInterPosition (trans, RTInterPos.RightTop, worldPos);
		}

		/// <summary>
		/// 获得RectTransform节点右中处的世界坐标
		/// </summary>
		public static Vector2 GetWorldPosition_RM (RectTransform trans)
		{
			return GetWorldInterPosition (trans, RTInterPos.RightMiddle);
		}

		/// <summary>
		/// 设置RectTransform节点右中处的世界坐标
		/// </summary>
		public static void SetWorldPosition_RM (RectTransform trans, Vector2 worldPos)
		{
			SetWorldInterPosition (trans, RTInterPos.RightMiddle, worldPos);
		}

		/// <summary>
		/// 获得RectTransform节点右下处的世界坐标
		/// </summary>
		public static Vector2 GetWorldPosition_RB (RectTransform trans)
		{
			return GetWorldInterPosition (trans, RTInterPos.RightBottom);
		}

		/// <summary>
		/// 设置RectTransform节点右下处的世界坐标
		/// </summary>
		public static void SetWorldPosition_RB (RectTransform trans, Vector2 worldPos)
		{
			SetWorldInterPosition (trans, RTInterPos.RightBottom, worldPos);
		}

		/// <summary>
		/// 获得RectTransform节点对应世界空间下的宽高
		/// </summary>
		public static Vector2 GetWorladSize (RectTransform rectTrans)
		{
			if (rectTrans == null) {
				return Vector2.zero;
			}

			// The size is scaled and rotated into world units. z is dropped when it is returned as
			// a Vector2.
			return rectTrans.TransformVector (rectTrans.rect.size);
		}
	}

}
