/*
 * Holds one GameDataModel and KPIModel for the current play session. Each frame while enabled, it
 * republishes Time.deltaTime as GameDeltaTime, and publishes 0 otherwise, so code that advances by
 * GameDeltaTime stops while the manager is disabled. Clear, which Awake also runs, replaces both
 * models and re-enables the manager.
 */
using UnityEngine;

public class GameManager : AbstractManager<GameManager>
{
    #region Variables

    private bool isEnable;
    private GameDataModel temporaryGameData;
    private KPIModel kpiModel;
    private float time;
    
    #endregion


    #region Functions

    /// <summary>
    /// マネージャを有効化するかどうか.
    /// </summary>
    public bool Enabled
    {
        get
        {
            return this.isEnable;
        }
        set
        {
            this.isEnable = value;
            // Disabling zeroes the time at once, so readers later in the same frame already see 0.
            if (!this.isEnable)
            {
                time = 0f;
            }
        }
    }

    /// <summary>
    /// 一時保存のゲームデータ.
    /// </summary>
    public GameDataModel TemporaryGameData { get { return this.temporaryGameData; } }
    /// <summary>
    /// KPIモデル.
    /// </summary>
    public KPIModel KPI { get { return this.kpiModel; } }
    /// <summary>
    /// ゲームが属するデルタタイム.
    /// </summary>
    public float GameDeltaTime { get { return this.time; } }

    protected void Awake()
    {
        Clear();
    }

    /// <summary>
    /// 初期化<br/>
    /// インスタンスを保持してる場合は再利用してください。<br/>
    /// その為、引数でインデックスを渡し、ゲーム開始時にダンジョンに飛べる様にしてください。
    /// </summary>
    public override void Clear()
    {
        // Writes isEnable directly rather than through Enabled, so the last time value remains
        // until the next Update.
        this.temporaryGameData = new GameDataModel();
        this.kpiModel = new KPIModel();
        this.isEnable = true;
        base.Clear();
    }

    /// <summary>
    /// KPIモデルを復元する;
    /// </summary>
    /// <param name="kpi"></param>
    public void Recovery(KPIModel kpi)
    {
        // Replaces the model that Clear created with the one passed in.
        this.kpiModel = kpi;
    }

    private void Update()
    {
        if (this.Enabled == true)
        {
            this.time = Time.deltaTime;
        }
        else
        {
            this.time = 0f;
        }
    }

    #endregion
}
