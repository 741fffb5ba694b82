/*
 * Base for level objects. Awake caches whichever physics, renderer and tk2d components the object
 * has, and a field stays null when a component is missing. Helpers restart a named coroutine and
 * play an animation.
 */
using Rooster;
using UnityEngine;

public class DAOBase : MonoBase
{
    protected tk2dSpriteAnimator DAOanim;
    protected Rigidbody2D DAOrigid;
    protected BoxCollider2D DAOboxCollider;
    protected CircleCollider2D DAOcircleCollider;
    protected MeshRenderer DAOmeshRenderer;
    protected tk2dSprite DAOtkSprite;

    public override void Awake()
    {
        base.Awake();
        DAOanim = GetComponent<tk2dSpriteAnimator>();
        DAOrigid = GetComponent<Rigidbody2D>();
        DAOboxCollider = GetComponent<BoxCollider2D>();
        DAOcircleCollider = GetComponent<CircleCollider2D>();
        DAOmeshRenderer = GetComponent<MeshRenderer>();
        DAOtkSprite = GetComponent<tk2dSprite>();
    }

    public void CoroutineStartStop(string func)
    {
        // Stopping by name first leaves one running copy of that coroutine.
        StopCoroutine(func);
        StartCoroutine(func);
    }

    public void DAOPlayAnimation(string animation)
    {
        DAOanim.Play(animation);
    }
}
