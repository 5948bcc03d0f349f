/*
 * Fills one scroll cell with a text description and an attribute icon chosen from an integer type.
 */
using UnityEngine;

public class AttributeDescriptionController : UIScrollCellController
{
	[SerializeField] FieldAttributeIconController	icon		= null;
	[SerializeField] tk2dTextMesh					description	= null;

	public	void SetDescription(string _description)
	{
		if (_description.Contains("$"))
		{
		}
		else
		{
			description.text = _description;
		}
	}

	public void SetAttributeIcon(int type)
	{
		icon.SetAttribute(type);
	}
}
