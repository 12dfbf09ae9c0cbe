/*
 * Component that links a pooled instance to its source prefab, marks whether it is in use, and
 * caches its GameObject and Transform.
 */
using UnityEngine;

public class PooledObject : MonoBehaviour
{
    public 	GameObject	prefab;

    public 	bool		Active;
    public 	bool		DisableRenderers;
    public 	MeshRenderer[] Renderers;

    public 	GameObject	gameObjCached;
	public 	Transform	transformCached;

	// Use this for initialization
	void Awake () 
    {
        // The cache is filled only when empty, so values already assigned are kept.
        if (transformCached == null)
        {
            gameObjCached = gameObject;
            transformCached = gameObjCached.transform;
        }
    }
}
