/*
 * Switches a monster detail panel between skill, ability and status pages and fills it from a
 * monster. Enabling subscribes the three toggle buttons and opens the skill page, and disabling
 * unsubscribes them. ChangePgae shows one page, toggles on its button, plays a sound and raises
 * OnChangePageEvent. SetMonster writes the ability texts, returns the old status cells to the
 * pool, then builds one pooled cell for each good or bad condition, keeping one condition for each
 * kind.
 */
using UnityEngine;
using System.Linq;

public class MemberStatusController : MonoBehaviour
{
	public enum ePage
	{
		None,
		Skill,
		Ability,
		Status,
	}

	/// <summary>
	/// スキルボタン.
	/// </summary>
	[SerializeField]
	private tk2dToggleButton skillButton;

	/// <summary>
	/// アビリティボタン.
	/// </summary>
	[SerializeField]
	private tk2dToggleButton abilityButton;

	/// <summary>
	/// ステータスボタン.
	/// </summary>
	[SerializeField]
	private tk2dToggleButton statusButton;

	/// <summary>
	/// アビリティページ.
	/// </summary>
	[SerializeField]
	private GameObject abilityPage;

	/// <summary>
	/// スキルページ.
	/// </summary>
	[SerializeField]
	private GameObject skillPage;
	
	/// <summary>
	/// ステータスページ.
	/// </summary>
	[SerializeField]
	private GameObject statusPage;

	/// <summary>
	/// アビリティ名.
	/// </summary>
	[SerializeField]
	private tk2dTextMesh abilityName;

	/// <summary>
	/// アビリティテキスト.
	/// </summary>
	[SerializeField]
	private tk2dTextMesh abilityText;

	/// <summary>
	/// スクロールビュー.
	/// </summary>
	[SerializeField]
	private UIScrollViewController scrollView;

	/// <summary>
	/// ステータス欄のプレファブ.
	/// </summary>
	[SerializeField]
	private GameObject statusCellPrefab;

	/// <summary>
	/// Starts as Ability, but OnEnable switches to Skill before any button can be pressed.
	/// </summary>
	private ePage currentPage = ePage.Ability;

	/// <summary>
	/// 生成され、アクティブになっているステータス欄リスト.
	/// </summary>
	private System.Collections.Generic.List<StatusCellController> statusCellList = new System.Collections.Generic.List<StatusCellController>();

	/// <summary>
	/// 解放されているステータス欄リスト.
	/// </summary>
	private GameObjectPool statusCellPool;
	                                                                                              
	/// <summary>
	/// ページ変更イベント.
	/// </summary>
	public System.Action<ePage> OnChangePageEvent;

	/// <summary>
	/// 起動したときの処理.
	/// </summary>
	private void Awake()
	{
		// Created once; SetMonster takes cells from this pool and returns them to it.
		statusCellPool = new GameObjectPool( statusCellPrefab, 5, gameObject );
	}
	
	/// <summary>
	/// アクティブになったときの処理.
	/// </summary>
	private void OnEnable()
	{
		// Handlers are attached on every enable and detached in OnDisable, so each press reaches
		// each handler once.
		skillButton.Button.ButtonPressedEvent += OnPressedSkillButton;
		abilityButton.Button.ButtonPressedEvent += OnPressedAbilityButton;
		statusButton.Button.ButtonPressedEvent += OnPressedStatusButton;

		// Every enable resets to the skill page, which also plays the decide sound and raises
		// OnChangePageEvent.
		ChangePgae( ePage.Skill );
	}

	/// <summary>
	/// アクティブでなくなった時の処理.
	/// </summary>
	private void OnDisable()
	{
		skillButton.Button.ButtonPressedEvent -= OnPressedSkillButton;
		abilityButton.Button.ButtonPressedEvent -= OnPressedAbilityButton;
		statusButton.Button.ButtonPressedEvent -= OnPressedStatusButton;
	}

	/// <summary>
	/// アビリティボタンが押された時の処理.
	/// </summary>
	/// <param name="button">Button.</param>
	private void OnPressedAbilityButton( tk2dButtonPhysics2D button )
	{
		// Pressing the button of the page already open does nothing, so no sound or event fires.
		if( currentPage != ePage.Ability )
		{
			ChangePgae( ePage.Ability );
		}
	}

	/// <summary>
	/// ステータスボタンが押された時の処理.
	/// </summary>
	/// <param name="button">Button.</param>
	private void OnPressedStatusButton( tk2dButtonPhysics2D button )
	{
		if( currentPage != ePage.Status )
		{
			ChangePgae( ePage.Status );
		}
	}

	/// <summary>
	/// スキルボタンが押された時の処理.
	/// </summary>
	/// <param name="button">Button.</param>
	private void OnPressedSkillButton( tk2dButtonPhysics2D button )
	{
		if( currentPage != ePage.Skill )
		{
			ChangePgae( ePage.Skill );
		}
	}

	/// <summary>
	/// ページを変更する.
	/// </summary>
	/// <param name="page">Page.</param>
	private void ChangePgae( ePage page )
	{
		AbstractManager<SoundManager>.GetInstance().PlayDecide();

		currentPage = page;

		// Only the chosen page is active and only its button is toggled on. ePage.None matches no
		// case and leaves pages and buttons as they were.
		switch( currentPage )
		{
			case ePage.Ability:
				abilityPage.SetActive( true );
				statusPage.SetActive( false );
				skillPage.SetActive( false );
				abilityButton.Enable = true;
				statusButton.Enable = false;
				skillButton.Enable = false;
				break;

			case ePage.Status:
				statusPage.SetActive( true );
				abilityPage.SetActive( false );
				skillPage.SetActive( false );
				abilityButton.Enable = false;
				statusButton.Enable = true;
				skillButton.Enable = false;
				break;

			case ePage.Skill:
				statusPage.SetActive( false );
				abilityPage.SetActive( false );
				skillPage.SetActive( true );
				abilityButton.Enable = false;
				statusButton.Enable = false;
				skillButton.Enable = true;
				break;
		}

		if( OnChangePageEvent != null )
		{
			OnChangePageEvent( page );
		}
	}

	/// <summary>
	/// モンスターをセットする.
	/// </summary>
	/// <param name="monster">Monster.</param>
	public void SetMonster( MonsterController monster )
	{
		var monsterMaster = PlayerManager.GetMonsterMaster( monster.Status.ID );
		// With no ability master, the name shows the localized none text and the description is
		// cleared.
		AbilityModelMaster abilityMaster = AbstractFactory<SkillFactory>.GetInstance().GetAbilityMaster( monster.Status.AbilityID );
		if( abilityMaster != null )
		{
			abilityName.text = abilityMaster.Name;
			abilityText.text = AbstractManager<MessageManager>.GetInstance().GetAbilityMessage( abilityMaster.MessageID );
		}
		else
		{
			string skillNone = AbstractManager<LocalizedTextManager>.GetInstance().GetText( "SKILL_NONE" );
			abilityName.text = skillNone;
			abilityText.text = string.Empty;
		}

		// Cells from the previous monster go back to the pool and the scroll view is emptied
		// before the new cells are built.
		foreach( var cell in this.statusCellList )
		{
			this.statusCellPool.ReleaseObject( cell.gameObject );
		}
		this.statusCellList.Clear();
		
		this.scrollView.RemoveAll();

		var goodAndBads = new System.Collections.Generic.List<RuntimeStatusCondition>();
		foreach( var status in monster.Status.StatusConditions )
		{
			if( !status.Statistics.IsGood() && !status.Statistics.IsBad() )
			{
				// 戦闘関係ない
				continue;
			}

			// 再付与ステータスは先のステータスを上書きする
			var reStatus = goodAndBads.SingleOrDefault( a => {
				// A match needs the same runtime Statistics type and the same side, good or bad. A
				// match is always removed before its replacement is added, so SingleOrDefault sees
				// at most one.
				if( a.Statistics.GetType() == status.Statistics.GetType() )
				{
					if( ( a.Statistics.IsGood() && status.Statistics.IsGood() ) 
					|| ( a.Statistics.IsBad() && status.Statistics.IsBad() ) )
					{
						return true;
					}
				}

				return false;
			});

			// 既にステータスがある
			if( reStatus != null )
			{
				// Only a permanent condition replaces a non-permanent one of the same kind. For
				// example, timed then permanent keeps the permanent one, and two timed ones keep
				// the first.
				if( !RequireEndStage.IsPermanent( reStatus.EndComponent ) && RequireEndStage.IsPermanent( status.EndComponent ) )
				{
					// 未確定のときだけ
					goodAndBads.Remove( reStatus );
				}
				else
				{
					continue;
				}
			}

			goodAndBads.Add( status );
		}

		// 生成する
		foreach( var goodAndBad in goodAndBads )
		{
			// Each kept condition fills a pooled cell that is added to the scroll view and tracked
			// so the next call can release it.
			var obj = this.statusCellPool.GetObject();
			var cell = obj.GetComponent<StatusCellController>();
			cell.SetStatus( goodAndBad );
			this.scrollView.AddCell( cell );
			this.statusCellList.Add( cell );

			obj.SetActive( true );
			obj.transform.localScale = Vector3.one;
		}
	}
}
