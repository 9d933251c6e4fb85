using UnityEngine;

[System.Serializable]
public class Waypoints_Script : MonoBehaviour
{
	public virtual void  OnDrawGizmos (){
		// The result includes the parent's own transform, so it is drawn too.
		Component[] t = gameObject.GetComponentsInChildren(typeof(Transform));
		int x = 0,  y = t.Length;
		// Draws a unit cube at each waypoint in the editor view.
		for (;x < y; x++) Gizmos.DrawCube ((  t[x] as Transform ).position, Vector3.one);
	}
	
}
