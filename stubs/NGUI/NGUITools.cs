// Stand-in for NGUI's NGUITools helpers that the game calls.
using UnityEngine;

public static class NGUITools
{
    // Both bounds are included.
    public static int RandomRange(int min, int max)
    {
        return Random.Range(min, max + 1);
    }

    // Copies the prefab (components, values and children) under parent.
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab);
        go.transform.parent = parent.transform;
        return go;
    }
}
