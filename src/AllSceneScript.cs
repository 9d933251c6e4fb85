/*
 * Keeps its game object alive across scene loads and holds static player, game mode and track
 * choices that other scenes can read.
 */
using System;
using UnityEngine;

[Serializable]
public class AllSceneScript : MonoBehaviour
{
	[NonSerialized]
	public static int choosenPlayer;
	[NonSerialized]
	public static int choosenGameMode;
	[NonSerialized]
	public static int choosenTrack;

	public virtual void Awake()
	{
		UnityEngine.Object.DontDestroyOnLoad(this.transform.gameObject);
	}
}
