using System;
using System.Collections;
using UnityEngine;

namespace Rooster
{
    /// <summary>
    /// Runs an action later, on a coroutine that survives scene loads.
    /// </summary>
    public class Run : SingletonGame<Run>
    {
        private void Awake()
        {
            DontDestroyOnLoad(gameObject);
        }

        public static void After(float seconds, Action action)
        {
            Instance.StartCoroutine(Instance.Wait(seconds, action));
        }

        private IEnumerator Wait(float seconds, Action action)
        {
            yield return new WaitForSeconds(seconds);
            action();
        }
    }
}
