/*
 * Named pools of reusable objects kept in a static table. Instantiate pops an inactive instance
 * and reactivates it, which reruns its OnEnable, or clones the prefab when the stack is empty;
 * Recycle deactivates it and pushes it back. Callers must use a registered name, or the lookup
 * returns null and the call throws.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameObjectPool : MonoBehaviour {
    public GameObject[] gameObjects;

    private static Hashtable hashTable = new Hashtable();

    void Awake() {
        foreach (GameObject go in gameObjects) {
            Create(go.name, go);
        }
    }

    public static void Create(string name, GameObject prefab) {
        Pool pool = new Pool(prefab);
        // A duplicate name throws, since Hashtable.Add rejects existing keys.
        hashTable.Add(name, pool);
    }

    public static GameObject Instantiate(string name) {
        GameObject newObject;

        Pool pool = hashTable[name] as Pool;

        if (pool.stack.Count == 0) {
            newObject = Object.Instantiate(pool.prefab) as GameObject;
        } else {
            newObject = pool.stack.Pop() as GameObject;
            newObject.SetActive(true);
        }

        return newObject;
    }

    public static void Recycle(string name, GameObject go) {
        Pool pool = hashTable[name] as Pool;
        // Skipping objects already on the stack keeps one instance from being handed out twice.
        if (!pool.stack.Contains(go)) {
            go.SetActive(false);
            pool.stack.Push(go);
        }
    }

    public static void ReleaseAll()
    {
        foreach (string s in hashTable.Keys)
        {
            Pool pool = hashTable[s] as Pool;
            pool.stack.Clear();
        }
    }
}


public class Pool {
    public GameObject prefab;
    public Stack stack = new Stack();
    public Pool(GameObject go) {
        prefab = go;
    }
}
