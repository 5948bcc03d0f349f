/*
 * Tests whether a pointer is over a 2D collider. The full IsContainsTouch first looks at each
 * touch when multi-touch is enabled, and then at the mouse. A point counts only when the object's
 * layer is in the camera's culling mask and the collider contains the point. With checkOverlap
 * set, the collider must also be the one that Physics2D.OverlapPoint returns. The short overloads
 * fix the timing.
 */
using UnityEngine;

// 2D物理判定ヘルパークラス
//-------------------------------------
public static class Physics2DHelper
{
	// タッチ取得判定対象(通常はDownを使用する)
	public enum eTouchTiming
	{
		Just,	// 押した瞬間
		Down,	// 押している
		Always,	// 常に
	};

	// コライダとタッチの座標が重なっているか。
	// checkOverlapで、その座標の最前面のコライダが自身かどうかまでチェックするか指定できる
	public static bool IsContainsTouch( Collider2D box, GameObject thisGameObject, Camera viewCamera, eTouchTiming timing, bool checkOverlap )
	{
		bool isTouching = false;

		// マルチタッチ対応
		if( Input.multiTouchEnabled == true )
		{
			for( int i = 0; i < Input.touchCount; i++ )
			{
				Touch touch = Input.GetTouch( i );

				switch( timing )
				{
				// Always has no case here, so touches in every phase are examined.
				case eTouchTiming.Just:		if( touch.phase != TouchPhase.Began ) 																{ continue; }	break;
				case eTouchTiming.Down:		if( touch.phase == TouchPhase.Canceled || touch.phase == TouchPhase.Ended ) 						{ continue; }	break;
				}

				{
					// The Vector2 conversion drops the world z value.
					Vector2 pos = viewCamera.ScreenToWorldPoint( touch.position );

					// The object must be on a layer that the camera renders.
					if( LayerHelper.Equal( thisGameObject, viewCamera.cullingMask ) && box.OverlapPoint( pos ) == true )
					{
						if( checkOverlap == false )
						{ return true; }

						if( Physics2D.OverlapPoint( pos ) == box )
						{ return true; }
					}
				}
			}
		}

		// シングルタッチ対応
		if( isTouching == false )
		{
			// This mouse path runs whenever no touch has already returned true.
			bool isCheckTouch = false;
			switch( timing )
			{
			case eTouchTiming.Just:		isCheckTouch = Input.GetMouseButtonDown( 0 );					break;
			case eTouchTiming.Down:		isCheckTouch = Input.GetMouseButton( 0 );						break;
			// With Always, only the mouse position matters, whether or not a button is pressed.
			case eTouchTiming.Always:	isCheckTouch = true;											break;
			}

			if( isCheckTouch == true )
			{ 
				Vector2 pos = viewCamera.ScreenToWorldPoint( Input.mousePosition );

				if( LayerHelper.Equal( thisGameObject, viewCamera.cullingMask ) && box.OverlapPoint( pos ) == true )
				{
					if( checkOverlap == false )
					{ return true; }

					if( Physics2D.OverlapPoint( pos ) == box )
					{ return true; }
				}
			}
		}

		return false;
	}
	public static bool IsContainsTouch( Collider2D box, Camera viewCamera, bool checkOverlap = true )
	{
		return IsContainsTouch( box, box.gameObject, viewCamera, eTouchTiming.Down, checkOverlap );
	}
	/// <summary>
	/// Because the timing is Always, this is true whenever the mouse cursor is over the collider.
	/// </summary>
	public static bool IsContains( this Collider2D box, Camera viewCamera, bool checkOverlap = true )
	{
		return IsContainsTouch( box, box.gameObject, viewCamera, eTouchTiming.Always, checkOverlap );
	}
	public static bool IsContainsJustTouch( this Collider2D box, Camera viewCamera, bool checkOverlap = true )
	{
		return IsContainsTouch( box, box.gameObject, viewCamera, eTouchTiming.Just, checkOverlap );
	}

} // class Physics2DHelper
