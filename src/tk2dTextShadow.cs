/*
 * Copies sourceText's text onto this object's text mesh on enable, every frame in edit mode too,
 * and from the context menu.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(tk2dTextMesh))]
public class tk2dTextShadow : MonoBehaviour
{
	[SerializeField] tk2dTextMesh sourceText;

	tk2dTextMesh thisText;

	void Awake()
	{
		thisText = GetComponent<tk2dTextMesh>();
	}
	
	void OnEnable ()
	{
		UpdateText();
	}

	void Update ()
	{
		UpdateText();
	}
	
	[ContextMenu("Update")]
	public void UpdateText()
	{
		// sourceText must be assigned. Comparing first means the text is assigned only when it
		// actually differs.
		if(thisText.text != sourceText.text)
		{
			thisText.text = sourceText.text;
		}
	}
}
