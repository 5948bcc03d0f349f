/*
 * Turns a press and drag on a 2D box collider into a normalized position within that box, reported
 * every frame while the mouse button is held and once more on release. Update starts tracking only
 * when the press hits the box, the box is the collider Physics2D finds at that point, and
 * LayerHelper accepts the object's layer for the camera's culling mask. With IsRelativity, the
 * press point is subtracted, so the rate is the displacement since the press; otherwise it is the
 * absolute position.
 */
using UnityEngine;
using System.Collections;

public class UISlider : MonoBehaviour
{
	public delegate void SliderChangedHandler(Vector2 sliderRate);
	public event SliderChangedHandler OnSliderEvent;
	public event SliderChangedHandler OnSliderReleasedEvent;
	public BoxCollider2D SliderBox;
	public Camera RenderCamera;
	public bool IsRelativity;
	public bool OverlappedColliderOnly;
	private Vector2 sliderRate;
	public Vector2 SliderRate
	{
		get
		{
			return sliderRate;
		}
	}
	private void Start()
	{
		if (this.RenderCamera == null)
		{
			this.RenderCamera = this.gameObject.GetComponentInParent<Camera>();
		}
	}

	private void Update()
	{
		if (UnityEngine.Input.GetMouseButtonDown(0))
		{
			var touchPoint = (Vector2)this.RenderCamera.ScreenToWorldPoint(Input.mousePosition);
			if(IsHit(touchPoint))
			{
				if (IsRelativity)
				{
					this.StartCoroutine(MoveSlider(CalulateContainNormalizedPoint(touchPoint, this.SliderBox)));
				}
				else
				{
					this.StartCoroutine(MoveSlider(Vector2.zero));
				}
			}
		}
	}

	private bool IsHit(Vector2 touchPoint)
	{
		if(LayerHelper.Equal(gameObject, RenderCamera.cullingMask))
		{
			if (this.SliderBox.OverlapPoint(touchPoint))
			{
				if( Physics2D.OverlapPoint(touchPoint) == SliderBox)
				{
					return true;
				}
			}
		}

		return false;
	}

	private IEnumerator MoveSlider(Vector2 relativePosition)
	{
		while (UnityEngine.Input.GetMouseButton(0))
		{
			var touchPoint = (Vector2)this.RenderCamera.ScreenToWorldPoint(Input.mousePosition);
			// With OverlappedColliderOnly set, leaving the box ends tracking early, and the
			// released event still fires with the last rate.
			if(OverlappedColliderOnly && !IsHit(touchPoint))
			{
				break;
			}
			sliderRate = CalulateContainNormalizedPoint(touchPoint, this.SliderBox) - relativePosition;
			if (OnSliderEvent != null)
			{
				OnSliderEvent(sliderRate);
			}
			yield return 0;
		}
		if (OnSliderReleasedEvent != null)
		{
			OnSliderReleasedEvent(sliderRate);
		}
	}

	private Vector2 CalulateContainNormalizedPoint(Vector2 worldPoint, BoxCollider2D collider)
	{
		// Maps a world point to the 0 to 1 range across the box: for a box 4 wide centred at x =
		// 0, x = 1 gives (1 - (-2)) / 4 = 0.75. Points outside the box give values below 0 or
		// above 1.
		var origin = (Vector2)collider.transform.position;
		var min = origin - collider.size * 0.5f + collider.center;
		var result = worldPoint - min;
		return new Vector2(result.x / collider.size.x, result.y / collider.size.y);
	}
}
