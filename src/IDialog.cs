/*
 * A dialog base whose Present registers it with NMenuManager and whose Dismiss unregisters it;
 * overrides must call base to keep that registration in step.
 */
using UnityEngine;

public class IDialog : AVBehaviour
{	
	public virtual void Present()
	{
		NMenuManager.Manager.RegisterDialog(this);
	}
	
	public virtual void Dismiss()
	{
		NMenuManager.Manager.UnregisterDialog(this);
	}
}
