using UnityEngine;

namespace Rooster
{
    public class PrefabUtils
    {
        /// <summary>
        /// Puts a copy of the named prefab into the scene, active or not.
        /// </summary>
        public static void LoadPrefab(string name, bool active)
        {
            Object.Instantiate(Resources.Load<GameObject>(name)).SetActive(active);
        }
    }
}
