/*
 * Holds the current dungeon ID and the wave and round positions, all starting at zero.
 */
using UnityEngine;

public class GameDataModel
{
    public int DungeonID = 0;
    public int WaveIndex = 0;
    public int RoundIndex = 0;
}
