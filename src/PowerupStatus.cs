/*
 * Holds an integer Min and Max range plus a float Gamma.
 */
using System;

[Serializable]
public class PowerupStatus
{
	public int Min;
	public int Max;
	public float Gamma;
}
