/*
 * Passes damage numbers to the actor, which shows them itself. It also keeps a stack of idle tip
 * objects: onFinished hides a finished tip and pushes it, and getGameObject pops one or, on an
 * empty stack, asks GameObjectPool for "HurtNumTips".
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HurtNumManager : Singleton<HurtNumManager>
{
    Stack<GameObject> pool = new Stack<GameObject>();

    public void ShowHurtNum(XActor actor, HurtType type, int num)
    {
        actor.AddHurtNum(type, num);
    }

    void onFinished(GameObject obj)
    {
        NGUITools.SetActive(obj, false);
        pool.Push(obj);
    }

    GameObject getGameObject()
    {
        GameObject go = null;

        if (pool.Count > 0)
        {
            go = pool.Pop();
        }
        else
        {
            go = GameObjectPool.Instance.GetOrCreateGameObject("HurtNumTips");
        }
        return go;
    }
}
