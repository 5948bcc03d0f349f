/*
 * Animates a single slot reel. While the reel is active, Update calls ItemChange every Speed
 * seconds to step the selected index and repaint the three tk2dSprite tiles. A ball hit stops the
 * reel. When a MultiSlotScript sits on the model, the hit also publishes the matching Items_ID as
 * its SelectIndex and marks it stopped. The reel restarts after CoolTime, but the timer is held at
 * zero while that MultiSlotScript still reports stopped.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// スロットギミックコントローラ
/// </summary>
public class SlotGimmickController : GimmickBaseController {
	
	// スロットの最低数
	private const int SLOT_MIN_COUNT = 3;

	/// <summary>
	/// スロットの表示領域の位置を定義
	/// </summary>
	private enum SLOTPOSITION{
		SELECT = 0,
		BEFORE,
		AFTER,
	}

	/// <summary>
	/// スロットギミックモデル
	/// </summary>
	private SlotGimmickModel mSlotModel;

	/// <summary>
	/// 現在選択しているアイテムのインデックス
	/// </summary>
	private int mSelect_Index;

	/// <summary>
	/// スロットの表示更新の時間
	/// </summary>
	private float mTime;

	// スロットの表示タイル
	private List< tk2dSprite > spriteList;

	/// <summary>
	/// Starts true so the reel spins from the first frame.
	/// </summary>
	private bool IsAction = true;

	private MultiSlotScript multiSlot;

	protected override void Awake()
	{
		base.Awake();
	
		mSlotModel = gimmickModel as SlotGimmickModel;
		mTime = 0;
		spriteList = new List< tk2dSprite >();
	}
	
	protected override void Start()
	{
		base.Start();

		foreach( GameObject obj in mSlotModel.Items ){
			tk2dSprite item = obj.GetComponent<tk2dSprite>();
			spriteList.Add( item );
		}

		multiSlot = mSlotModel.GetComponent<MultiSlotScript>();
	}
	
	private void Update()
	{
		if( IsAction ){
			if( mSlotModel.Speed <= mTime ){
				// スロットの表示を変える
				mSelect_Index = ItemChange( mSelect_Index );
				mTime = 0;
			}
		}else{
			if( multiSlot != null && multiSlot.IsStop ){
				mTime = 0;
			}

			if( mSlotModel.CoolTime <= mTime ){
			  IsAction = true;
			  mTime = 0;
			}
		}

		// mTime is advanced after the checks, so both thresholds compare against the time
		// accumulated up to the previous frame.
		mTime += Time.deltaTime;
	}
	
	protected override void OnCollisionBall( BallController ballController )
	{
		
		base.OnCollisionBall( ballController );

		if( multiSlot != null ){
			multiSlot.IsStop = true;
			multiSlot.SelectIndex = mSlotModel.Items_ID[ mSelect_Index ];
		}

		IsAction = false;
		mTime = 0;
	}
	
	/// <summary>
	/// イメージを変更して、その時のインデックスを返す
	/// </summary>
	/// <param name='select_index'>現在のインデックス</param>
	private int ItemChange( int select_index )
	{
		int before_index = 0;
		int after_index = 0;
		int core_index = select_index;
		
		if( mSlotModel.Items.Length <= (core_index - 1)  && SLOT_MIN_COUNT < mSlotModel.Items.Length ){
			int over_index = core_index - 1;
			if( over_index < 0 ){
				over_index = (mSlotModel.Items.Length) - 1;
			}
		}
		
		// Example with 5 items: index 2 gives after 3 and before 4; index 3 gives after 4 and
		// before 0, wrapped; index 4 gives after 0 and before 1.
		if( mSlotModel.Items.Length <= (select_index + 1)){
			after_index = 0;
			before_index = 1;
		}else{
			after_index = select_index + 1;
			before_index = after_index + 1;
			if( mSlotModel.Items.Length <= before_index ){
				before_index = 0;
			}
		}
		
		if( 0 < mSlotModel.SpriteName.Length ){
			// The SELECT tile shows the new index, BEFORE shows the one after it, and AFTER shows
			// the previous index. Items must therefore supply at least three sprites, and
			// SpriteName needs an entry for every index.
			tk2dSprite sprite = spriteList[ (int)SLOTPOSITION.SELECT ] ;
			sprite.SetSprite( sprite.GetSpriteIdByName( mSlotModel.SpriteName[ after_index ] ) ) ;
			sprite = spriteList[ (int)SLOTPOSITION.BEFORE ] ;
			sprite.SetSprite( sprite.GetSpriteIdByName( mSlotModel.SpriteName[ before_index ] ) ) ;
			sprite = spriteList[ (int)SLOTPOSITION.AFTER ] ;
			sprite.SetSprite( sprite.GetSpriteIdByName( mSlotModel.SpriteName[ core_index ] ) ) ;
		}
		
		return after_index;
	}
}
