/*
 * A skill dialog that shows a mana count and a member status view and closes through the dialog
 * manager's skill-specific hide. SetMemberData passes the monster to the status view and
 * subscribes to its page changes. Each page change then chooses between the single and double
 * button layouts.
 */
using UnityEngine;
using System;

/// <summary>
/// スキル用Dialog
/// </summary>
public class SkillDialogController : DialogController
{
    /// <summary>
    /// 保有精霊力を表示するtk2dTextMesh
    /// </summary>
    public tk2dTextMesh ManaText;

    [SerializeField]
    private MemberStatusController memberStatus;

    /// <summary>
    /// 保有精霊力を反映させる
    /// </summary>
    /// <param name="manaCount">保有精霊力</param>
    public void SetManaText(int manaCount)
    {
        ManaText.text = manaCount.ToString();
    }

    /// <summary>
    /// ボタンのイベント通知ハンドララッパー
    /// </summary>
    protected override void CallButtonHandler(Action handler)
    {
        if (IsAnimation) {
            return;
        }

        // Presses during an animation are dropped; otherwise the handler runs in HideSkillDialog's
        // callback.
        AbstractManager<DialogManager>.GetInstance().HideSkillDialog(() => {
            if (handler != null) {
                handler();
            }
        });
    }

    public void SetMemberData(MonsterController monster)
    {
        memberStatus.SetMonster(monster);
        // The callback is assigned, not added, so any earlier OnChangePageEvent listener is
        // replaced by this dialog.
        memberStatus.OnChangePageEvent = OnChangePage;
    }

    private void OnChangePage(MemberStatusController.ePage page)
    {
        switch(page)
        {
            case MemberStatusController.ePage.Skill:
                // On the skill page, a null or empty text on any positive label selects the
                // single-button layout, and the double layout is used only when all of them have
                // text; every other page uses the single layout.
                bool hasButton = false;
                foreach (var p in this.PositiveText)
                {
                    if (string.IsNullOrEmpty(p.text))
                    {
                        hasButton = true;
                        break;
                    }
                }
                if (hasButton)
                {
                    SetDialogEnabled(DialogBuilder.eDialogType.Positive);
                }
                else
                {
                    SetDialogEnabled(DialogBuilder.eDialogType.Double);
                }
                break;
            default:
                SetDialogEnabled(DialogBuilder.eDialogType.Positive);
                break;
        }
    }
}
