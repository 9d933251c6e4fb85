/*
 * Readies the gate's up and fall clips. It then waits the same startTime as the collision script
 * and switches at once to fall, which holds its last frame.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class StartGateScript : MonoBehaviour
{
	public StartGateCollisionScript gateCollosion;
	
	public virtual IEnumerator  Start (){
			animation["up"].layer = 0;
			animation["fall"].layer = 0;
			animation["up"].wrapMode = WrapMode.Default;
			animation["fall"].wrapMode = WrapMode.ClampForever;
			
			yield return new WaitForSeconds(gateCollosion.startTime);
			animation.CrossFade("fall", 0);
	}
	
}
