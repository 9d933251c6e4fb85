/*
 * While Escape is held, freezes game time and enables the PauseMenuScript on this object, which
 * undoes both on Resume.
 */
using UnityEngine;

[System.Serializable]
public class UpdateScript : MonoBehaviour
{
	public virtual void  Update (){
		if(Input.GetKey("escape")){
			Time.timeScale = 0;
			GetComponent<PauseMenuScript>().enabled = true;
		}
	}
	
}
