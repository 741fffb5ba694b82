using UnityEngine;

/// <summary>
/// Show or hide the specified target.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Button Activate")]
public class UIButtonActivate : MonoBehaviour
{
	public GameObject target;
	public bool state = true;

	void OnClick ()
	{
		// No target means clicks do nothing; state chooses show or hide.
		if (target != null)
			NGUITools.SetActive(target, state);
	}
}
