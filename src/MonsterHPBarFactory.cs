/*
 * Holds the HP bar prefabs that MonsterFactory picks by enemy size.
 */
using UnityEngine;

public class MonsterHPBarFactory : AbstractFactory<MonsterHPBarFactory>
{
	public GameObject[] HPBars;
}
