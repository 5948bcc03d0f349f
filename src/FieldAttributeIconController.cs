/*
 * Shows an attribute icon for an attribute number, and a localized attribute name when a name
 * label is assigned, and can grey the icon out.
 */
using UnityEngine;

public class FieldAttributeIconController : MonoBehaviour
{
    private static readonly Color DisableColor = new Color(0.4f, 0.4f, 0.4f, 1.0f);

	[SerializeField]
	private tk2dBaseSprite fieldAttributeIcon;
    [SerializeField]
    private tk2dTextMesh abilityName;

    public void SetAttribute(int attribute)
    {
        // Only attributes 1 to 4 are shown; 0, negatives and 5 or above hide this object and the
        // optional name label.
        if (attribute <= 0 || 5 <= attribute)
        {
            this.gameObject.SetActive(false);
            if (abilityName != null)
            {
                abilityName.gameObject.SetActive(false);
            }
        }
        else
        {
			this.gameObject.SetActive(true);
			// The number is zero-padded to two digits, so attribute 3 selects sprite
			// "ci_attribute_03" and text key "MONSTER_ATTRIBUTE_03".
			fieldAttributeIcon.spriteId = fieldAttributeIcon.GetSpriteIdByName(string.Format("ci_attribute_{0:00}", attribute));
			if(abilityName != null)
            {
                abilityName.gameObject.SetActive(true);
                abilityName.text = LocalizedTextManager.GetLocalizedText(string.Format("MONSTER_ATTRIBUTE_{0:00}", attribute));
            }
        }
    }

    public void SetEnabled(bool enabled)
    {
        // Only the icon is tinted and the name label keeps its color; disabled uses a 40% grey.
        if (enabled)
        {
            fieldAttributeIcon.color = Color.white;
        }
        else
        {
            fieldAttributeIcon.color = DisableColor;
        }
    }    
}
