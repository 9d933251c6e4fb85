/*
 * Stores an obstacle's start pose and, on ResetObstacle (called by MovementCheck), puts it back
 * there.
 */
using UnityEngine;

[System.Serializable]
public class StoKussenReset : MonoBehaviour
{
	public Vector3 originalPosition;
	public Quaternion originalRotation;

	public virtual void  Start (){
		// Captured at start; ResetObstacle returns here.
		originalPosition = transform.position;
		originalRotation = transform.rotation;

	}
	
	public virtual void  ResetObstacle (){
		transform.position = originalPosition;
		transform.rotation = originalRotation;
		
		// Motion is cleared so the obstacle does not keep sliding from its restored pose.
		if (rigidbody != null)
		{
			rigidbody.velocity = Vector3.zero;
			rigidbody.angularVelocity = Vector3.zero;
		}
	}
	
}
