/*
 * An empty class with only a no-argument constructor and no data.
 */
using UnityEngine;

public class DailyModelMasters
{
	public DailyModelMasters()
	{ }
}
