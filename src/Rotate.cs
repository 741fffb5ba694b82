/*
 * Spins the object about its local z axis in fixed steps from a coroutine, with Play setting the
 * direction and Stop pausing it, keeping the angle in a cached Euler vector.
 */
using UnityEngine;
using System.Collections;

public class Rotate : MonoBehaviour
{
	/// <summary>
	/// Degrees added each tick, not scaled by elapsed time.
	/// </summary>
	public float speed;
	Transform trans;
	Vector3 rotation;
	bool isPlay = false;
	DirectionBounce direction;
	void OnEnable()
	{
		StartCoroutine("UpdateRotate");
	}

	// Use this for initialization
	void Start()
	{
		trans = this.transform;
		rotation = trans.localRotation.eulerAngles;
	}

	/// <summary>
	/// Loops until the object is disabled, ticking at most once per frame, about every 1/60 second.
	/// </summary>
	IEnumerator UpdateRotate()
	{
		while(true)
		{
			yield return new WaitForSeconds(0.016666668f);
			if(isPlay)
			{
				// Left increases z; any other direction decreases it.
				if(direction == DirectionBounce.Left)
				{
					rotation.z += speed;
					trans.localRotation = Quaternion.Euler(rotation); 
				}else
				{
					rotation.z -= speed;
					trans.localRotation = Quaternion.Euler(rotation);
				}
			}
		}
	}

	public void Stop()
	{
		isPlay = false;
	}

	public void Play(DirectionBounce direction)
	{
		this.direction = direction;
		isPlay = true;
	}
}
