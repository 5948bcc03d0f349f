/*
 * Shows a mission segment name on a certificate. SetSegmentName looks segmentId up in the player's
 * segment masters exactly as given, with no offset, and falls back to the default localized text
 * when the map or key is missing.
 */
using UnityEngine;

public class MissionCertificateController : MonoBehaviour
{
    [SerializeField]
    private tk2dTextMesh segmentName;

    public void SetSegmentName(int segmentId)
    {
        var missionsegments = AbstractManager<PlayerManager>.Instance.OtherMasters.MissionSegmentMasters;

        if (missionsegments != null && missionsegments.ContainsKey(segmentId))
        {
            this.segmentName.text = missionsegments[segmentId].Text;
        }
        else
        {
            this.segmentName.text = LocalizedTextManager.GetLocalizedText("MISSION_SEGMENT_DEFAULT_TEXT");
        }
    }
}
