/// <summary>
/// Wraps a FieldAbilityMaster as an Ability. The master's Ability goes to the base constructor, and
/// its description, area type, area master ID, target attribute and attribute level are copied into
/// fields that are exposed only through getters.
/// </summary>
public class FieldAbility : Ability
{
  private string description;//!< 説明文
  private int areaType;//!< エリアタイプ
  private int areaMastersID;//!< エリアマスター
  private int targetAttribute;//!< 対象属性
  private int attributeLevel;//!< 属性レベル

	public FieldAbility( FieldAbilityMaster master )
		: base( master.Ability )
	{
		if( master == null ) {
			return;
		}

		// Values are copied once here, so later reassignments on the master do not reach this
		// object.
		description = master.Description ;
		areaType = master.AreaType ;
		areaMastersID = master.AreaMastersId ;
		targetAttribute = master.TargetAttribute ;
		attributeLevel = master.AttributeLevel ;
	}

  /// <summary>説明文</summary>
  public string Description
  {
    get { return description; }
  }

  /// <summary>エリアタイプ</summary>
  public int AreaType
  {
    get { return areaType; }
  }

  /// <summary>エリアマスター</summary>
  public int AreaMastersID
  {
    get { return areaMastersID; }
  }

  /// <summary>対象属性</summary>
  public int TargetAttribute
  {
    get { return targetAttribute; }
  }

  /// <summary>属性レベル</summary>
  public int AttributeLevel
  {
    get { return attributeLevel; }
  }
}
