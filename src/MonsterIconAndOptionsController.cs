using UnityEngine;

/// <summary>
/// Monster icon frame that shows a cycling level and stat line, team, new, favorite and leader
/// badges, focus and unselectable overlays, and a selection number.
/// </summary>
public class MonsterIconAndOptionsController : MonoBehaviour 
{
	/// <summary>
	/// モンスターアイコン親.
	/// </summary>
	[SerializeField]
	private UISubViewPrefab monsterIconAndTribe;
	
	/// <summary>
	/// レベル.
	/// </summary>
	[SerializeField]
	private tk2dTextMesh levelText;

	/// <summary>
	/// 枠のチーム.
	/// </summary>
	[SerializeField]
	private MeshRenderer teamIcon;

	/// <summary>
	/// 枠の新規.
	/// </summary>
	[SerializeField]
	private MeshRenderer newIcon;

	/// <summary>
	/// 枠のお気に入り.
	/// </summary>
	[SerializeField]
	private MeshRenderer faborite;

	/// <summary>
	/// 枠のリーダー.
	/// </summary>
	[SerializeField]
	private MeshRenderer leader;

	/// <summary>
	/// 状態のフォーカス.
	/// </summary>
	[SerializeField]
	private MeshRenderer focus;

	/// <summary>
	/// 状態の選択不可.
	/// </summary>
	[SerializeField]
	private MeshRenderer unfocused;

	/// <summary>
	/// 何体目であるかのテキスト.
	/// </summary>
	[SerializeField]
	private tk2dTextMesh selectText;

	/// <summary>
	/// Exposed so that callers can subscribe to presses on the icon.
	/// </summary>
	[SerializeField] public tk2dButtonPhysics2D Button;

	[SerializeField]
	private FieldAttributeIconController fieldAttribute;

	/// <summary>
	/// モンスターアイコンコントローラ.
	/// </summary>
	private MonsterIconAndTribeController monsterIconAndTribeController;

	private SwitchingTextController switchingText;
	
	/// <summary>
	/// ターゲットのモンスター.
	/// </summary>
	private MonsterModel targetMonster;
	
	private tk2dBaseSprite unfocusSprite;
	
	/// <summary>
	/// Awake
	/// </summary>
	private void Awake()
	{
		// Inline styling lets the "^" colour codes in the pushed strings take effect.
		levelText.inlineStyling = true;
		monsterIconAndTribeController = monsterIconAndTribe.Instance.GetComponent<MonsterIconAndTribeController>();
		// The text cycler is added at runtime, so it must not already be on the level text object
		// in the prefab.
		this.switchingText = levelText.gameObject.AddComponent<SwitchingTextController>();

		this.unfocusSprite = this.unfocused.GetComponent<tk2dBaseSprite>();

		// Every badge and overlay starts hidden.
		this.Disable();
	}

	/// <summary>
	/// 全非表示.
	/// </summary>
	public void Disable()
	{
		teamIcon.enabled = false;
		newIcon.enabled = false;
		faborite.enabled = false;
		focus.enabled = false;
		unfocused.enabled = false;
		selectText.gameObject.SetActive( false );
		leader.enabled = false;
	}

	/// <summary>
	/// モンスターデータをセットする.
	/// </summary>
	/// <param name="monster">モンスター.</param>
	public void SetMonsterData( MonsterModel monster )
	{
		// With the one-argument overload, the level sort adds no extra stat line, and both the
		// level and the plus lines are shown.
		this.SetMonsterData( monster, eMonsterSortType.Level );
	}
	
	/// <summary>
	/// モンスターデータをセットする.
	/// </summary>
	/// <param name="monster">モンスター.</param>
	public void SetMonsterData( MonsterModel monster, eMonsterSortType sortType, bool plusVisible = true, bool levelVisible = true )
	{
		this.targetMonster = monster;
		
		// Clearing first stops lines from the previous monster from staying in the cycle.
		this.switchingText.Clear();
		// モンスターマスター.
		monsterIconAndTribeController.SetMonster( monster );

		var monsterMaster = PlayerManager.GetMonsterMaster( monster.ID );

		fieldAttribute.SetAttribute( monsterMaster.PlayeredModel.Attribute );

		// Only the HP, attack and rarity sorts add a line, and it is pushed ahead of the level
		// line. HP and attack include the plus bonus, for example 1200 + 50 shows "1250".
		switch( sortType )
		{
			case eMonsterSortType.HP:
				this.switchingText.Push( string.Format( "^3{0}", monster.GetHPValue( monster.Level ) + monster.PlusStatus.HP ) );
				break;
				
			case eMonsterSortType.Attack:
				this.switchingText.Push( string.Format( "^4{0}", monster.GetAttackValue( monster.Level ) + monster.PlusStatus.Attack ) );
				break;
				
			case eMonsterSortType.Rarity:
				this.switchingText.Push( string.Format( "^6★{0}", monsterMaster.Rare ) );
				break;
		}

		if( levelVisible )
		{
			// A special category shows its name in place of the level. A monster at its max level
			// gets the ^4 colour code.
			if( MonsterCategory.IsSpecialCategory( monsterMaster.Category ) )
			{
				this.switchingText.Push( MonsterCategory.GetName( monsterMaster.Category ) );
			}
			else if( monster.Level == monsterMaster.PlayeredModel.MaxLevel )
			{
				this.switchingText.Push( string.Format( "^4Lv.{0}", monster.Level ) );
			}
			else
			{
				this.switchingText.Push( string.Format( "Lv.{0}", monster.Level ) );
			}
		}

		if( plusVisible )
		{
			// BP takes priority. The plus value is shown only when BP is zero or less.
			if( 0 < monster.BP )
			{
				// BPがあるのでBP表示
				this.switchingText.Push( string.Format( "^6BP.{0}", monster.BP) );
			}
			else
			{
				// BP無い時は超覚醒を表示
				this.switchingText.Push( string.Format( "^1+{0}", monster.Plus ) );
			}
		}

		// Restart starts the cycle over with the lines just pushed.
		this.switchingText.Restart();
	}

	/// <summary>
	/// These three calls let a caller build its own cycle: clear, push lines, then restart.
	/// </summary>
	public void ClearSwitchingText()
	{
		this.switchingText.Clear();
	}

	public void AddSwitchingText( string text )
	{
		this.switchingText.Push( text );
	}

	public void RestartSwitchingText()
	{
		this.switchingText.Restart();
	}
	
	/// <summary>
	/// レベル欄を非表示にする.
	/// </summary>
	public void SetLevelTextEnabled( bool enabled )
	{
		this.levelText.renderer.enabled = enabled;
	}
	
	/// <summary>
	/// 枠チームアイコンを非表示.
	/// </summary>
	/// <param name="enable">If set to <c>true</c> enable.</param>
	public void SetTeamIconEnabled( bool enable )
	{
		teamIcon.enabled = enable;
	}

	/// <summary>
	/// 枠新規ロゴを表示する.
	/// </summary>
	/// <param name="enable">If set to <c>true</c> enable.</param>
	public void SetNewIconEnabled( bool enable )
	{
		newIcon.enabled = enable;
	}

	/// <summary>
	/// 枠お気に入りを表示するか.
	/// </summary>
	/// <param name="enable">If set to <c>true</c> enable.</param>
	public void SetFavoriteEnabled( bool enable )
	{
		// Favorite and leader never show together. Turning one on hides the other, while turning
		// one off leaves the other as it was.
		faborite.enabled = enable;

		if( enable )
		{
			leader.enabled = false;
		}
	}

	/// <summary>
	/// 枠リーダーを表示するか.
	/// </summary>
	/// <param name="enable">If set to <c>true</c> enable.</param>
	public void SetLeaderEnabled( bool enable )
	{
		leader.enabled = enable;

		if( enable )
		{
			faborite.enabled = false;
		}
	}

	/// <summary>
	/// フォーカスを表示するか.
	/// </summary>
	/// <param name="enable">If set to <c>true</c> enable.</param>
	public void SetFocusEnabled( bool enable )
	{
		focus.enabled = enable;
	}

	/// <summary>
	/// 選択不可の表示.
	/// </summary>
	/// <param name="enable">If set to <c>true</c> enable.</param>
	public void SetUnfocusedEnabled( bool enable )
	{
		unfocused.enabled = enable;
		// The color is set even when the overlay is disabled. This call and the two below differ
		// only in overlay alpha: about 0.51, about 0.78, and fully opaque.
		this.unfocusSprite.color = new Color( 1.0f, 1.0f, 1.0f, 0.509803939f );
	}

	/// <summary>
	/// 選択不可の表示.
	/// </summary>
	/// <param name="enable">If set to <c>true</c> enable.</param>
	public void SetUnfocusedEnabledDarker( bool enable )
	{
		unfocused.enabled = enable;
		this.unfocusSprite.color = new Color( 1.0f, 1.0f, 1.0f, 0.784313738f );
	}

	/// <summary>
	/// 選択不可の表示.全暗転用.
	/// </summary>
	/// <param name="enable">If set to <c>true</c> enable.</param>
	public void SetBlackoutUnforcusEnabled( bool enable )
	{
		unfocused.enabled = enable;
		this.unfocusSprite.color = Color.white;
	}

	/// <summary>
	/// 何体目であるかのテキストをセットする.
	/// </summary>
	/// <param name="value">Value.</param>
	public void SetSelectText( int value )
	{
		// A shown selection number always brings the unselectable overlay with it, and hiding the
		// number hides the overlay too.
		this.selectText.gameObject.SetActive( true );
		selectText.text = value.ToString();
		unfocused.enabled = true;
	}

	/// <summary>
	/// 何体目であるかのテキストを非表示.
	/// </summary>
	public void DisableSelectText()
	{
		this.selectText.gameObject.SetActive( false );
		unfocused.enabled = false;
	}

	/// <summary>
	/// The can cell.
	/// </summary>
	/// <returns><c>true</c>, if cell was caned, <c>false</c> otherwise.</returns>
	public bool CanCell()
	{
		// Team members and icons without focus cannot be chosen. Every other case returns true,
		// whether or not favorite is set.
		if( this.teamIcon.enabled ){ return false; }
		if( !this.focus.enabled ){ return false; }
		if( this.faborite.enabled ){ return true; }

		return true;
	}
}
