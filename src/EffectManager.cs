using UnityEngine;
using System.Collections;

/// <summary>
/// A pooled effect that goes back to the pool a short time after StartHide.
/// </summary>
public class EffectManager : MonoBehaviour
{
	public float timeHide = 0.5f;

	public void StartHide ()
	{
		StartCoroutine (HideEffect ());
	}

	IEnumerator HideEffect ()
	{
		yield return new WaitForSeconds (timeHide);
		gameObject.SetActive (false);
	}
}
