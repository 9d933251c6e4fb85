/*
 * Shows one band of the texture by shifting the main texture offset vertically by a third: up for
 * reclame1, none for reclame2, down for reclame3.
 */
using UnityEngine;

[System.Serializable]
public class ReclameOffset : MonoBehaviour
{
	public bool reclame1;
	public bool reclame2;
	public bool reclame3;
	
	public virtual void  Start (){
		if (reclame1 == true)
		{
			// The first true flag in order clears the later ones, so only one offset applies.
			renderer.material.SetTextureOffset ("_MainTex", new Vector2(0,0.333f));
			reclame2 = false;
			reclame3 = false;
		}
		if (reclame2 == true)
		{
			reclame1 = false; 
			reclame3 = false;
		}
		if (reclame3 == true)
		{
			renderer.material.SetTextureOffset ("_MainTex", new Vector2(0,-0.333f));
			reclame1 = false;
			reclame2 = false;
		}
	}
	
}
