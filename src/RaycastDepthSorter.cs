/*
 * A comparer that orders RaycastHit values by ascending distance from the ray origin; hits at 2
 * and 5 compare as -1, and equal distances as 0.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// This is used to sort the objects based on dist to raycast origin instead of distance to the target, which is the default
public class RaycastDepthSorter : IComparer<RaycastHit>
{
    int IComparer<RaycastHit>.Compare(RaycastHit x, RaycastHit y)
    {
        if (x.distance == y.distance)
                return 0;
        return x.distance > y.distance ? 1 : -1;
    }
}
