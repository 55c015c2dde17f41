using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The effects playing on one actor: each is a copy of the prefab "Effect/&lt;id&gt;" under the
/// actor, known by the handle PlayEffect returns. A looping effect stays until stopped; another
/// one ends after OnceSeconds and then calls its end action.
/// </summary>
public class XEffectContainer
{
    const float OnceSeconds = 1f;
    readonly XActor m_actor;
    readonly Dictionary<int, GameObject> m_effects = new Dictionary<int, GameObject>();
    int m_nextHandle = 1;

    /// <summary>Ends a one-time effect when its time is up.</summary>
    public class EffectLife : MonoBehaviour
    {
        public float leftSeconds;
        public Action onEnd;
        public XEffectContainer owner;
        public int handle;

        void Update()
        {
            leftSeconds -= Time.deltaTime;
            if (leftSeconds > 0f)
                return;
            owner.StopEffect(handle);
            if (onEnd != null)
                onEnd();
        }
    }

    public XEffectContainer(XActor actor)
    {
        m_actor = actor;
    }

    /// <summary>The handle of the new effect, 0 when the effect has no prefab.</summary>
    public int PlayEffect(int effectId, bool loop = false, Action onEnd = null)
    {
        GameObject prefab = Resources.Load<GameObject>("Effect/" + effectId);
        if (prefab == null || m_actor == null)
        {
            if (!loop && onEnd != null)
                onEnd();
            return 0;
        }
        GameObject go = GameObjectTools.InstantiateToPoint(prefab, m_actor.transform);
        int handle = m_nextHandle++;
        m_effects[handle] = go;
        if (!loop)
        {
            EffectLife life = go.AddComponent<EffectLife>();
            life.leftSeconds = OnceSeconds;
            life.onEnd = onEnd;
            life.owner = this;
            life.handle = handle;
        }
        return handle;
    }

    public void StopEffect(int handle)
    {
        GameObject go;
        if (!m_effects.TryGetValue(handle, out go))
            return;
        m_effects.Remove(handle);
        if (go != null)
            UnityEngine.Object.Destroy(go);
    }

    public void RemoveAllEffects()
    {
        foreach (int handle in new List<int>(m_effects.Keys))
            StopEffect(handle);
    }
}
