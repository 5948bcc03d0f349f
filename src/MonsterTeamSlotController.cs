/*
 * Represents one team slot. It holds the assigned inventory monster and its slot index and renders
 * them through an icon sub-view. Taps are forwarded with the slot index and long presses with the
 * monster model, to callbacks the owner assigns. On and Off drive only the focus highlight.
 */
using System;
using UnityEngine;

public class MonsterTeamSlotController : MonoBehaviour
{
    [SerializeField]
    private UISubViewPrefab monsterIconAndOptionSubView;

    private InventoryModel monsterModel;

    private bool isSelected;

    public Action<int> OnPressedButton;

    public Action<MonsterModel> OnLongPressdButton;

    private MonsterIconAndOptionsController iconAndOption;

    private int slotIndex;

    private tk2dButtonPhysics2D button;

    /// <summary>
    /// An empty slot reports -1.
    /// </summary>
    public int PrimaryID
    {
        get
        {
            if (this.monsterModel != null)
            {
                return this.monsterModel.PrimaryID;
            }
            return -1;
        }
    }

    public InventoryModel Monster
    {
        get
        {
            return this.monsterModel;
        }
    }

    public bool IsSelected
    {
        get
        {
            return this.isSelected;
        }
    }

    private void Awake()
    {
        this.iconAndOption = this.monsterIconAndOptionSubView.Instance.GetComponent<MonsterIconAndOptionsController>();
        this.button = this.iconAndOption.Button;
        // Button events are subscribed once in Awake, and the slot starts unfocused. Taps report
        // the index from the last SetMonster call, so SetMonster must run first.
        this.button.ButtonPressedEvent += new tk2dButtonPhysics2D.ButtonHandlerDelegate(this.OnPressed);
        this.button.ButtonLongPressedEvent += new tk2dButtonPhysics2D.ButtonHandlerDelegate(this.OnLongPressed);
        this.Off();
    }

    private void OnPressed(tk2dButtonPhysics2D button)
    {
        if (this.OnPressedButton != null)
        {
            this.OnPressedButton(this.slotIndex);
        }
    }

    private void OnLongPressed(tk2dButtonPhysics2D button)
    {
        if (this.OnLongPressdButton != null)
        {
            this.OnLongPressdButton(this.monsterModel.Instance);
        }
    }

    public void SetMonster(InventoryModel monster, int index)
    {
        this.monsterModel = monster;
        // The index is stored on every call, so the owner passes it again whenever the contents
        // change, as swaps do.
        this.slotIndex = index;
        this.iconAndOption.SetMonsterData(monster.Instance);
    }

    public void On()
    {
        this.iconAndOption.SetFocusEnabled(true);
    }

    public void Off()
    {
        this.iconAndOption.SetFocusEnabled(false);
    }
}
