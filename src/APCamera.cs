/*
 * Once SetBounce has given it a ball, each LateUpdate moves the camera to the ball's x and y,
 * clamped between the start position and the clamp point, and keeps the start z. Until
 * SetClampCamera is called, the clamp point equals the start, so the camera does not move.
 */
using System;
using Rooster;
using UnityEngine;

/// <summary>
/// Follows the ball, kept between the camera's start position and the level's Point2.
/// </summary>
public class APCamera : SingletonGame<APCamera>
{
    private Transform trans;
    private Transform bounce;
    private Vector3 beginPosition;
    private Vector3 clampPosition;

    private void Awake()
    {
        trans = transform;
        beginPosition = trans.position;
        clampPosition = beginPosition;
    }

    public void SetBounce(Transform bounce)
    {
        this.bounce = bounce;
    }

    public void SetClampCamera(Vector3 position)
    {
        clampPosition = position;
    }

    private void LateUpdate()
    {
        if (bounce == null)
        {
            return;
        }

        trans.position = new Vector3(Math.Clamp(bounce.position.x, beginPosition.x, clampPosition.x), Math.Clamp(bounce.position.y, beginPosition.y, clampPosition.y), beginPosition.z);
    }
}
