/*
 * Shows the rarity icon sprite for a rarity number.
 */
using UnityEngine;


public class MonsterRareIconController : MonoBehaviour
{
    [SerializeField]
    private tk2dBaseSprite rareSprite = null;
    private static string GetRareIconFileName(int rare)
    {
        return string.Format("ci_rare{0:00}", rare);
    }

    public void SetRare(int rare)
    {

        // Out-of-range values use the nearest icon: 7 selects "ci_rare05" and 0 selects
        // "ci_rare01".
        rare = Mathf.Clamp(rare, 1, 5);

        rareSprite.spriteId = rareSprite.GetSpriteIdByName(GetRareIconFileName(rare));
    }
}
