/*
 * A MonoBehaviour whose Start and Update have empty bodies, so attaching it changes nothing at
 * runtime.
 */
using UnityEngine;

public class DungeonCellFactory : MonoBehaviour
{

	void Start ()
	{
	
	}
	
	void Update ()
	{
	
	}
}
