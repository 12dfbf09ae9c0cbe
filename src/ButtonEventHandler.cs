/*
 * Turns the OnClick message received by this object into the onTouchUpInside event, passing itself
 * as the sender and null as the second argument.
 */
#define DEBUG_TRACE
using UnityEngine;

using TorriRo;

[ExecuteInEditMode]
[AddComponentMenu("NGUI/AV/Button Event Handler")]
[RequireComponent(typeof(Collider))]
public class ButtonEventHandler : MonoBehaviour
{
		public static float _lastClickTime;

		public event BtnEventHandle onTouchUpInside;

		//Event Functions.
		protected virtual void OnTouchUpInside()
		{
				if (onTouchUpInside != null)
						onTouchUpInside(this, null);
		}

		private void OnClick()
		{
				OnTouchUpInside();
		}
}
