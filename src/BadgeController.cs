/*
 * Shows a badge with a label, either a fixed "!" or a number, or hides it by deactivating its
 * object.
 */
using UnityEngine;

public class BadgeController : MonoBehaviour
{
    [SerializeField]
    private tk2dTextMesh text = null;

    public void Enable()
    {
        this.gameObject.SetActive(true);
        //! 1桁前提のデザイン
        this.text.text = "!";
    }

    public void Enable(int count)
    {
        this.gameObject.SetActive(true);
        // Keeps the label to two digits: a count of 150 shows "99".
        count = Mathf.Min(count, 99);
        this.text.text = count.ToString();
    }

    public void Disable()
    {
        this.gameObject.SetActive(false);
    }
}
