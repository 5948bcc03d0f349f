/*
 * Tallies ten weighted random picks over four slots in t.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class TargettingTest : MonoBehaviour {

	List<int> l = new List<int>();

	void Start () {
		int[] t = new int[4];

		for (int i = 0; i < 1; i++) {
			for (int j = 0; j < 10; j++) {
				int n = 0;
				int[] data = new int[] { 400, 300, 200, 100 };
                // The roll is 0 to 999, and the first running total above it picks the slot; for
                // example, 650 passes 400 and counts slot 1 at 700.
                int all = Random.Range(0, data.Sum());
				for (int y = 0; y < data.Length; y++) {
					n += data[y];
					if (all < n) {
						t[y]++;
						break;
					}
				}
			}

		}
	
	}
	
	void Update () {
	}
}
