using System;
using UnityEngine;

[Serializable]
public class volgStuurScript : MonoBehaviour
{
	public Transform wiel;

	public virtual void Update()
	{
		// Only the turn about y is replaced, negated, so this part turns opposite to the wheel.
		Vector3 angles = this.transform.localRotation.eulerAngles;
		this.transform.localRotation = Quaternion.Euler(angles.x, -this.wiel.transform.localRotation.eulerAngles.y, angles.z);
	}
}
