/*
 * Runs the enemy side of a battle: it holds up to six enemy controllers, places them in the
 * layout, plays their appearance and drop effects, and drives the enemy turn. UpdateTurn advances
 * each enemy's turn counters, lets each acting, living enemy think and records its slot on
 * orderStack, then EnemyAttack pops those slots and plays each action with messages, waits and
 * optional tap-to-continue before running tutorial checks. SetPlayerTeam must be called before a
 * turn runs, since thinking, targeting and attacks all go through playerTeamController. Enemy
 * deaths come back through OnDeadMonster, which SetTeamModel hooks up.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class EnemyTeamController : MonsterTeamController
{
    /// <summary>
    /// Callbacks supplied from outside: EnemyAttack shows a message over the attacker's target
    /// object, hides it after the wait, toggles the tap prompt in wait mode, and fires
    /// OnSkillTutorial between the two skill tutorial texts.
    /// </summary>
    public Action<string, GameObject> ShowEnemyMessage;
    public Action HideEnmeyMessage;
    public Action<bool> SetTapModeVisibleHandler;
    public Action OnSkillTutorial;

    public TutorialController Tutorial { get; set; }
    /// <summary>
    /// Set to each popped enemy while EnemyAttack works through the order stack, and reset to null
    /// once the stack is empty.
    /// </summary>
    public EnemyController ActiveController { get { return activeController; } }
    /// <summary>
    /// True from the start of UpdateTurn until the player team has finished trading, just before
    /// OnEndTurnEvent fires.
    /// </summary>
    public bool IsAction { get { return isAction; } }

    /// <summary>
    /// Supplies the parent object for each layout position in SetMonsterController.
    /// </summary>
    public EnemyLayoutController EnemyLayaout;

    /// <summary>
    /// プレイヤーの管理クラス
    /// </summary>
    private PlayerTeamController playerTeamController;

    /// <summary>
    /// 最後に行動したコントローラ
    /// </summary>
    private EnemyController activeController;

    /// <summary>
    /// 行動中なのか
    /// </summary>
    private bool isAction = false;

    /// <summary>
    /// 毎ターン開始時にチーム管理クラスを作って管理する
    /// </summary>
    private Stack<Optional<int>> orderStack;

    /// <summary>
    /// The array must exist before base.Awake runs, and its six slots set the team size that
    /// SetTeamModel and ShutDown also assume.
    /// </summary>
    protected override void Awake()
    {
        memberControllers = new MonsterController[6];
        base.Awake();
    }

    public override void Initialize()
    {

    }

    /// <summary>
    /// Restores each enemy slot from the saved list by slot index; empty slots and slots beyond the
    /// saved count are left as they are.
    /// </summary>
    public override void GameRecovery(GameTemporaryMaster temporary)
    {
        for (var i = 0; i < memberControllers.Length; i++)
        {
            if (memberControllers[i] == null)
            {
                continue;
            }

            if (temporary.EnemyMonsters.Count <= i)
            {
                /* ここはセーブがバグったときのみ通ります */
                continue;
            }
            var monsterData = temporary.EnemyMonsters[i];
            
            var ec = memberControllers[i] as EnemyController;
            ec.GameRecovery(monsterData);

            if (ec.Status.RuntimeStatus.HP <= 0)
            {
                //再起動だと宝箱を落とさないので。
                //残HPが0だったらここで落とす
                ec.DropTreasureBox();
            }
        }
    }


    /// <summary>
    /// A fresh order stack is made before the base call, so no slot recorded for an earlier team
    /// can be popped; then each enemy's death is routed to OnDeadMonster.
    /// </summary>
    public override void SetTeamModel(MonsterTeamModel teamModel)
    {
        orderStack = new Stack<Optional<int>>();
        base.SetTeamModel(teamModel);
        
        for (var i = 0; i < 6; i++)
        {
            var enemy = memberControllers[i] as EnemyController;
            if (enemy != null)
            {
                enemy.OnDeadEvent = OnDeadMonster;
            }
        }
    }

    /// <summary>
    /// Destroys every enemy object and replaces the array with six empty slots, so the controller
    /// can take a new team through SetMonsterController.
    /// </summary>
    public void ShutDown(GameObject minionParent)
    {
        foreach (var mc in memberControllers)
        {
          if (mc != null)
          {
            Destroy(mc.gameObject);
          }
        }

        team = null;
        memberControllers = new MonsterController[6];
    }

    /// <summary>
    /// Starts each enemy's drop display without waiting on it, then holds the caller for a fixed
    /// two seconds.
    /// </summary>
    public IEnumerator ShowDrop(GameUIController uiController)
    {
        foreach (EnemyController mc in memberControllers)
        {
            if (mc != null)
            {
                mc.ShowDrop(uiController);
            }
        }

        yield return new WaitForSeconds(2.0f);
    }

    /// <summary>
    /// Waits one frame, then plays appearance effects one enemy at a time, skipping enemies with
    /// zero or less HP so their objects are not activated. The second loop runs only after all
    /// effects finish and covers every non-null enemy, dead ones included.
    /// </summary>
    public IEnumerator AppearanceEffects()
    {
        yield return 0;
        foreach (var enemy in memberControllers)
        {
            if (enemy == null)
            {
                continue;
            }

            var ec = enemy as EnemyController;
            if (0 < ec.Status.RuntimeStatus.HP)
            {
                enemy.gameObject.SetActive(true);
                ec.Hide();
                yield return StartCoroutine(ec.AppearanceEffect());
            }
        }

        foreach (var enemy in memberControllers)
        {
            if (enemy == null)
            {
                continue;
            }

            var ec = enemy as EnemyController;
            ec.RewindConditionEffectAnimation();
        }
    }

    /// <summary>
    /// Same one-frame wait and appearance effect for a single slot, but without the HP check.
    /// </summary>
    public IEnumerator AppearanceEffectSingle(int monsterIndex)
    {
        yield return 0;
        var mc = memberControllers[monsterIndex];
        if (mc != null)
        {
            var ec = mc as EnemyController;
            ec.gameObject.SetActive(true);
            ec.Hide();
            yield return StartCoroutine(ec.AppearanceEffect());
        }
    }

    /// <summary>
    /// 対象が指定されていない時に使うターゲティングオブジェクトを返す
    /// </summary>
    /// <param name="index">チーム内でのインデックス</param>
    /// <returns></returns>
    public GameObject GetTargetObject(int memberIndex)
    {
        // Returns null when the index is outside the checked range or the slot holds no enemy, so
        // EnemyAttack may pass null on to ShowEnemyMessage.
        if (0 <= memberIndex && memberIndex < memberControllers.Length - 1)
        {
            var ec = memberControllers[memberIndex] as EnemyController;
            if (ec != null)
            {
                return ec.MonsterBasePosition;
            }
        }

        return null;
    }

    public override void SetMonsterController(MonsterController mc, int slotID)
    {
        // The base call stores the slot and parents the object under the team; only afterwards is
        // it moved under the layout object for its position, whose AnimationPlayer becomes the
        // shake player.
        var mec = mc as EnemyController;
        base.SetMonsterController(mc, slotID);
        var storePos = EnemyLayaout.GetParentObject(mec.GetLayoutPosition());
        var player = storePos.GetComponent<AnimationPlayer>();
        mc.ShakeAnimationPlayer = player;
        mc.gameObject.AdoptedChild(storePos);

        mc.ResetGauge();
    }

    /// <summary>
    /// Registers the player team on this object's TargetSelector with isEnemy false, so automatic
    /// enemy targeting uses the weighted random pick in TargetSelector. Must run before UpdateTurn,
    /// which reads playerTeamController.
    /// </summary>
    public void SetPlayerTeam(PlayerTeamController playerTeam)
    {
        playerTeamController = playerTeam;
        targetSelecter = gameObject.ReliableGetComponent<TargetSelector>();
        targetSelecter.SetTargetTeam(playerTeam, false);
    }

    public IEnumerator UpdateTurn()
    {
        isAction = true;
        yield return new WaitForSeconds(0.5f);

        // プレイヤー攻撃エフェクト停止
        playerTeamController.AllDeFocus();
        
        // Turn counters advance for every enemy before any enemy thinks in the loop below.
        for (var i = 0; i < memberControllers.Length; i++)
        {
            var controller = memberControllers[i] as EnemyController;
            if (controller != null)
            {
                // 状態異常の経過ターンを加算する
                controller.UpdateTurn();
            }
        }
        
        // Slots are pushed in ascending order and popped later, so enemies act in reverse: if
        // slots 0, 2 and 4 think, EnemyAttack runs 4, then 2, then 0.
        for (var i = 0; i < memberControllers.Length; i++)
        {
            var controller = memberControllers[i];
            if (controller != null)
            {
                var ec = controller as EnemyController;
                if (ec.IsAction() && ec.IsAlive())
                {
                    // 思考モードに入る(このタイミングで攻撃の選定を行う)
                    ec.Think(playerTeamController, this);

                    // 思考した順序を記録しておく
                    var value = new Optional<int>();
                    value.Value = i;
                    value.Valid();
                    orderStack.Push(value);
                }
            }
        }

        // 思考が終了したら攻撃を実行する
        yield return StartCoroutine(EnemyAttack());

        // プレイヤーの死亡演出等
        while (playerTeamController.IsTrading) 
        { 
            yield return 0; 
        }
        
        isAction = false;
        // Fires only after the player team has finished trading, so listeners see the turn fully
        // resolved.
        OnEndTurnEvent();
    }

    /// <summary>
    /// Pops recorded slots until the stack is empty. An enemy that is dead or marked to die skips
    /// its action; if the player team is wiped out, remaining enemies only reset their turn.
    /// isAttack becomes true as soon as any slot is popped, even one that is skipped.
    /// </summary>
    private IEnumerator EnemyAttack()
    {
        bool isAttack = false;
        while (0 < orderStack.Count)
        {
            isAttack = true;
            var order = orderStack.Pop();
            if (order.IsValid)
            {
                var mc = memberControllers[order.Value] as EnemyController;
                activeController = mc;
                if (mc != null)
                {
                    if (mc.IsDead() || mc.IsWillDeterminateDead())
                    {
                        /* 死んでいたら攻撃しない */
                        continue;
                    }

                    if (playerTeamController.IsAnnihilation())
                    {
                        /* プレイヤーが全滅していたら攻撃しない */
                        mc.ResetTurn();
                        continue;
                    }

                    // The base pause comes from the table indexed by the player's message speed; a
                    // skill adds half a second, and the skill message is shown only when
                    // MessageManager returns non-empty text.
                    float waitTime = GameDefines.GameMessageWaitTimes[GameSettings.Instance.MessageSpeed];

                    if (mc.ExecSkill == null)
                    {
                        ShowEnemyMessage(mc.Status.Name + "の攻撃", GetTargetObject(order.Value));
                    }
                    else
                    {
                        var msg = AbstractManager<MessageManager>.GetInstance().GetEnemySkillMessage(mc.ExecSkill.MessageID);
                        if (string.IsNullOrEmpty(msg) == false)
                        {
                          ShowEnemyMessage(msg, GetTargetObject(order.Value));
                        }
                        waitTime += 0.5f;
                    }

                    // Conditions are updated with the JustBeforeAttack timing before the action
                    // and with Attacked after the message is hidden, bracketing the action.
                    mc.UpdateConditions(RequireEndSkillComponent.eEndTiming.JustBeforeAttack);
                    yield return StartCoroutine(mc.Action(playerTeamController, this));

                    yield return new WaitForSeconds(waitTime);

                    // In wait mode the turn halts until the primary mouse button is released,
                    // checked once per frame, then waits one more frame.
                    if (GameSettings.Instance.IsWaitMode)
                    {
                        SetTapModeVisibleHandler(true);
                        while (true)
                        {
                            if (Input.GetMouseButtonUp(0))
                                break;

                            yield return 0;
                        }
                        SetTapModeVisibleHandler(false);

                        yield return 0;
                    }

                    HideEnmeyMessage();

                    mc.UpdateConditions(RequireEndSkillComponent.eEndTiming.Attacked);
                    
                    // サポートキャラの行動処理終了を待つ
                    if (playerTeamController.Helper != null)
                    {
                      while (playerTeamController.IsTrading || playerTeamController.Helper.IsHelp)
                      {
                        yield return 0;
                      }
                    }
                    
                    mc.ResetTurn();
                }
            }
            // One frame passes between popped slots, including skipped ones.
            yield return 0;
        }
        activeController = null;
        
        // At most one tutorial step runs per enemy phase: the Damaged text the first time;
        // otherwise the PreSkill sequence when the enemy in slot 0 has a script counter of 2; and
        // once both steps are achieved, a fixed 1.6 second pause instead.
        if (isAttack)
        {
            /* チュートリアルチェックはアクションが終了してから */
            if (AbstractManager<TutorialManager>.GetInstance().IsAchievedGameTutorial(TutorialManager.eGameTutorialStep.Damaged) == false)
            {
                // Marked achieved before the text is shown, so the step is not repeated in a later
                // phase.
                AbstractManager<TutorialManager>.GetInstance().AchieveGameTutorial(TutorialManager.eGameTutorialStep.Damaged);
                var sec = Tutorial.GetSequenceMessage(TutorialManager.eGameTutorialStep.Damaged);
                yield return StartCoroutine(Tutorial.ShowUpperText(sec));
            }
            else if (AbstractManager<TutorialManager>.GetInstance().IsAchievedGameTutorial(TutorialManager.eGameTutorialStep.PreSkill) == false)
            {
                var ec = memberControllers[0] as EnemyController;
                if (ec.ThinkScriptCounter == 2)
                {
                    AbstractManager<TutorialManager>.GetInstance().AchieveGameTutorial(TutorialManager.eGameTutorialStep.PreSkill);
                    var sec = Tutorial.GetSequenceMessage(TutorialManager.eGameTutorialStep.PreSkill);
                    yield return StartCoroutine(Tutorial.ShowUpperText(sec));

                    OnSkillTutorial();

                    sec = Tutorial.GetSequenceMessage(TutorialManager.eGameTutorialStep.AfterSkill);
                    yield return StartCoroutine(Tutorial.ShowUpperText(sec));
                }
            }
            else
            {
                yield return new WaitForSeconds(1.6f);
            }   
        }
    }

    /// <summary>
    /// Passes the dead enemy's side and unique index to every non-null member of both teams, the
    /// dead enemy included, so each can revert conditions linked to it.
    /// </summary>
    private void OnDeadMonster(EnemyController enemy)
    {
        foreach (var e in memberControllers)
        {
            if (e != null)
            {
                e.RevertCondition(enemy.Side, enemy.UniqueIndex);
            }
        }

        foreach (var p in playerTeamController.GetControllers())
        {
            if (p != null)
            {
                p.RevertCondition(enemy.Side, enemy.UniqueIndex);
            }
        }
    }
}
