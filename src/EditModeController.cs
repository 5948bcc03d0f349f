/*
 * Test-play driver for stage editing. Awake prepares the ball pool and the help text, and Start
 * unlocks the handle and disables the player team controller. Update then maps the mouse and keys
 * to shooting balls, resetting shot counters and stepping gimmick turns. Each successful shot adds
 * to the game manager's KPI counters, and the ball label shows chucker entries over shots.
 */
using UnityEngine;
using System.Text;

public class EditModeController
	: MonoBehaviour
{
	#region field
	[SerializeField]
	private PinballController pinballController = null;

	[SerializeField]
	private HandleController handle = null;

	[SerializeField]
	private tk2dTextMesh ball = null;

	[SerializeField]
	private GameObject stageParent = null;

	[SerializeField]
	private tk2dTextMesh help;
	
	[SerializeField]
	private bool auto;

	private GimmickBaseController[] gimmicks;

	private int turn;
	#endregion

	#region method
	void Awake ()
	{
		AbstractFactory<BallFactory>.GetInstance ().SetupBallPool();
		if(help != null)
		{
			StringBuilder sb = new StringBuilder();
			sb.AppendLine("操作方法");
			sb.AppendLine("F:盤面情報再取得");
			sb.AppendLine("S:玉を打つ");
			sb.AppendLine("G:ターン経過");
			sb.AppendLine("H:ターンリセット");
			help.text = sb.ToString();
		}
	}
	
	void Start()
	{
		PlayerTeamController player = this.GetComponentInChildren<PlayerTeamController>();
		player.UnLockHandle();
		player.enabled = false;
	}

	void Update ()
	{
		if (Input.GetMouseButton(0)) 
		{
			// Mouse, S and auto are checked independently, so one frame can attempt up to three
			// shots. Only shots that ShootBall reports as made are counted.
			if(pinballController.ShootBall(BallFactory.eBallTag.Normal, handle.HandlePowerRate))
			{
				//発射回数をインクリメント
				AbstractManager <GameManager>.GetInstance().KPI.TotalShootedBallCount++;
			}
		}
		
		if(Input.GetKey(KeyCode.S))
		{
			if(pinballController.ShootBall(BallFactory.eBallTag.Normal, handle.HandlePowerRate))
			{
				//発射回数をインクリメント
				AbstractManager <GameManager>.GetInstance().KPI.TotalShootedBallCount++;
			}
		}
		
		if(this.auto)
		{
			if(pinballController.ShootBall(BallFactory.eBallTag.Normal, handle.HandlePowerRate))
			{
				//発射回数をインクリメント
				AbstractManager <GameManager>.GetInstance().KPI.TotalShootedBallCount++;
			}
		}

		if (Input.GetKeyDown ( KeyCode.A))
		{
			AbstractManager<GameManager>.GetInstance ().KPI.TotalShootedBallCount = 0;
			AbstractManager<GameManager>.GetInstance ().KPI.TotalInChuckerCount = 0;
		}
		
		if (Input.GetKeyDown ( KeyCode.F) && this.stageParent != null) 
		{
			// F refetches the gimmicks under stageParent and resets them to turn 0, but leaves the
			// turn counter as it is.
			this.gimmicks = this.stageParent.GetComponentsInChildren<GimmickBaseController>(); 
			if(this.gimmicks != null)
			{
				foreach (GimmickBaseController gimmick in gimmicks) 
				{
					gimmick.UpdateTurn(0);
				}
			}
		}

		// G does nothing until F has filled gimmicks. After that, each press advances the turn by
		// one and pushes it to every gimmick.
		if (Input.GetKeyDown ( KeyCode.G) && gimmicks != null) 
		{
			this.turn++;
			foreach (GimmickBaseController gimmick in gimmicks) 
			{
				gimmick.UpdateTurn(this.turn);
			} 
		}

		if (Input.GetKeyDown ( KeyCode.H)) 
		{
			// H only zeroes the counter. Gimmicks see the change on the next G press, which sends
			// turn 1.
			this.turn = 0;
		}

		if (this.ball != null) 
		{
			this.ball.text = string.Empty + AbstractManager<GameManager>.GetInstance ().KPI.TotalInChuckerCount + "/" + AbstractManager<GameManager>.GetInstance ().KPI.TotalShootedBallCount;
		}
	}
    #endregion
}
