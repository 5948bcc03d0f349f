/*
 * Shows a combo count and its multiplier text on tk2d text meshes. The display hides itself when
 * the combo is zero and replays one of two animations depending on whether the combo is below ten.
 */
using UnityEngine;

public class ChuckerComboController : MonoBehaviour
{
    [SerializeField]
    private AnimationPlayer animationPlayer;
    [SerializeField]
    private tk2dTextMesh comboText;

    [SerializeField]
    private tk2dTextMesh magnification;

    void Awake()
    {
        comboText.text = "0";
        gameObject.SetActive(false);
        magnification.text = string.Empty;
    }
    public void SetCombo(int combo)
    {
        if(combo == 0)
        {
            gameObject.SetActive(false);
            magnification.text = string.Empty;
        }
        else
        {
            gameObject.SetActive(true);
        }
        magnification.text = CalcMagnification(combo);
        
        comboText.text = combo.ToString();

		// Clip 0 replays for combos below 10 and clip 1 from 10 upward.
		if(combo < 10)
		{
			animationPlayer.RePlay(0);
		}
		else
		{
			animationPlayer.RePlay(1);
		}
    }

    private string CalcMagnification(int combo)
    {
        // Each combo step adds 0.5: combo 1 gives x1.0 and combo 4 gives 1 + 3 * 0.5 = x2.5. The
        // format always shows one decimal place.
        float magnification = 1 + (combo - 1) * 0.5f;
        return string.Format("x{0:0.0}", magnification);
    }
}
