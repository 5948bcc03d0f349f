/*
 * A dialog that shows one monster with its icon, name and price and reports the choice as a single
 * boolean. Awake runs the base setup, finds the icon controller and sets fixed localized labels on
 * the positive and negative buttons. Those buttons' handlers raise OnPressedEvent with true or
 * false. Unlike the base, a button press closes this dialog with its own Hide rather than through
 * the dialog manager.
 */
using UnityEngine;
using System;

/// <summary>
/// スカウトダイアログ
/// </summary>
public class ScoutDialogController : DialogController
{
    /// <summary>
    /// モンスターアイコンリストレイアウター
    /// </summary>
    [SerializeField]
    private UISubViewPrefab monsterIcon;

    /// <summary>
    /// 値段テキスト
    /// </summary>
    [SerializeField]
    private tk2dTextMesh priceText;
    
    /// <summary>
    /// モンスター名テキスト
    /// </summary>
    [SerializeField]
    private tk2dTextMesh monsterName;

    /// <summary>
    /// ボタン押下時イベント通知
    /// </summary>
    public Action<bool> OnPressedEvent;

    /// <summary>
    /// 所持数付モンスターアイコン
    /// </summary>
    private MonsterIconAndTribeController monsterCell;
    
    /// <summary>
    /// Awake
    /// </summary>
    protected override void Awake()
    {
        // The base setup runs first and connects the layouts to the click methods that later call
        // the handlers set below.
        base.Awake();

        monsterCell = monsterIcon.Instance.GetComponent<MonsterIconAndTribeController>();
    
        // The handlers read OnPressedEvent when the button is pressed, so it can be assigned at
        // any time after Awake.
        SetPositiveButton(LocalizedTextManager.GetLocalizedText("POSITIVE_TEXT"), () =>
                          {
           if (OnPressedEvent != null)
           {
               OnPressedEvent(true);
           }
        });

        SetNegativeButton(LocalizedTextManager.GetLocalizedText("NEGATIVE_TEXT"), () =>
                          {
           if (OnPressedEvent != null)
           {
               OnPressedEvent(false);
           }
        });
    }

    /// <summary>
    /// Empty, so the base Start is not run for this dialog.
    /// </summary>
    protected override void Start()
    {
    }

    /// <summary>
    /// OnDisable
    /// </summary>
    protected override void OnDisable()
    {
        base.OnDisable();
    }

    /// <summary>
    /// 通常通り消すので上書き
    /// </summary>
    protected override void CallButtonHandler(Action handler)
    {
        if (IsAnimation) {
            return;
        }

        // Calls this dialog's Hide directly; the handler, and so OnPressedEvent, runs in Hide's
        // finished callback.
        Hide(() => {
            if (handler != null) {
                handler();
            }
        });
    }

    /// <summary>
    /// スカウトモンスター情報を受け取ってセットします
    /// </summary>
    public void SetParams(ScoutListReceived.ScoutMonster monster)
    {
        monsterCell.SetMonster(monster.MonsterID);
        // The price is shown with a G suffix, so 300 becomes 300G.
        priceText.text = monster.Price.ToString() + "G";
        MonsterModelMaster master = PlayerManager.GetMonsterMaster(monster.MonsterID);
        monsterName.text = master.Name;
    }
}
