/*
 * Tracks an attack cost and lights mesh renderers to show how much of it is charged, while Off
 * switches every renderer in the list back off.
 */
using UnityEngine;
using System.Collections.Generic;

public class AttackCostController : MonoBehaviour {

  private int attackCost = 1;
  private List<MeshRenderer> activeLights = new List<MeshRenderer>(3);

  public void SetCost(int cost) {
    attackCost = cost;
    SetActiveSlots(cost);
  }

  private void SetActiveSlots(int cost) {
  }

  public void Charge(int chargedCost) {
    // Clamps the count to the list size so a larger charge, say 5 against 3 lights, enables only
    // those 3 without indexing past the end.
    int chargeCount = Mathf.Min(chargedCost, activeLights.Count);
    for (int i = 0; i < chargeCount; ++i) {
      activeLights[i].enabled = true;
    }
  }

  public void Off() {
    foreach (MeshRenderer light in activeLights) {
      light.enabled = false;
    }
  }
}
