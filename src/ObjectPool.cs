/*
 * Lazily created singleton that hands out GameObjects by name. It reuses deactivated instances
 * first, and otherwise instantiates from prefabs that are loaded once from Resources/Prefabs and
 * then cached.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectPool
{
    private static ObjectPool instance;
    private Dictionary<string, List<GameObject>> pool;
    private Dictionary<string, GameObject> prefabs;
    private ObjectPool()
    {
        pool = new Dictionary<string, List<GameObject>>();
        prefabs = new Dictionary<string, GameObject>();
    }

    public static ObjectPool GetInstance()
    {
        if (instance == null)
        {
            instance = new ObjectPool();
        }

        return instance;
    }


    public GameObject GetObj(string objName)
    {
        GameObject obj = null;
        if (pool.ContainsKey(objName) && pool[objName].Count > 0)
        {
            obj = pool[objName][0];
            obj.SetActive(true);
            pool[objName].Remove(obj);
            return obj;
        }

        GameObject prefab = null;
        if (prefabs.ContainsKey(objName))
        {
            prefab = prefabs[objName];
        }
        else
        {
            prefab = Resources.Load<GameObject>("Prefabs/" + objName);
            prefabs.Add(objName, prefab);
        }

        obj = GameObject.Instantiate(prefab);
        // Resetting the name drops the "(Clone)" suffix that Instantiate adds, so RecycleObj files
        // the object under the same key GetObj looks up.
        obj.name = objName;
        return obj;
    }

    public void RecycleObj(GameObject obj)
    {
        // Objects are bucketed by their current name, so renaming one after GetObj sends it to a
        // different bucket.
        obj.SetActive(false);
        if (pool.ContainsKey(obj.name))
        {
            pool[obj.name].Add(obj);
        }
        else
        {
            pool.Add(obj.name, new List<GameObject> { obj });
        }
    }

    public void reset()
    {
        // Only the dictionaries are cleared; pooled instances and cached prefabs are not destroyed
        // here.
        pool.Clear();
        prefabs.Clear();
    }
}
