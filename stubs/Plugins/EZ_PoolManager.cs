// Stand-in for the EZ_Pooling plug-in: spawns prefab copies, reusing despawned ones.
using System.Collections.Generic;
using UnityEngine;

namespace EZ_Pooling
{
    public static class EZ_PoolManager
    {
        static readonly Dictionary<Transform, List<Transform>> free = new Dictionary<Transform, List<Transform>>();
        static readonly Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>();

        public static Transform Spawn(Transform prefab, Vector3 position, Quaternion rotation)
        {
            if (!free.TryGetValue(prefab, out var list)) free[prefab] = list = new List<Transform>();
            list.RemoveAll(t => t == null);
            Transform copy;
            if (list.Count > 0)
            {
                copy = list[list.Count - 1];
                list.RemoveAt(list.Count - 1);
                copy.position = position;
                copy.rotation = rotation;
            }
            else
            {
                copy = (Transform)Object.Instantiate(prefab, position, rotation);
                copy.name = prefab.name;
                prefabOf[copy] = prefab;
            }
            copy.gameObject.SetActive(true);
            return copy;
        }

        public static void Despawn(Transform item)
        {
            item.gameObject.SetActive(false);
            if (prefabOf.TryGetValue(item, out var prefab) && !free[prefab].Contains(item)) free[prefab].Add(item);
        }
    }
}
