using System;
using UnityEngine;

/// <summary>
/// ガチャ一覧のセル。レアガチャかチケットガチャを1つ表示し、単発と複数回のボタンを押すと
/// ガチャと持っているチケットを渡して知らせる。
/// </summary>
public class GachaCellViewController : UIScrollCellController
{
    /// <summary>
    /// Upper limit on draws of one multi draw, as in GachaTopViewController.
    /// </summary>
    private const int GetGachaListInterval = 10;

    [SerializeField] private tk2dTextMesh descriptionText;      // ガチャの説明
    [SerializeField] private tk2dButtonPhysics2D singleButton;   // 1回引くボタン
    [SerializeField] private tk2dButtonPhysics2D multiButton;    // 複数回引くボタン
    [SerializeField] private tk2dTextMesh multiButtonText;       // 複数回引くボタンの回数表示
    [SerializeField] private TicketWindowController ticketWindow; // チケットガチャの所持チケット表示

    /// <summary>
    /// 1回引くボタンが押されたとき
    /// </summary>
    public Action<GachaEventMaster, UserTicket> OnPressedSingleGacha;

    /// <summary>
    /// 複数回引くボタンが押されたとき
    /// </summary>
    public Action<GachaEventMaster, UserTicket> OnPressedMultiGacha;

    private GachaEventMaster currentGacha;
    private bool isRare;
    private UserTicket currentTicket;

    /// <summary>
    /// The list shows cells in ascending order of this value: the gacha master's ID.
    /// </summary>
    public int Priority
    {
        get { return currentGacha.ID; }
    }

    /// <summary>
    /// セルに設定されているチケット、レアガチャや持っていない場合は null
    /// </summary>
    public UserTicket CurrentTicket
    {
        get { return currentTicket; }
    }

    protected override void Awake()
    {
        base.Awake();
        singleButton.ButtonPressedEvent += OnPressedSingleButton;
        multiButton.ButtonPressedEvent += OnPressedMultiButton;
    }

    /// <summary>
    /// ガチャを設定する
    /// </summary>
    /// <param name="gacha">ガチャのデータ</param>
    /// <param name="isRare">true ならレアガチャ, false ならチケットガチャ</param>
    /// <param name="ticket">チケットガチャで持っているチケット</param>
    public void SetGacha(GachaEventMaster gacha, bool isRare, UserTicket ticket)
    {
        currentGacha = gacha;
        this.isRare = isRare;
        currentTicket = ticket;

        descriptionText.text = gacha.Description;

        UpdateLotteryButtons();
    }

    /// <summary>
    /// ボタンとチケットの表示を今の所持数に合わせる
    /// </summary>
    public void UpdateLotteryButtons()
    {
        // Rare gachas are paid in jewels, so only ticket gachas show the ticket window.
        ticketWindow.gameObject.SetActive(!isRare);

        int count = currentGacha.LotteryCount;
        if (!isRare)
        {
            // Same draw count as the multi ticket dialog: the tickets held, clamped to 1..10.
            if (currentTicket == null)
            {
                ticketWindow.SetGachaTicket(0);
                count = 1;
            }
            else
            {
                ticketWindow.SetTicket(currentTicket);
                count = Mathf.Clamp(currentTicket.HasCount / currentGacha.SpendSingle, 1, GetGachaListInterval);
            }
        }

        multiButtonText.text = string.Format(LocalizedTextManager.GetLocalizedText("NORMAL_GACHA_LOTTERY_COUNT"), count);
    }

    private void OnPressedSingleButton(tk2dButtonPhysics2D button)
    {
        if (OnPressedSingleGacha != null)
        {
            OnPressedSingleGacha(currentGacha, currentTicket);
        }
    }

    private void OnPressedMultiButton(tk2dButtonPhysics2D button)
    {
        if (OnPressedMultiGacha != null)
        {
            OnPressedMultiGacha(currentGacha, currentTicket);
        }
    }
}
