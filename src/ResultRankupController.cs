/*
 * Builds the rank-up message from the player's current maximum stamina and from whether a mission
 * was added.
 */
using UnityEngine;

public class ResultRankupController : MonoBehaviour
{
    [SerializeField]
    private tk2dTextMesh staminaText;

    public void DisableStaminaText()
    {
        this.staminaText.text = string.Empty;
    }

    public void SetStaminaAndMissionText(int prevStamina, bool isMission)
    {
        string value = string.Format(LocalizedTextManager.GetLocalizedText("RANKUP_MSG"), AbstractManager<PlayerManager>.GetInstance().PlayerModel.MaxStamina);
        string str = (!isMission) ? string.Empty : "ミッションが追加されました！";
        string text = string.Empty;
        // The stamina line is included only when the maximum changed, so the new maximum must
        // already be stored, as ShowRankup does before calling.
        if (prevStamina != AbstractManager<PlayerManager>.GetInstance().PlayerModel.MaxStamina)
        {
            text += value;
        }
        if (isMission)
        {
            // str is non-empty whenever isMission holds, so the break always comes before the
            // mission line here.
            if (!string.IsNullOrEmpty(str))
            {
                text += "<br>";
            }
            text += LocalizedTextManager.GetLocalizedText("RANKUP_ADD_MISSION");
        }
        this.staminaText.text = text;
    }
}
