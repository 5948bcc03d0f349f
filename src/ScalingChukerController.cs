/*
 * Stretches a chucker's width in a repeating cycle and keeps its collider matching. Start collects
 * child sliced sprites named ChuckerBody or insert_ball into ScalingStatus records holding their
 * original sizes. It then starts the widen/narrow coroutines, optionally seeked by SeekTimeScript,
 * plus a per-frame collider updater. Scaling_X_StartTask widens each sprite to Max_Sixe times its
 * width over Time, then waits WaitTime. Scaling_X_ReturnTask narrows it back over ReturnTime, then
 * waits ReturnWaitTime. Each task starts the other. Ball hits are forwarded to the
 * ChuckerController and replay the effect animation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ScalingChukerController : GimmickBaseController
{
    /// <summary>
    /// Only child sprites with exactly these names are scaled.
    /// </summary>
    const string chukerSpriteName = "ChuckerBody";
    const string effectSpriteName = "insert_ball";

    ScalingChukerModel model;
    ChuckerController chuckerController;
    ChuckerEffectController effController;

    AnimationPlayer animationPlayer;

    Vector3 base_pos;                                   //初期座標

    bool isGetEffectSplite;

    List<ScalingStatus> scalingList;

    protected void Awake()
    {
        base.Awake();
    }

	// Use this for initialization
	protected void Start ()
    {
        base.Start();

        model = gameObject.GetComponent<ScalingChukerModel>();
        
        chuckerController = gameObject.GetComponent<ChuckerController>();
        chuckerController.ResetChuckerEffectPosition(model.Chucker);

        animationPlayer = model.EffectObject.ReliableGetComponent<AnimationPlayer>();

        tk2dSlicedSprite[] tk2dSlicedSprites = model.Chucker.GetComponentsInChildren<tk2dSlicedSprite>();

        scalingList = new List<ScalingStatus>();
        base_pos = gameObject.transform.position;

        foreach (var e in tk2dSlicedSprites)
        {
            if (e.name == chukerSpriteName || e.name == effectSpriteName)
            {
                ScalingStatus s = new ScalingStatus();

                s.Sprite = e;
                // The size captured here is the reference for all later scaling, so sprites must
                // be at their unscaled size when Start runs.
                s.Size = s.Sprite.dimensions;
                s.Position = model.Chucker.transform.position;
                // BoxCollider_Size keeps its zero default when the sprite has no collider.
                s.BoxCollider = e.GetComponent<BoxCollider2D>();
                if (s.BoxCollider != null)
                {
                    s.BoxCollider_Size = s.BoxCollider.size;
                }

                scalingList.Add(s);
            }
        }

        var seekTime = gameObject.GetComponent<SeekTimeScript>();
        if(seekTime != null)
        {
            // A seek below Time + WaitTime enters the widening half; anything beyond starts the
            // narrowing half at the remainder. E.g. Time 2, WaitTime 1 and seek 4 narrow from 1
            // second in.
            var time = seekTime.SeekTime[0];
            if(time < model.Time + model.WaitTime)
            {//go
                StartCoroutine(Scaling_X_StartTask(time));
            }
            else
            {//back
                time -= (model.Time + model.WaitTime);
                StartCoroutine(Scaling_X_ReturnTask(time));
            }
        }
        else
        {
            StartCoroutine(Scaling_X_StartTask(0f));
        }

        // The hit effect starts hidden and is shown again by each ball hit.
        model.EffectObject.SetActive(false);

        // ScalingCollider reads scalingList[0] and its collider, so at least one matching sprite
        // carrying a BoxCollider2D is required.
        StartCoroutine(ScalingCollider());
    }

    //ボールと接触
    protected override void OnCollisionBall(BallController ballController)
    {
        // The hit is passed on to the chucker controller, and the effect is re-shown and replayed
        // from clip 0 on every hit.
        chuckerController.OnCollisionEvent(ballController.gameObject);
        model.EffectObject.SetActive(true);
		animationPlayer.RePlay(0);
    }

    //model.Time時間で許容限界点までサイズが変化
    //model.WaitTime時間待機
    //↓の処理へ_

    //model.ReturnTime時間で初期値にサイズが戻る
    //model.ReturnWaitTime時間待機
    IEnumerator Scaling_X_StartTask(float seekTime)
    {
        float time = 0f;
        float wait = model.WaitTime;

        float x = 0f;
        Vector2 m_size;

        if(seekTime < model.Time)
        {
            time = seekTime;
            while (time < model.Time)
            {

                foreach (var s in scalingList)
                {
                    m_size = s.Sprite.dimensions;
                    // While paused, time still advances but widths are not written, so the width
                    // jumps to the current point once unpaused.
                    if (isPauseOn == false)
                    {
                        m_size = s.Sprite.dimensions;
                        // Width runs linearly from the original to Max_Sixe times it; with width
                        // 100 and Max_Sixe 2 it is 150 halfway. Only x changes, and the height
                        // keeps its current value.
                        x = Mathf.Lerp(0f + s.Size.x, model.Max_Sixe * s.Size.x, time / model.Time);

                        m_size.x = x;

                        s.Sprite.dimensions = m_size;
                    }
                }

                time += Time.deltaTime;
                yield return 0;
            }
        }
        else
        {
            // Seeking past the widening shortens the wait by the overshoot.
            time = seekTime - model.Time;
            wait -= time;
        }

		// Snaps every sprite to the full width, since the loop ends just before reaching it.
		foreach (var s in scalingList)
		{
			m_size = s.Sprite.dimensions;
			m_size.x =  model.Max_Sixe * s.Size.x;
			s.Sprite.dimensions = m_size;
		}

		yield return new WaitForSeconds(wait);

        StartCoroutine(Scaling_X_ReturnTask(0));
    }

    IEnumerator Scaling_X_ReturnTask(float seekTime)
    {
        float time = 0f;
        float x = 0f;
        float wait = model.ReturnWaitTime;

        if (seekTime < model.ReturnTime)
        {
            time = seekTime;

            while (time < model.ReturnTime)
            {
                foreach (var s in scalingList)
                {
                    if (isPauseOn == false)
                    {
                        Vector3 m_size = s.Sprite.dimensions;

                        x = Mathf.Lerp(model.Max_Sixe * s.Size.x, 0f + s.Size.x, time / model.ReturnTime);

                        m_size.x = x;

                        s.Sprite.dimensions = m_size;
                    }
                }

                time += Time.deltaTime;
                yield return 0;
            }
        }
        else
        {
            time = seekTime - model.ReturnTime;
            wait -= time;
        }

		// Narrowing ends without a final snap; the next widening still starts from the stored
		// original width.
		yield return new WaitForSeconds(wait);

        StartCoroutine(Scaling_X_StartTask(0));
    }

    private IEnumerator ScalingCollider()
    {
        // The collider centre is read once; each frame only the axes its anchor requires are
        // overwritten.
        Vector2 b_pos = scalingList[0].BoxCollider.center;
        while (true)
        {
            Vector2 b_size = scalingList[0].BoxCollider_Size;

            // Ratio of current to original sprite width. Above 1.5 it is boosted by ratio /
            // Max_Sixe, so with Max_Sixe 2 and ratio 2 the collider becomes 2 + 1 = 3 times as
            // wide.
            float bSize_Ratio = scalingList[0].Sprite.dimensions.x / scalingList[0].Size.x;
            if (1.5f < bSize_Ratio)
            {
                bSize_Ratio = bSize_Ratio + (bSize_Ratio / model.Max_Sixe);
            }

            // Only the width of the captured collider size is scaled; the height stays as
            // captured.
            b_size.x = b_size.x * bSize_Ratio;

            scalingList[0].BoxCollider.size = b_size;


            //アンカーに合わせて自身を補正
            switch (scalingList[0].Sprite.anchor)
            {
                case tk2dBaseSprite.Anchor.LowerCenter:
                    b_pos.y = b_size.y * 0.5f;
                    break;

                case tk2dBaseSprite.Anchor.LowerLeft:
                    b_pos.x = b_size.x * 0.5f;
                    b_pos.y = b_size.y * 0.5f;
                    break;

                case tk2dBaseSprite.Anchor.LowerRight:
                    b_pos.x = -b_size.x * 0.5f;
                    b_pos.y = b_size.y * 0.5f;
                    break;

                case tk2dBaseSprite.Anchor.MiddleCenter:
                    break;

                case tk2dBaseSprite.Anchor.MiddleLeft:
                    b_pos.x = b_size.x * 0.5f;
                    break;

                case tk2dBaseSprite.Anchor.MiddleRight:
                    b_pos.x = -b_size.x * 0.5f;
                    break;

                case tk2dBaseSprite.Anchor.UpperCenter:
                    b_pos.y = -b_size.y * 0.5f;
                    break;

                case tk2dBaseSprite.Anchor.UpperLeft:
                    b_pos.x = b_size.x * 0.5f;
                    b_pos.y = -b_size.y * 0.5f;
                    break;

                case tk2dBaseSprite.Anchor.UpperRight:
                    b_pos.x = -b_size.x * 0.5f;
                    b_pos.y = -b_size.y * 0.5f;
                    break;
            }


            scalingList[0].BoxCollider.center = b_pos;



            // The update repeats every frame for as long as the coroutine runs.
            yield return 0;


        }
    }
}

/// <summary>
/// Per-sprite snapshot taken in Start: the sprite, its original dimensions and position, its
/// collider, and that collider's original size.
/// </summary>
public class ScalingStatus
{
    private BoxCollider2D base_boxCollider;
    private tk2dSlicedSprite base_sprite;

    private Vector2 base_size = Vector2.zero;
    private Vector3 base_pos = Vector2.zero;
    private Vector3 base_boxCollider_size = Vector3.zero;

    public Vector2 Size
    {
        get
        {
            return base_size;
        }
        set
        {
            this.base_size = value;
        }
    }

    public Vector2 Position
    {
        get
        {
            return this.base_pos;
        }
        set
        {
            this.base_pos = value;
        }
    }

    public BoxCollider2D BoxCollider
    {
        get
        {
            return base_boxCollider;
        }

        set
        {
            base_boxCollider = value;
        }
    }

    public Vector3 BoxCollider_Size
    {
        get
        {
            return base_boxCollider_size;
        }

        set
        {
            base_boxCollider_size = value;
        }
    }

    public tk2dSlicedSprite Sprite
    {
        get
        {
            return base_sprite;
        }

        set
        {
            base_sprite = value;
        }
    }
}
