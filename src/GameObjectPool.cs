//===================================================
//Description ：GameObject对象池
//===================================================
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameObjectPool : Singleton<GameObjectPool>
{
    public delegate void InitCallback(GameObject go);

    public class GameObjectName
    {
        public const string ACTOR = "Actor";
    }

    /// <summary>
    /// One pool entry per name: a template cloned on demand (may be null), an init callback, and
    /// the idle recycled instances.
    /// </summary>
    class GameObjectPoolItem
    {
        public GameObject Item;
        public InitCallback Action;
        public Queue<GameObject> Pool = new Queue<GameObject>();
    }

    /// <summary>
    /// Keyed by name. RecycleGameObject looks entries up by the object's own name, which clones
    /// copy from their template.
    /// </summary>
    private Dictionary<string, GameObjectPoolItem> m_gameobjectPool = new Dictionary<string, GameObjectPoolItem>();

    public void RegisterTransform(Transform tf, InitCallback action = null)
    {
        RegisterGameObjectByName(tf.name, tf.gameObject, action);
    }

    [System.Obsolete]
    public void RegisterInitCallback(string name, InitCallback action)
    {
        RegisterGameObjectByName(name, null, action);
    }

    /// <summary>
    /// A second registration under the same name is logged and ignored, so the first entry is kept.
    /// The template is deactivated so it stays hidden while clones are made from it.
    /// </summary>
    public void RegisterGameObjectByName(string name, GameObject go, InitCallback action)
    {
        if (m_gameobjectPool.ContainsKey(name) == false)
        {
            if (go != null)
            {
                go.SetActive(false);
            }

            GameObjectPoolItem item = new GameObjectPoolItem();
            item.Item = go;
            item.Action = action;
            m_gameobjectPool.Add(name, item);
        }
        else
        {
            Debug.LogErrorFormat("gameobject {0} already exists.", name);
        }
    }

    public GameObject GetOrCreateGameObject(string name)
    {
        GameObject go;
        if (m_gameobjectPool.ContainsKey(name))
        {
            GameObjectPoolItem item = m_gameobjectPool[name];
            // An idle instance is reused first. The init callback below runs only for newly
            // created objects, not for reused ones.
            if (item.Pool.Count > 0)
            {
                go = item.Pool.Dequeue();
            }
            else
            {
                if (item.Item == null)
                {
                    // Without a template, an empty object keeps Unity's default name, so it must
                    // be recycled through RecycleGameObjectByName with the key.
                    go = new GameObject();
                }
                else
                {
                    // Clones copy the template's name, layer, parent and scale, so they sit beside
                    // it and recycle back under the same key.
                    go = GameObject.Instantiate(item.Item) as GameObject;
                    go.name = item.Item.name;
                    go.layer = item.Item.layer;
                    go.transform.parent = item.Item.transform.parent;
                    go.transform.localScale = item.Item.transform.localScale;
                }
                if (item.Action != null)
                {
                    item.Action(go);
                }
            }
            go.SetActive(true);
        }
        else
        {
            // An unknown name still returns a fresh object with that name, but it has no pool
            // entry, so recycling it only logs an error.
            Debug.LogErrorFormat("gameobject {0} does not exist.", name);

            go = new GameObject();
            go.name = name;
        }
        return go;
    }

    public void RecycleGameObject(GameObject go)
    {
        RecycleGameObjectByName(go.name, go);
    }

    public void RecycleGameObjectByName(string name, GameObject go)
    {
        if (m_gameobjectPool.ContainsKey(name))
        {
            GameObjectPoolItem item = m_gameobjectPool[name];
            // The object is deactivated and queued for the next GetOrCreateGameObject under this
            // name. Nothing else on it is reset here.
            go.SetActive(false);

            item.Pool.Enqueue(go);
        }
        else
        {
            Debug.LogErrorFormat("gameobject {0} does not exist.", name);
        }
    }

    public void RemoveGameObjectByName(string name)
    {
        // Only the dictionary entry is dropped; instances already handed out or queued are not
        // destroyed here.
        if (m_gameobjectPool.ContainsKey(name))
        {
            m_gameobjectPool.Remove(name);
        }
    }
}
