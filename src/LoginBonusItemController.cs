/*
 * Fills one day's tile of a login bonus calendar. SetItem writes the day label, then looks up that
 * day's reward in the player's login bonus masters and picks an icon and value text from it. The
 * three toggle methods drive the received, stamp and next-day markers. SetItem hides all three
 * markers first, so the caller must set them after calling it.
 */
using UnityEngine;

public class LoginBonusItemController : MonoBehaviour {

    #region reward type define
    /// <summary>
    /// The first four values match the IconSpriteNames indexes that SetItem uses for each reward: 0
    /// mission coin, 1 gold, 2 stone, 3 monster.
    /// </summary>
    private const int RewardTypeMissionCoin = 0;
    private const int RewardTypeGold = 1;
    private const int RewardTypeStone = 2;
    private const int RewardTypeMonster = 3;
    private const int RewardTypeUnkown = 0;
    #endregion

    [SerializeField]
    private tk2dTextMesh dayText;

    [SerializeField]
    private tk2dTextMesh valueText;

    [SerializeField]
    private tk2dBaseSprite iconSprite;

    [SerializeField]
    private GameObject nextParent;

    [SerializeField]
    private GameObject getParent;

    [SerializeField]
    private GameObject stampParent;

    /// <summary>
    /// Indexed by reward kind in SetItem, so the order of names must stay in step with the index
    /// each branch there reads.
    /// </summary>
    private static string[] IconSpriteNames = new string[] {
    	"h_mailIcon01",
    	"h_mailIcon02",
    	"h_mailIcon03",
    	"h_mailIcon04"
    };

    public void SetItem(int loginCount)
    {
        // Reset so that only the marker methods called after SetItem decide which overlays show on
        // this tile.
        getParent.SetActive(false);
        stampParent.SetActive(false);
        nextParent.SetActive(false);

        dayText.text = string.Format(LocalizedTextManager.GetLocalizedText("LOGIN_COUNT"), loginCount);
        var loginBonusMasters = PlayerManager.Instance.OtherMasters.LoginBonusMasters;
        if (loginBonusMasters.ContainsKey(loginCount)) {
            var r = loginBonusMasters[loginCount];
            // Only the first positive field is shown, in the order gold, mission points, stones,
            // monster. For example, Gold 500 with StoneNum 10 shows the gold icon and the gold
            // string for 500, and the stones are not shown.
            if (0 < r.Gold) {
                iconSprite.spriteId = iconSprite.GetSpriteIdByName(IconSpriteNames[1]);
                valueText.text = GameDefines.GetGoldString(r.Gold);
            }
            else if (0 < r.MissionPoint) {
                iconSprite.spriteId = iconSprite.GetSpriteIdByName(IconSpriteNames[0]);                
                valueText.text = GameDefines.GetMissionCoinString(r.MissionPoint);
            }
            else if (0 < r.StoneNum) {
                iconSprite.spriteId = iconSprite.GetSpriteIdByName(IconSpriteNames[2]);                
                valueText.text = GameDefines.GetStoneString(r.StoneNum);
            }
            else if (0 < r.MonsterId) {
                iconSprite.spriteId = iconSprite.GetSpriteIdByName(IconSpriteNames[3]);
                valueText.text = GameDefines.GetMonsterString(r.MonsterNum);
            }
            else {
                iconSprite.spriteId = iconSprite.GetSpriteIdByName(IconSpriteNames[0]);
                valueText.text = "-";
            }
        }  else {
            iconSprite.spriteId = iconSprite.GetSpriteIdByName(IconSpriteNames[0]);
            valueText.text = "-";
        }
    }

    public void SetGetedIconVisible(bool visible)
    {
        getParent.SetActive(visible);
    }

    public void ShowStamp()
    {
        stampParent.SetActive(true);
    }

    public void SetNextDayVisible(bool visible)
    {
        nextParent.SetActive(visible);
    }
}
