/*
 * Shows a fixed pool of monster icons, laid out by a sub-view list, and fills them in order from
 * an inventory list. Awake disables every icon, and UpdateMonsterIcon enables the first N and
 * hides the rest.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MonsterFoodsController : MonoBehaviour
{
    [SerializeField]
    private UISubViewPrefabList layouter;

    private List<MonsterIconController> monsterIconList;

    private void Awake()
    {
        this.monsterIconList = new List<MonsterIconController>();
        foreach (GameObject current in this.layouter.InstanceList)
        {
            MonsterIconController component = current.GetComponent<MonsterIconController>();
            component.Disable();
            this.monsterIconList.Add(component);
        }
    }

    public void UpdateMonsterIcon(List<InventoryModel> monsters)
    {
        // Loops over the icon pool, not the input, so monsters beyond the pool are ignored; with 5
        // icons and 3 monsters, icons 0–2 show and 3–4 are disabled.
        for (int i = 0; i < this.monsterIconList.Count; i++)
        {
            if (i < monsters.Count)
            {
                this.monsterIconList[i].Enable();
                this.monsterIconList[i].SetIcon(monsters[i].MonsterID, monsters[i].Instance.SheetID);
            }
            else
            {
                this.monsterIconList[i].Disable();
            }
        }
    }
}
