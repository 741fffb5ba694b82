// Stand-in for HOTween's path component: it holds the points of a path.
using UnityEngine;

namespace Holoville.HOTween.Path
{
    public class HOPath : MonoBehaviour
    {
        public Vector3[] Points;
    }
}
