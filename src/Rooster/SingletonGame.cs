using UnityEngine;

namespace Rooster
{
    /// <summary>
    /// One shared instance: the live cached one, else the one in the scene, else a new object holding T.
    /// </summary>
    public class SingletonGame<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<T>();
                }
                if (instance == null)
                {
                    instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
                return instance;
            }
        }
    }
}
