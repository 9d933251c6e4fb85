/*
 * In the editor, draws a unit cube at this object and at every descendant to show the waypoint
 * positions.
 */
using UnityEngine;

[System.Serializable]
public class Waypoints_Script : MonoBehaviour
{
	public virtual void  OnDrawGizmos (){
		Component[] transforms = gameObject.GetComponentsInChildren(typeof(Transform));
		for (int i = 0; i < transforms.Length; i++) Gizmos.DrawCube ((transforms[i] as Transform).position, Vector3.one);
	}
	
}
