/*
 * Replaces a car with a crash prefab: it destroys this object, tells CarAI it crashed, and spawns
 * the replacement posed like the car, part by part.
 */
using System;
using UnityEngine;

[Serializable]
public class Crash_AI : MonoBehaviour
{
	public Transform crashReplacement;
	public CarAI carAI;

	public virtual void StartCrash()
	{
		// Destroy takes effect at the end of the frame, so this transform is still readable for
		// the copy below.
		UnityEngine.Object.Destroy(this.gameObject);
		this.carAI.IsCrashed();
		if (this.crashReplacement)
		{
			Transform newGO = (Transform)UnityEngine.Object.Instantiate(this.crashReplacement, this.transform.position, this.transform.rotation);
			CopyTransformsRecurse(this.transform, newGO);
		}
	}

	/// <summary>
	/// Walks the copy's hierarchy and matches children by name against the source. A child with no
	/// same-named source keeps its prefab pose.
	/// </summary>
	public static void CopyTransformsRecurse(Transform src, Transform dst)
	{
		dst.position = src.position;
		dst.rotation = src.rotation;
		foreach (Transform child in dst)
		{
			Transform curSrc = src.Find(child.name);
			if (curSrc)
			{
				CopyTransformsRecurse(curSrc, child);
			}
		}
	}
}
