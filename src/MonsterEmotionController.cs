/*
 * Fills one emotion entry's monster icon and speech text and can hide its window; the icon
 * controller is cached in Awake for the setters.
 */
using UnityEngine;

public class MonsterEmotionController : MonoBehaviour {

    [SerializeField]
    UISubViewPrefab monsterIcon;

    [SerializeField]
    tk2dTextMesh speechText;

    [SerializeField]
    GameObject textWindow;

    [SerializeField]
    GameObject emotionParticle;

    MonsterIconAndTribeController iconAndTribe;

    void Awake() {
        iconAndTribe = monsterIcon.Instance.GetComponent<MonsterIconAndTribeController>();
    }

    public void SetMonsterIcon(MonsterModel monster) {
        iconAndTribe.SetMonster(monster);
    }

    public void SetSpeechText(string text) {
        speechText.text = text;
    }

    public void DisableTextWindow() {
        textWindow.SetActive(false);
        // The particle is optional and is turned off only when assigned.
        if (emotionParticle != null){
            emotionParticle.SetActive(false);
        }
    }
}
