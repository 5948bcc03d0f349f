/*
 * Serializable record tying an ID and master ID to a dungeon type and dungeon ID.
 */
using System;
using UnityEngine;

[Serializable]
public class MissionTypeMaster
{
    public int ID;                //!< id
    public int MasterID;           //!< masterID
    public int DungeonType;        //!< dungeonType
    public int DungeonID;          //!< dungeonID
}
