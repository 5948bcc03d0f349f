using UnityEngine;

/// <summary>
/// One line of a dungeon's entry-limit description on the sortie screen.
/// </summary>
public class LimitDescriptionController : UIScrollCellController
{
	[SerializeField] tk2dTextMesh					description	= null;

	public	void SetDescription(string _description)
	{
		description.text = _description;
	}
}
