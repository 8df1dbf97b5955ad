/*
 * Picks random elements, either through extension methods over arrays and sequences or from a list
 * of prefabs by index or at random.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class RandomExtensions {
    public static T Rnd<T>( this T[] items ) {
        return items[UnityEngine.Random.Range(0,items.Length)];
    }

    public static T Rnd<T>( this IEnumerable<T> items ) {
        // With int arguments Random.Range excludes the maximum, so the index stays in 0..Count-1.
        return items.ToList()[UnityEngine.Random.Range(0,items.Count())];
    }
}

public class RandomFactory{
    public GameObject[] Objects;
    public GameObject Get(int i) {
        // An out-of-range index returns null instead of throwing.
        if (i >=0 && i < Objects.Length)
            return Objects[i];
        return null;
    }
    public GameObject GetRandom() {
        return Get(UnityEngine.Random.Range(0,Objects.Length));
    }
}
