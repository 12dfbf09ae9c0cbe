/*
 * Scene-level object pool reached through static methods. Awake stores the instance in a static
 * field, so Create, Recycle and _NUKE only work after a PoolingManager has awakened. Create reuses
 * the first inactive pooled instance of the same prefab, or instantiates a new one under the
 * manager; either way the object is marked Active and placed at the requested position and
 * rotation. Recycle deactivates pooled instances and destroys objects that have no PooledObject.
 * _NUKE destroys every pooled instance and empties the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class PoolingManager : MonoBehaviour
{
    private static PoolingManager Manager;

    private List<PooledObject> m_PooledObjects = new List<PooledObject>();

    public static GameObject Create(GameObject prefab)
    {
        return Create(prefab, Vector3.zero);
    }

    public static GameObject Create(GameObject prefab, Vector3 position)
    {
        return Create(prefab, position, Quaternion.identity);
    }

    public static GameObject Create(GameObject prefab, Vector3 position, Quaternion rotation)
    {
        return Create(prefab, position, rotation, false);
    }

    public static GameObject Create(GameObject prefab, Vector3 position, Quaternion rotation, bool DisableRendererOnly)
    {
        return Manager.GetPrefabObject(prefab, position, rotation, DisableRendererOnly);
    }

    public static void Recycle(GameObject obj)
    {
        // A null object returns early, before the manager is touched.
        if (obj == null) return;
        Manager.DestroyObject(obj);
    }

    public static void _NUKE()
    {
        Manager._NUKEALL();
    }

	void Awake()
	{
		Manager = this;
	}

    //Get an ACTIVE object form pool. (creates new if no inactive object found) 
    private GameObject GetPrefabObject(GameObject prefab, Vector3 position, Quaternion rotation, bool DisableRendererOnly)
    {              
        // Linear scan, so the lookup cost grows with the total pool size across all prefabs.
        PooledObject prefObject = FindPrefabInPool(prefab);

        //if there is no object in the pool, create one.
        if (prefObject == null)
        {
            prefObject = CreateNewPrefabInPool(prefab);
            prefObject.Active = true;
            prefObject.transformCached.position = position;
            prefObject.transformCached.rotation = rotation;
            return prefObject.gameObjCached;

        }
        else if (prefObject != null)
        {
            prefObject.Active = true;
            prefObject.gameObject.SetActive(true);
            prefObject.transformCached.position = position;
            prefObject.transformCached.rotation = rotation;
            return prefObject.gameObjCached;
        }


        return null;
    }

    //look for an inactive object in the pool
    private PooledObject FindPrefabInPool(GameObject prefab)
    {
        for (int i = 0; i < m_PooledObjects.Count; i++)
        {
            PooledObject obj = m_PooledObjects[i];
            // Matching is by prefab reference, so instances of different prefabs are never handed
            // out for one another.
            if (!obj.Active && obj.prefab == prefab)
            {
                return obj;
            }
        }
        return null;
    }
    private PooledObject CreateNewPrefabInPool(GameObject prefab)
    {
        GameObject obj = GameObject.Instantiate(prefab) as GameObject;

        // AddComponent runs Awake right away on an active object, which can already fill the
        // cache; the null check below covers the case where it has not been filled.
        PooledObject po = obj.AddComponent<PooledObject>();
        po.prefab = prefab;
        m_PooledObjects.Add(po);

        if (po.transformCached == null)
        {
            po.gameObjCached = po.gameObject;
            po.transformCached = po.gameObjCached.transform;
        }

		// Parenting under the manager keeps all pooled instances grouped under one transform.
		po.transformCached.parent = transform;

        return po;
    }

    //destroy a single object.
    private void DestroyObject(GameObject obj)
    {
        if (obj != null)
        {

            PooledObject po = obj.GetComponent<PooledObject>();
            if (po != null)
            {
                // Clearing Active is what makes FindPrefabInPool hand this instance out again.
                po.Active = false;
                obj.SetActive(false);
            }
            else
            {
                // Objects that did not come from the pool are destroyed outright instead of being
                // kept.
                _NUKEOBJECT(obj);
            }          
        }          
        
    }

    //Really destroy all pooled objects
    private void _NUKEALL()
    {
        // Iterating backwards lets RemoveAt run without shifting entries that have not been
        // visited yet.
        for (int i = m_PooledObjects.Count - 1; i >= 0; i--)
        {
            // The null check skips entries whose objects Unity has already destroyed, and those
            // entries are still removed from the list.
            if (m_PooledObjects[i] != null)
                Destroy(m_PooledObjects[i].gameObject);
            m_PooledObjects.RemoveAt(i);
        }  
    }

    private void _NUKEOBJECT(GameObject obj)
    {
        Destroy(obj);
    }
}
