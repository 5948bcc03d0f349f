/*
 * Shows the bonus round number as text and replays animation 0 each time.
 */
using UnityEngine;

public class BonusRoundController : MonoBehaviour {
	[SerializeField]
	private AnimationPlayer animationPlayer;
	
	[SerializeField]
	private tk2dTextMesh roundText;
	
	public void SetRound(int round) {
		roundText.text = round.ToString();
		animationPlayer.RePlay(0);
	}
}
