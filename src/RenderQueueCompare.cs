/*
 * Orders renderers by their material's render queue, highest first: a larger queue on x returns
 * -1, placing x before y.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RenderQueueCompare : IComparer<Renderer>
{
    public int Compare(Renderer x, Renderer y)
    {
        int xNumber = x.material.renderQueue;
        int yNumber = y.material.renderQueue;

        if (xNumber > yNumber)
        {
            return -1;
        }
        else if (xNumber < yNumber)
        {
            return 1;
        }
        return 0;
    }
}
