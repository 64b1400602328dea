/*
 * Removes its GameObject delay seconds after the component awakes.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public partial class DestroyCatnip : MonoBehaviour
{
	public float delay;

	public DestroyCatnip()
	{
		delay = 5f;
	}

	public virtual void Awake()
	{
		StartCoroutine(WaitandDestroy());
	}

	public virtual void Start()
	{
	}

	public virtual IEnumerator WaitandDestroy()
	{
		// Delay is read once, during Awake, so later changes to it don't extend the wait.
		yield return  new WaitForSeconds(delay);
		Destroy(gameObject);
	}

	public virtual void Main()
	{
	}
}
