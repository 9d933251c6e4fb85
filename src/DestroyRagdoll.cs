/*
 * Removes its game object three seconds after it starts.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class DestroyRagdoll : MonoBehaviour
{
	public virtual IEnumerator  Start (){
		yield return new WaitForSeconds(3);	
		Destroy(gameObject);
	}
	
}
