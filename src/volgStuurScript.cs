using System;
using UnityEngine;

[Serializable]
public class volgStuurScript : MonoBehaviour
{
	public Transform wiel;

	public virtual void Update()
	{
		// Only the y component is replaced, negated, so this part turns opposite to the wheel.
		this.transform.localRotation = new Quaternion(this.transform.localRotation.x, -this.wiel.transform.localRotation.y, this.transform.localRotation.z, this.transform.localRotation.w);
	}
}
