/*
 * Keeps one static list of inactive objects, shared by every spawn. Spawn drops destroyed entries
 * and reuses the first despawned object whose name equals the requested one; if there is none, it
 * instantiates the prefab from Resources. It then places and activates the object. Despawn
 * deactivates an object and puts it back on the list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Rooster
{
    /// <summary>
    /// Prefabs spawned by name; a despawned object is deactivated and reused by the next Spawn of that name.
    /// </summary>
    public class PoolUtils
    {
        private static List<Transform> despawned = new List<Transform>();

        public static T Spawn<T>(string name, Vector3 position, Quaternion rotation) where T : Component
        {
            return Spawn(name, position, rotation).GetComponent<T>();
        }

        public static Transform Spawn(string name, Vector3 position, Quaternion rotation)
        {
            despawned.RemoveAll(t => t == null);
            Transform trans = despawned.Find(t => t.name == name);
            if (trans == null)
            {
                trans = Object.Instantiate(Resources.Load<GameObject>(name)).transform;
            }
            // Takes a reused object off the list; for a fresh instance there is nothing to remove.
            despawned.Remove(trans);
            trans.position = position;
            trans.localRotation = rotation;
            trans.gameObject.SetActive(true);
            return trans;
        }

        public static void Despawn(Transform trans)
        {
            trans.gameObject.SetActive(false);
            despawned.Add(trans);
        }
    }
}
