/*
 * A serializable dungeon master record made of public fields. DungeonType defaults to Normal
 * unless it is assigned.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

[Serializable]
public class DungeonModelMaster
{
	public int MasterID;
	public int AreaMastersID;
	public string Name;
	public int DungeonStroyID;
	public int Stamina;
	public int PlayerExp;
	public int BGMID;
	public int FriendStamina;
	public eDungeonTypeMaster DungeonType = eDungeonTypeMaster.Normal;
	public int Difficulty;
}
