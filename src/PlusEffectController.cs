/*
 * Picks a random plus-mark tier for a given rarity from a weighted table, then shows the matching
 * sprite, or hides the sprite for tier 0.
 */
using UnityEngine;

public class PlusEffectController : MonoBehaviour {
	
	[SerializeField]
	private tk2dBaseSprite plusSprite;

	enum eMarkType
	{
		None = 0,
		White,
		Red,
		Rainbow,
	}

	private static readonly int[][] plusTypeTable = new int[][]
	{
		new int[]{100,	0,  0,  0}, //1の場合は絶対表示しない
		new int[]{ 10, 90,  0,  0}, //2の初期
		new int[]{ 10, 60, 30 	,0}, //3の初期
		new int[]{ 10, 45, 45, 0}, //4の初期
		new int[]{ 10, 30, 40, 20}, //5の初期
		new int[]{ 10, 30, 30, 30}, //6の初期
	};

	public void SetRareColor(int rare , bool visibility)
	{
		var tableIndex = rare - 1;
		// Rarity outside 1 to 6 is clamped to the first or last row.
		tableIndex = Mathf.Clamp(tableIndex, 0, plusTypeTable.Length-1);

		var type = plusTypeTable[tableIndex];
		// The int overload excludes 100, so rand runs from 1 to 99. Each row sums to 100, so the
		// loop always breaks. For rarity 3, rand 1–9 gives tier 0, 10–69 gives tier 1, and 70–99
		// gives tier 2.
		var rand = UnityEngine.Random.Range( 1 , 100);

		var total = 0;

		int typeIndex = 0;
		for(int i = 0; i < type.Length; i++)
		{
			total += type[i];
			if(rand < total)
			{
				typeIndex = i;
				break;
			}
		}

		if(visibility == false)
		{
			typeIndex = 0;
		}

		switch((eMarkType)typeIndex)
		{
		 case eMarkType.None: 
			plusSprite.gameObject.SetActive(false);
		 	break;
		 default:
			// Tier 2, for example, looks up "dui_plusdisp02".
			var spriteName = string.Format("dui_plusdisp{0:00}" ,typeIndex); //フォル－マットを使用してTわ表記を同じにする
			plusSprite.SetSprite(plusSprite.GetSpriteIdByName(spriteName));
            plusSprite.gameObject.SetActive(true);
            break;
		}
	}
}
