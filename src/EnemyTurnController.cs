/*
 * Shows an enemy's turn count as plain digits on a text mesh.
 */
using UnityEngine;

public class EnemyTurnController : MonoBehaviour
{
	[SerializeField]
	private tk2dTextMesh turnText;

	public void SetTurnCount(int turnCount)
	{
		this.turnText.text = turnCount.ToString();
	}
}
