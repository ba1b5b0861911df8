/*
 * Pools GameObjects built from a prefab array. ActivateRecycler creates one inactive copy of each
 * of the first N prefabs. nextFree hands out a random inactive instance, or, when none is free,
 * adds a new copy of a random prefab. freeObject returns an object by deactivating it.
 * DeactivateRecycler destroys the whole pool only when nothing is in use.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

[System.Serializable]
public class ObjectRecycler {
    public List<GameObject> objectList;
    GameObject[] objectsToRecycle;
    int totalObject;
    bool deactivate;

    public void ActivateRecycler(GameObject[] go,int totalObjectsAtStart)
    {
        objectList = new List<GameObject>(totalObjectsAtStart);
        objectsToRecycle = go;
        totalObject = totalObjectsAtStart;
        // go must hold at least totalObjectsAtStart prefabs; copies are spread along x starting at
        // 10, for example 10, 11, 12.
        for(int i =0;i<totalObjectsAtStart;i++)
        {
            GameObject instance = Object.Instantiate(go[i], new Vector3(i+10,0,0), Quaternion.identity) as GameObject;
            instance.gameObject.SetActiveRecursively(false);
            objectList.Add(instance);
        }
    }
    public GameObject nextFree
    {
        get
        {
            // Every call scans the whole list, so the cost grows with the pool size.
            GameObject[] free = objectList.Where(item => !item.active).ToArray();
            GameObject newInstance = null;
            if (free.Length > 0)
            {
                newInstance = free[Random.Range(0, free.Length)];
            }
            if (newInstance == null)
            {
                // A copy created here is not deactivated, so it is returned active and is counted
                // as in use.
                newInstance = Object.Instantiate(objectsToRecycle[Random.Range(0, totalObject)]) as GameObject;
                objectList.Add(newInstance);
            }
            return newInstance;
        }
    }
    public void freeObject(GameObject objectToFree)
    {
        objectToFree.gameObject.SetActiveRecursively(false);
    }
    public bool DeactivateRecycler()
    {
        // If any pooled object is still active, the method returns false and leaves the pool
        // untouched.
        for (int i = 0; i < objectList.Count; i++)
        {
            if (objectList[i].active)
            {
                return false;
            }
        }
        for (int i = 0; i < objectList.Count; i++)
        {
            Object.Destroy(objectList[i]);
            objectList[i] = null;
        }
        objectList.Clear();
        return true;
    }
    /// <summary>
    /// Destroys every pooled object, active or not, and empties the list.
    /// </summary>
    public void DeactivateRecycler(ObjectRecycler rec)
    {
        for (int i = 0; i < objectList.Count; i++)
        {
            Object.Destroy(objectList[i]);
            objectList[i] = null;
        }
        objectList.Clear();
    }
}
