/*
 * When spawned over the network, logs its group and role. It then enables NetworkRigidbody only on
 * copies owned by another peer and adds "Remote" to their names.
 */
using System;
using UnityEngine;

[Serializable]
public class NetworkInit : MonoBehaviour
{
	public virtual void OnNetworkInstantiate(NetworkMessageInfo msg)
	{
		print(" this network group: " + this.networkView.group);
		print(" this network player: " + Network.player);
		if (Network.isServer)
		{
			print("is server");
		}
		else
		{
			print("is client");
		}
		if (this.networkView.isMine)
		{
			this.GetComponent<NetworkRigidbody>().enabled = false;
		}
		else
		{
			this.name = this.name + "Remote";
			this.GetComponent<NetworkRigidbody>().enabled = true;
		}
	}
}
