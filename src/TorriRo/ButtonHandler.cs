/*
 * Base for button handlers: subclasses must implement release, while press is optional.
 */
using UnityEngine;

namespace TorriRo
{
	public abstract class ButtonHandler : MonoBehaviour
	{
		public virtual void MouseDown(string buttonName)
		{
		}
		
		public abstract void MouseUp(string buttonName);
	}
}
