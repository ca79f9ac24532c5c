// Stands in for NGUI's NGUITools: AddChild makes a copy of a prefab under a parent, at the parent's
// origin with scale 1.
using UnityEngine;

public static class NGUITools
{
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = parent != null ? Object.Instantiate(prefab, parent.transform) : Object.Instantiate(prefab);
        if (go != null && parent != null)
        {
            Transform t = go.transform;
            t.localPosition = Vector3.zero;
            t.localScale = Vector3.one;
        }
        return go;
    }
}
