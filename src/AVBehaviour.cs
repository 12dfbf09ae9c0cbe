using UnityEngine;

public class AVBehaviour : MonoBehaviour
{
    protected bool _HasInit = false;

	public AVBehaviour()
	{
		
	}

    #region Start Up Delgation

    /// <summary>
    /// Called when the game object has been activated
    /// in the heirachry
    /// </summary>
    void Awake() //Goes first
    {
        // Awake and Start both funnel here. The _HasInit guard makes OnInit run once, on whichever
        // comes first.
        StartInit();
    }

    /// <summary>
    /// Called if this game object has not been 
    /// active before a certain frame
    /// </summary>
    void Start() //Goes second, if gameobject is not active on start()
    {
        StartInit();
    }

    /// <summary>
    /// Upon calling any of the above start functions
    /// checks to see whether the game object has fully initialised.
    /// A new start funciton, OnInit is called.
    /// The object will continue to call OnInit until it has been
    /// calls once.
    /// </summary>
    private void StartInit()
    {
        if (!_HasInit)
        {
            OnInit();
            // The flag is set after OnInit returns. If OnInit throws, the flag stays false and
            // Start tries again.
            _HasInit = true;
        }
    }

    /// <summary>
    /// Use this start function to initialise objects
    /// </summary>
    protected virtual void OnInit()
    {
    }
    #endregion

    #region Update Delegation

    void Update()
    {
        // OnUpdate is held back until OnInit has finished.
        if (_HasInit)
        {
            OnUpdate();
        }
    }

    /// <summary>
    /// All deriving classes will replace the entire Update() function.
    /// Custom code must be placed in OnUpdate
    /// </summary>
    protected virtual void OnUpdate()
    {

    }

    #endregion
}
