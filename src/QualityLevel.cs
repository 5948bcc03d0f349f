/*
 * Base for per-object quality switching. Awake applies the inspector-set level through
 * ChangeQuality, Start registers the object with QualityManager, and subclasses define what each
 * level does. A subclass that overrides Awake must call base.Awake to keep that initial apply.
 */
using UnityEngine;

[ExecuteInEditMode]
public abstract class QualityLevel : MonoBehaviour {

	public enum eQuality
	{
		High , 
		Normal,
		Low
	}
	
	protected abstract void SetHighQuality();
	protected abstract void SetNormalQuality();
	protected abstract void SetLowQuality();
	
	[SerializeField]
	private eQuality quality;
	
	protected virtual void Awake()
	{
		ChangeQuality(quality);
	}
	
	void Start()
	{
		AbstractManager<QualityManager>.GetInstance().AddList(this);
	}
	
	public void ChangeQuality(eQuality q)
	{
		switch(q)
		{
		case eQuality.High:
			SetHighQuality();
			break;
		case eQuality.Normal:
			SetNormalQuality();
			break;
		case eQuality.Low:
			SetLowQuality();
			break;
		}
	}
}
