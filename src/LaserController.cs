/*
 * Fires a repeating laser from a pool of hidden copies of the model's LaserObject. Awake builds
 * the pool and records the template's sprite dimensions and collider size. Start schedules
 * ShotDelayTask at a fixed interval, and each call wakes one idle copy and runs ShotTask. ShotTask
 * grows the sprite's width, switches its anchor, shrinks it back and then hides the copy for
 * reuse. ScallingCollider refits each copy's BoxCollider2D after every size change.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/*
	レーザー
	 * */
public class LaserController : GimmickBaseController
{
	private LaserModel model;

	/// <summary>
	/// Caches one pooled copy's sprite and collider, so ShotTask does not look them up every frame.
	/// </summary>
	private struct LaserBase
	{
		public BoxCollider2D bocCollider;
		public tk2dSlicedSprite sprite;
	}

	private List<GameObject> laserObjects;
	private Dictionary<GameObject, LaserBase> laserBaseDict;

	private BoxCollider2D base_boxCollider;
	private tk2dSlicedSprite base_sprite;
	private Vector3 base_size;
	private Vector3 base_pos;
	private Vector3 base_boxCollidersize;

	protected override void Awake()
	{
		base.Awake();

		model = gimmickModel as LaserModel;
		// The template itself stays hidden, so only the pooled copies are ever seen.
		model.LaserObject.SetActive(false);

		// 表示用のレーザー
		laserObjects = new List<GameObject>();
		laserBaseDict = new Dictionary<GameObject, LaserBase>();
		// Raising DelayTime to at least 0.1 bounds the pool size below. The same value is the
		// interval Start passes to InvokeRepeating.
		if (model.DelayTime < 0.1f)
		{
			model.DelayTime = 0.1f;
		}
		// One shot lasts 2 × MoveSeconds (grow, then shrink), so this many copies can be live at
		// once. For example, MoveSeconds 1 and DelayTime 0.5 give (int)(2 / 0.5) + 1 = 5 copies.
		int pointCnt = (int)(model.MoveSeconds * 2f / model.DelayTime) + 1;
		for (int i = 0; i < pointCnt; i++)
		{
			GameObject obj = Instantiate(model.LaserObject) as GameObject;
			tk2dSlicedSprite sprite = obj.GetComponent<tk2dSlicedSprite>();
			BoxCollider2D col = obj.GetComponent<BoxCollider2D>();
			obj.SetActive(false);
			// Parenting to the model object makes the local positions set in ShotDelayTask and
			// ShotTask relative to it.
			obj.transform.parent = model.gameObject.transform;
			LaserBase laserbase;
			laserbase.bocCollider = col;
			laserbase.sprite = sprite;

			laserObjects.Add(obj);
			laserBaseDict.Add(obj, laserbase);
		}



		// baseとなる値を取得
		base_boxCollider = model.LaserObject.GetComponent<BoxCollider2D>();
		base_sprite = model.LaserObject.GetComponent<tk2dSlicedSprite>();
		base_size = base_sprite.dimensions;
		base_pos = model.LaserObject.transform.position;
		this.base_boxCollidersize = base_boxCollider.size;

	}

	protected override void Start()
	{
		base.Start();

		InvokeRepeating("ShotDelayTask", model.StartDelayTime, model.DelayTime);
	}

	protected override void OnCollisionBall(BallController ballController)
	{
		base.OnCollisionBall(ballController);
	}

	/// <summary>
	/// レーザーを発射するタイミング
	/// </summary>
	void ShotDelayTask()
	{
		// Takes the first inactive copy. If every copy is busy, this tick fires nothing.
		foreach (GameObject obj in laserObjects)
		{
			if (obj.activeSelf == false)
			{
				// Resets the position, because the shrink phase of the previous shot shifted it to
				// the right.
				obj.transform.localPosition = Vector2.zero;
				obj.SetActive(true);
				this.StartCoroutine(ShotTask(obj));
				break;
			}
		}
	}

	/// <summary>
	/// 一つ分のレーザーの動き
	/// </summary>
	IEnumerator ShotTask(GameObject obj)
	{
		float time = 0;

		// スプライト
		Vector3 pos = Vector2.zero;
		// Height is taken from the template's dimensions; only the width is animated.
		Vector3 m_size = base_sprite.dimensions;
		tk2dSlicedSprite sprite = laserBaseDict[obj].sprite;
		BoxCollider2D col = laserBaseDict[obj].bocCollider;

		// 左から生え伸びる
		while (time < model.MoveSeconds)
		{
			// While paused, time does not advance, so the width freezes and each phase still takes
			// MoveSeconds of unpaused time.
			if (isPauseOn == false)
			{
				float newX = Mathf.Lerp(0f, model.MaxSize * base_size.x, time / model.MoveSeconds);
				m_size.x = newX;
				sprite.dimensions = m_size;
				time += Time.deltaTime;

				ScallingCollider(sprite, col);
			}
			yield return 0;
		}
		time = 0;

		// そして同じ位置に戻る
		sprite.anchor = tk2dBaseSprite.Anchor.MiddleRight;
		pos = obj.transform.localPosition;
		pos.x += col.size.x;
		obj.transform.localPosition = pos;
		while (time < model.MoveSeconds)
		{
			if (isPauseOn == false)
			{
				float newX = Mathf.Lerp(model.MaxSize * base_size.x, 0f, time / model.MoveSeconds);
				m_size.x = newX;
				sprite.dimensions = m_size;
				time += Time.deltaTime;

				ScallingCollider(sprite, col);
			}
			yield return 0;
		}

		// The loop ends with Lerp short of t = 1, so the width is forced to 0 and the collider
		// refitted before the copy is hidden.
		m_size.x = 0f;
		sprite.dimensions = m_size;

		ScallingCollider(sprite, col);

		// Restores the left anchor, so the next use of this copy grows from the left again.
		sprite.anchor = tk2dBaseSprite.Anchor.MiddleLeft;
		obj.SetActive(false);
	}

	/// <summary>
	/// コライダを調整する
	/// </summary>
	void ScallingCollider(tk2dSlicedSprite sprite, BoxCollider2D	b_col)
	{
		// Scales the template collider size by the ratio of current to template sprite dimensions.
		// For example, a template width of 100 with collider width 2 and a current width of 50
		// gives a collider width of 1. It then shifts the center half the size toward the anchored
		// side, so the box covers the sprite rather than centering on its pivot.
		Vector2 size;
		Vector2 pos = b_col.center;

		size = base_boxCollidersize;
		size.x = size.x * (sprite.dimensions.x / base_size.x);
		size.y = size.y * (sprite.dimensions.y / base_size.y);
		b_col.size = size;

		switch (sprite.anchor)
		{
			case tk2dBaseSprite.Anchor.LowerCenter:
				pos.y = size.y * 0.5f;
				break;
			case tk2dBaseSprite.Anchor.LowerLeft:
				pos.x = size.x * 0.5f;
				pos.y = size.y * 0.5f;
				break;
			case tk2dBaseSprite.Anchor.LowerRight:
				pos.x = -size.x * 0.5f;
				pos.y = size.y * 0.5f;
				break;
			case tk2dBaseSprite.Anchor.MiddleCenter:
				// MiddleCenter, and any anchor not listed, leave the previous center unchanged.
				// For the center anchors, the axis that is not set also keeps its old value.
				break;
			case tk2dBaseSprite.Anchor.MiddleLeft:
				pos.x = size.x * 0.5f;
				break;
			case tk2dBaseSprite.Anchor.MiddleRight:
				pos.x = -size.x * 0.5f;
				break;
			case tk2dBaseSprite.Anchor.UpperCenter:
				pos.y = -size.y * 0.5f;
				break;
			case tk2dBaseSprite.Anchor.UpperLeft:
				pos.x = size.x * 0.5f;
				pos.y = -size.y * 0.5f;
				break;
			case tk2dBaseSprite.Anchor.UpperRight:
				pos.x = -size.x * 0.5f;
				pos.y = -size.y * 0.5f;
				break;
		}

		b_col.center = pos;
	}
}
