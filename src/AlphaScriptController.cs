/*
 * Fades a group of tk2d sprites in a repeating cycle: from MaxAlpha down to MinAlpha over Time, a
 * hold of WaitTime, back up over ReturnTime, then a hold of ReturnWaitTime. Update drives the
 * cycle with mTime and isReturn, and StopTask2 raises isWait to freeze it during each hold. Start
 * can jump into the cycle at an offset taken from a SeekTimeScript. When the model's IsHit_Visible
 * is set, a ball hit makes the sprites fully opaque and ignores further hits for StopTime seconds
 * through isStop.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AlphaScriptController : GimmickBaseController {

	#region フィールド
    private AlphaScriptModel model;
	/// <summary>
	/// Filled in Start from the model's AlphaObject list, one entry per object, in the same order.
	/// </summary>
	private List<tk2dSprite> sprite_List;	//透明度を変えたいスプライト
	private bool isStop;		//当たり判定を停止しているか
	private float StopTime = 1f; //当たり判定停止時間
	/// <summary>
	/// One shared Color for every sprite, taken from the first sprite. Only its alpha is animated.
	/// </summary>
	private Color color;		//カラー情報
	private bool isReturn = false;	//点滅行き(false)戻り(true)
	private float mTime;			//経過時間
	/// <summary>
	/// True while a hold from StopTask2 is running. Update does nothing then.
	/// </summary>
	private bool isWait;  //停止中か	(停止中はfalse)
	#endregion

	#region MonoBehaviour

	protected override void Awake(){
		base.Awake ();
        model = gimmickModel as AlphaScriptModel;

		mTime = 0;
		sprite_List = new List<tk2dSprite>();
	}

    protected override void Start()
    {
        base.Start();

        var seeksc = this.gameObject.GetComponent<SeekTimeScript>();
        
		//オブジェクトを透明にする
		foreach(GameObject obj in model.AlphaObject){
			tk2dSprite sprite = obj.GetComponent<tk2dSprite>();
			sprite_List.Add(sprite);
		}

		// With no sprites, Start returns before reading a colour or the seek offset.
		if (sprite_List.Count == 0)
            return;
		
		// Every sprite is later painted with this one copy, so all of them take the first sprite's
		// RGB.
		color = sprite_List[0].color;


        if (null != seeksc)
        {
            // Only the first seek entry is used. It places the start inside the cycle: fading out,
            // holding, fading back, or past the end.
            var seektime = seeksc.SeekTime[0];

            if (seektime < model.Time)
            {
                mTime = seektime;
            }
            else if (seektime < model.Time + model.WaitTime)
            {
                // Example: Time 2, WaitTime 1, seek 2.5 lands in the hold. Alpha is set to 0 and
                // the hold lasts 1 - (2.5 - 2) = 0.5 seconds before the return fade starts.
                isReturn = true;
                color.a = 0;
                StartCoroutine(StopTask2(model.WaitTime - (seektime - model.Time)));
            }
            else if (seektime < model.Time + model.WaitTime + model.ReturnTime)
            {
                isReturn = true;
                // Example: Time 2, WaitTime 1, ReturnTime 2, seek 4 starts the return fade 1
                // second in, at t = 0.5.
                mTime = seektime - (model.Time + model.WaitTime);
            }
            else
            {
                seektime = -(model.Time + model.WaitTime + model.ReturnTime);

                //止まっているなら止める
                StartCoroutine(StopTask2(model.ReturnTime - (seektime)));
            }

            foreach (tk2dSprite obj in sprite_List)
            {
                obj.color = color;
            }
        }
        
    }

	/// <summary>
	/// ボールと当たった時の処理
	/// </summary>
	protected override void OnCollisionBall(BallController ballController)
	{
        if (!model.IsHit_Visible)
            return;

		// isStop blocks repeated hits until StopTask has waited StopTime.
		if(isStop)
			return;

		base.OnCollisionBall(ballController);

		//当たったオブジェクトを表示する
		color.a= 1;
		foreach(tk2dSprite obj in sprite_List){
			obj.color = color;
		}
		 // While isStop is set, Update also returns early, so the full-opacity colour stays shown
		 // for StopTime. After that the fade resumes from the current mTime.
		 StartCoroutine(StopTask());
	}

	void Update(){
		// Neither flag advances mTime, so a pause resumes the fade at the same point.
		if(isStop || isWait)
			return;

		float alpha = color.a;

		//点滅
		if(!isReturn){
			// Mathf.Lerp clamps t to 0..1. Example: MaxAlpha 1, MinAlpha 0, Time 2, mTime 0.5
			// gives alpha 0.75.
			alpha = Mathf.Lerp(model.MaxAlpha, model.MinAlpha , mTime / model.Time);
			mTime += Time.deltaTime;
			// The alpha computed this frame is still applied below, and only then does the hold
			// begin.
			if( model.Time < mTime ){
				mTime = 0;
				isReturn = !isReturn;

                //停止時間中にする
                StartCoroutine(StopTask2(model.WaitTime));
			}

		}
		else{
			// Same interpolation reversed. It rises from MinAlpha to MaxAlpha over ReturnTime.
			alpha = Mathf.Lerp(model.MinAlpha, model.MaxAlpha, mTime / model.ReturnTime);
			mTime += Time.deltaTime;
			if( model.ReturnTime < mTime ){
				mTime = 0;
				isReturn = !isReturn;

                //停止時間中にする
                StartCoroutine(StopTask2(model.ReturnWaitTime));
			}
		}

		color.a = alpha;
		foreach(tk2dSprite obj in sprite_List){
            obj.color = color;
		}
	}
	#endregion

	#region メソッド
	/// <summary>
	/// ボール判定停止
	/// </summary>
	IEnumerator StopTask(){
		isStop = true;
		yield return new WaitForSeconds(StopTime);
		isStop = false;
	}

    /// <summary>
    /// Pauses the fade cycle for waitTime seconds by holding isWait true.
    /// </summary>
    IEnumerator StopTask2(float waitTime)
    {
        isWait = true;
        yield return new WaitForSeconds(waitTime);
        isWait = false;
    }
	#endregion
}
