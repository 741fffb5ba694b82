using UnityEngine;

namespace Rooster
{
    /// <summary>
    /// Base for scene objects: caches the transform and receives the ball's touches.
    /// </summary>
    public class MonoBase : MonoBehaviour
    {
        protected Transform trans;

        public virtual void Awake()
        {
            trans = transform;
        }

        public virtual void OnTriggerEnter2D(Collider2D col)
        {
        }

        public virtual void OnCollisionEnter2D(Collision2D col)
        {
        }
    }
}
