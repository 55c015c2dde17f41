/*
 * Assigns draw depths to the Renderers and UIPanels under this object and provides static helpers
 * that fetch GameObjects from the asset cache. CreateDepthList gathers the children once, and
 * either ordering pass then rewrites their Depth and SubDepth and records the range used. Every
 * Create3DObj overload ends in one cache lookup, which CreateNGUIObj builds on.
 */
using UnityEngine;
using System.Collections.Generic;


public class MonoBase : MonoBehaviour
{
    /// <summary>
    /// After ordering, this sits 10 past the last depth handed out: above it for the min pass,
    /// below it for the max pass.
    /// </summary>
    private int m_limitDepth = 0;
    public int LimitDepth
    {
        get
        {
            return m_limitDepth;
        }
    }
    private int m_baseDepth = 0;
    public int BaseDepth
    {
        get
        {
            return m_baseDepth;
        }
    }

    private List<DepthBase> m_depthList;

    /// <summary>
    /// Entries with Depth 0 take consecutive depths starting at minDepth, and all others take
    /// minDepth. For example, with minDepth 5 and depths 0, 0, 3, the depths become 5, 6, 5, the
    /// SubDepths 50, 61, 50, and LimitDepth ends at 17.
    /// </summary>
    public void OrderWithMinDepth(int minDepth)
    {
        CreateDepthList();
        m_baseDepth = minDepth;
        m_limitDepth = minDepth;

        if (m_depthList.Count > 0)
        {
            int lastDepth = 0;
            int sDepth = 0;
            for (int i = 0; i < m_depthList.Count; i++)
            {
                // The test reads the entry's depth before it is overwritten, so the SubDepth
                // counter restarts for each run of equal original depths.
                if (m_depthList[i].Depth != lastDepth)
                {
                    lastDepth = m_depthList[i].Depth;
                    sDepth = 0;
                }
                if (m_depthList[i].Depth == 0)
                {
                    m_depthList[i].Depth = m_limitDepth++;
                }
                else
                {
                    m_depthList[i].Depth = minDepth;
                }
                m_depthList[i].SubDepth = m_depthList[i].Depth * 10 + sDepth++;
            }
        }
        m_limitDepth += 10;
    }

    /// <summary>
    /// Mirrors OrderWithMinDepth but walks the list backwards. Depth 0 entries take maxDepth,
    /// maxDepth - 1 and so on, and the SubDepth counter starts at 1 for each run and counts down.
    /// </summary>
    public void OrderWithMaxDepth(int maxDepth)
    {
        CreateDepthList();
        m_baseDepth = maxDepth;
        m_limitDepth = maxDepth;

        if (m_depthList.Count > 0)
        {
            int lastDepth = 0;
            int sDepth = 0;
            for (int i = m_depthList.Count - 1; i >= 0; i--)
            {
                if (m_depthList[i].Depth != lastDepth)
                {
                    lastDepth = m_depthList[i].Depth;
                    sDepth = 1;
                }

                if (m_depthList[i].Depth == 0)
                {
                    m_depthList[i].Depth = m_limitDepth--;
                }
                else
                {
                    m_depthList[i].Depth = maxDepth;
                }
                m_depthList[i].SubDepth = m_depthList[i].Depth * 10 + sDepth--;
            }
        }
        m_limitDepth -= 10;
    }

    /// <summary>
    /// Includes inactive children, and the sort follows DepthBase's own ordering.
    /// </summary>
    private void CreateDepthList()
    {
        if (m_depthList == null)
        {
            m_depthList = new List<DepthBase>();
            Renderer[] renderers = this.GetComponentsInChildren<Renderer>(true);

            for (int i = 0; i < renderers.Length; i++)
            {
                m_depthList.Add(new RendererDepth(renderers[i]));
            }
            UIPanel[] panels = this.GetComponentsInChildren<UIPanel>(true);
            for (int i = 0; i < panels.Length; i++)
            {
                m_depthList.Add(new UIPanelDepth(panels[i]));
            }
            m_depthList.Sort();
        }
    }

	public static GameObject Create3DObj(string path)
	{
		return Create3DObj(path, null);
	}

    public static GameObject Create3DObj(string path, bool isUnloadResBundle)
    {
        return Create3DObj(path, null, isUnloadResBundle);
    }

    public static GameObject Create3DObj(string path, string fileName)
    {
        return Create3DObj(path, fileName, true);
    }

    /// <summary>
    /// Only path reaches the cache lookup, so fileName and isUnloadResBundle do not affect the
    /// result.
    /// </summary>
    public static GameObject Create3DObj(string path, string fileName, bool isUnloadResBundle)
	{
		GameObject go = AssetCacheMgr.Instance.GetInstance<GameObject>(path);

		return go;
	}

	public static GameObject CreateNGUIObj(string name)
	{
		GameObject go = MonoBase.Create3DObj(name, false);
		if (go != null)
		{
			go.name = name;
			if (UIManager.Instance.UIScaleRoot == null)
			{
				return go;
			}
			// Resetting localScale after parenting makes the object take on the root's scale.
			if (go.transform.parent == null)
			{
				go.transform.parent = UIManager.Instance.UIScaleRoot.transform;
				go.transform.localScale = Vector3.one;
			}
		}

		return go;
	}
	
	public static GameObject CreateNGUIObj(string name, Transform parent)
	{
		GameObject go = MonoBase.Create3DObj(name, false);
		if (go != null && parent != null)
		{
			go.transform.parent = parent;
			go.transform.localScale = Vector3.one;
		}

		return go;
	}
}
