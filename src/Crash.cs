/*
 * Swaps a crashing car body for an optional wreck prefab and marks the Car crashed. Destroy takes
 * effect at the end of the frame, so the transform is still readable afterward. The clone is posed
 * like the original, then each child of the clone with a same-named source child is matched
 * recursively; others keep the prefab pose.
 */
using UnityEngine;

[System.Serializable]
public class Crash : MonoBehaviour
{
	public Transform crashReplacement;
	public Car car;
	
	public virtual void  StartCrash (){
		Destroy(gameObject);
		car.IsCrashed();
		
		if (crashReplacement != null)
		{
			Transform clone = Instantiate(crashReplacement, transform.position, transform.rotation) as Transform;
			CopyTransformsRecurse(transform, clone);
		}
	}
	
	public static void  CopyTransformsRecurse ( Transform src ,   Transform dst  ){
		dst.position = src.position;
		dst.rotation = src.rotation;
		foreach (Transform t in dst)
		{
			Transform curSrc = src.Find(t.name);
			if (curSrc != null)
			{
				CopyTransformsRecurse(curSrc, t);
			}
		}
	}
	
}
