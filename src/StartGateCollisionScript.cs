/*
 * After startTime seconds, turns this collider into a trigger so it stops blocking.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class StartGateCollisionScript : MonoBehaviour
{
	public float startTime;
	
	public virtual IEnumerator  Start (){
		yield return new WaitForSeconds(startTime);	
		collider.isTrigger = true;
	}
	
}
