/*
 * Spawns the chosen car at this object's position at start and respawns it at a waypoint after a
 * crash. After a crash, the Car starts ScanForTarget, which waits 3 seconds and stores the
 * waypoint nearest that car. Update then spawns a new car there and tells the main camera to
 * retarget.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class PlayerSpawn : MonoBehaviour
{
	public GameObject melvenia;
	public GameObject velroro;
	public GameObject allazo;
	public GameObject jalnevex;
	public GameObject position1;
	public GameObject player;
	public AllSceneScript remember;
	public SmoothFollow follow;
	Transform target;
	
	public Car car;
	
	public PlayerSpawn (){
		player = allazo;
	}
	
	public virtual void  Start (){
		SpawnStart();
		follow = (SmoothFollow)GameObject.FindGameObjectWithTag("MainCamera").GetComponent(typeof(SmoothFollow));
		Instantiate(player, transform.position, transform.rotation);
		car = (Car)GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(Car));
	}
	
	public virtual void  SpawnStart (){
		// If choosenPlayer is outside 1 to 4, player keeps its earlier value.
		if(AllSceneScript.choosenPlayer == 1)
			player = melvenia;
		if(AllSceneScript.choosenPlayer == 2)
			player = velroro;
		if(AllSceneScript.choosenPlayer == 3)
			player = allazo;
		if(AllSceneScript.choosenPlayer == 4)
			player = jalnevex;
	}
	
	public virtual IEnumerator  ScanForTarget (){
		yield return new WaitForSeconds(3);
		target = car.GetNearestTaggedObject();
	}
	
	public virtual void  Update (){
		// target is set only by ScanForTarget and is cleared after one spawn, so each scan yields
		// one respawn.
		if (target != null)//respawn
		{
			print("RESPAWN");
			// The new car takes the spawner's rotation, not the waypoint's.
			Instantiate(player, target.position, transform.rotation);
			car = (Car)GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(Car));
			Camera.main.SendMessage("SetTarget", player.transform);
			target = null;
		}
	}
	
}
