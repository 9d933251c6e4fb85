/*
 * Ten seconds after a collider tagged Object enters this trigger, it asks the parent to reset its
 * obstacle. Each entry starts its own wait.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class MovementCheck : MonoBehaviour
{
	public StoKussenReset parent;
	
	public virtual IEnumerator  OnTriggerEnter ( Collider other  ){
		if (other.gameObject.tag == "Object")
		{
			yield return new WaitForSeconds(10);	
			parent.ResetObstacle();
		}
	}
	
}
