/*
 * Keeps one hidden instance of each emotion prefab under this object and shows one at a time.
 * SetEmotion switches the active instance, the icon, text and play calls act on whichever is
 * active, and each instance's animation end is forwarded through OnFinishedAnimation.
 */
using System.Collections.Generic;
using UnityEngine;

public class MonsterEmotionPrefabController : MonoBehaviour {

    /// <summary>
    /// Default length is Count - 1, which is ten: one slot per emotion other than None.
    /// </summary>
    [SerializeField]
    GameObject[] emotionPrefabs = new GameObject[(int)eMonsterEmotionTypes.Count - 1];
    Dictionary<int, GameObject> emotionDict = new Dictionary<int, GameObject>();

    public System.Action OnFinishedAnimation;

    private eMonsterEmotionTypes activeEmotion;

    /// <summary>
    /// Instance i is stored under key i + 1, so slot 0 maps to Joy (1) and None (0) never has an
    /// entry.
    /// </summary>
    void Awake() {
        for( int i = 0; i < emotionPrefabs.Length; i++ ) {
            GameObject obj = Instantiate(emotionPrefabs[i]) as GameObject;
            obj.AdoptedChild(gameObject);
            obj.ChangeLayer(gameObject.layer);
            obj.SetActive(false);

            obj.GetComponent<AnimatorStateChecker>().OnFinishedEvent = OnFinishedEmotionAnimation;

            emotionDict.Add(i+1, obj);
        }
    }

    /// <summary>
    /// activeEmotion starts at None, which has no entry, so the first call hides nothing. Any value
    /// without an entry falls back to Cool.
    /// </summary>
    public void SetEmotion(int emotion) {
        if( emotionDict.ContainsKey( (int)activeEmotion ) ) {
            MonsterEmotionController emotionController = emotionDict[(int)activeEmotion].GetComponent<MonsterEmotionController>();
            emotionController.DisableTextWindow();

            emotionDict[(int)activeEmotion].SetActive(false);
        }

        if( emotionDict.ContainsKey(emotion)) {
            emotionDict[emotion].SetActive(true);
            activeEmotion = (eMonsterEmotionTypes)emotion;

        }
        else {
            emotionDict[(int)eMonsterEmotionTypes.Cool].SetActive(true);
            activeEmotion = eMonsterEmotionTypes.Cool;
        }
    }

    /// <summary>
    /// Does nothing, like SetSpeechText and PlayEmotion, while activeEmotion has no entry.
    /// </summary>
    public void SetMonsterIconAndTribe(MonsterModel monster) {
        if( emotionDict.ContainsKey( (int)activeEmotion ) ) {
            MonsterEmotionController emotionController = emotionDict[(int)activeEmotion].GetComponent<MonsterEmotionController>();
            emotionController.SetMonsterIcon( monster );
        }
    }

    public void SetSpeechText(string text) {
        if( emotionDict.ContainsKey( (int)activeEmotion ) ) {
            MonsterEmotionController emotionController = emotionDict[(int)activeEmotion].GetComponent<MonsterEmotionController>();
            emotionController.SetSpeechText( text );
        }
    }

    public void PlayEmotion() {
        if( emotionDict.ContainsKey( (int)activeEmotion ) ) {
            emotionDict[(int)activeEmotion].GetComponent<AnimationPlayer>().Play(0);
        }
    }

    void OnFinishedEmotionAnimation() {
        if( OnFinishedAnimation != null ) {
            OnFinishedAnimation();
        }
    }

    enum eMonsterEmotionTypes {
        None = 0,
        Joy,         //J
        Anger,       //D
        Crying,      //A
        ColdSweat,      //C
        Cool,  //I
        Impatience,   //B
        Dull,        //H
        LookGood,        //E
        MadlyInLove,    //G
        Surprise,    //F
        Count,
    }
}
