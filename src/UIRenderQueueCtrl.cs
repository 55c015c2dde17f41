/*
 * Keeps child renderers drawing in step with an NGUI panel's render queue. Start collects and
 * sorts the renderers, then assigns material queues starting from the panel's starting queue plus
 * startOffset. FixedUpdate reassigns them whenever the panel's starting queue has risen above the
 * value cached at the last assignment.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIRenderQueueCtrl : MonoBase
{
    public UIPanel panel;
    public int startOffset = 0;
    private int startQueue = 0;

    private List<Renderer> rendererList = new List<Renderer>();

    void FixedUpdate()
    {
        // Only a rise triggers a reassignment; a lower starting queue is ignored.
        if (startQueue<panel.startingRenderQueue)
        {
            updateRenderQueue();
        }
    }

    /// <summary>
    /// Sets the panel and offset without reassigning queues; Start or a later rise applies them.
    /// </summary>
    public void init(UIPanel panel, int startOffset)
    {
        this.panel = panel;
        this.startOffset = startOffset;
    }

    void Start()
    {
        rendererList.AddRange(GetComponentsInChildren<Renderer>());
        rendererList.Sort(new RenderQueueCompare());
        updateRenderQueue();
    }

    public void updateRenderQueue()
    {
        startQueue = panel.startingRenderQueue;
        int offset = 1;
        // Walks from last to first; the offset grows after a renderer whose queue differs from its
        // predecessor. E.g. with base 3000, offset 0 and queues [A, A, B], the last renderer gets
        // 3001 and the first two get 3002.
        for (int i = rendererList.Count-1; i >= 0; i--) {
            int next = i - 1;
            if (next >= 0)
            {
                if (rendererList[i].material.renderQueue != rendererList[next].material.renderQueue)
                {
                    rendererList[i].material.renderQueue = startQueue + startOffset + offset;
                    offset++;
                }
                else
                {
                    rendererList[i].material.renderQueue = startQueue + startOffset + offset;
                }
            }
            else
            {
                rendererList[i].material.renderQueue = startQueue + startOffset + offset;
            }
        }
    }
}
