/*
 * Keeps GameObjects keyed by int: Add inserts one entry, and RemoveAll empties the whole
 * dictionary.
 */
using System.Collections.Generic;
using UnityEngine;

public class CubesList
{
    Dictionary<int, GameObject> Dict = new Dictionary<int, GameObject>();

    public void Add (int i, GameObject obj)
    {
        Dict.Add(i, obj);
    }

    public void RemoveAll(int i, GameObject obj)
    {
        Dict.Clear();
    }

}
