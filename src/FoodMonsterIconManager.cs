/*
 * Toggles the overlay badges on one food-monster icon: skill-level-up, a friend badge with a name
 * label, a plus value, a question mark and the character portrait. Each badge is an instantiated
 * sub-view prefab, and callers set each one on its own. DisableAllIcon resets every badge except
 * the portrait.
 */
using UnityEngine;

public class FoodMonsterIconManager : MonoBehaviour
{
    [SerializeField]
    private UISubViewPrefab skillLvUpIcon;

    [SerializeField]
    private UISubViewPrefab friendIcon;

    [SerializeField]
    private UISubViewPrefab plusIcon;

    [SerializeField]
    private UISubViewPrefab questionIcon;

    [SerializeField]
    private UISubViewPrefab characterIcon;

    public void SetSkillLvUpIcon(bool enable)
    {
        this.skillLvUpIcon.Instance.SetActive(enable);
    }

    public void SetFriendIcon(bool enable)
    {
        this.friendIcon.Instance.SetActive(enable);
    }

    public void SetFriendName(string name)
    {
        // Assumes the friend badge's first child carries the text mesh; the name is shown with a
        // fixed suffix appended.
        this.friendIcon.Instance.transform.GetChild(0).GetComponent<tk2dTextMesh>().text = name + "^0さん";
    }

    public void SetPlusIcon(int plus)
    {
        // Zero or negative hides the badge, so SetPlusIcon(0) also means "off"; a value of 3 shows
        // "+3".
        if (plus > 0)
        {
            this.plusIcon.Instance.SetActive(true);
            this.plusIcon.Instance.GetComponent<tk2dTextMesh>().text = "+" + plus.ToString();
        }
        else
        {
            this.plusIcon.Instance.SetActive(false);
        }
    }

    public void SetQuestionIcon(bool enable)
    {
        this.questionIcon.Instance.SetActive(enable);
    }

    public void SetCharacterIcon(int monsterID)
    {
        this.characterIcon.Instance.GetComponent<MonsterIconAndTribeController>().SetMonster(monsterID);
    }

    public void DisableAllIcon()
    {
        this.SetSkillLvUpIcon(false);
        this.SetFriendIcon(false);
        this.SetPlusIcon(0);
        this.SetQuestionIcon(false);
    }
}
