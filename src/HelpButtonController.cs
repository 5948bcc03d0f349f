/*
 * Help button. Awake instantiates the help prefab once, parents it under this object and
 * deactivates it. Each button release plays the decide sound and passes the prefab's
 * PrefabContainer to the tutorial dialog.
 */
using UnityEngine;

[RequireComponent(typeof(tk2dButtonPhysics2D))]
public class HelpButtonController : MonoBehaviour {

	[SerializeField]
	private GameObject helpContainer;

	private tk2dButtonPhysics2D button;
	private GameObject helpInstance;
	private PrefabContainer container;

	private void Awake() {
		button = GetComponent<tk2dButtonPhysics2D>();
		button.ButtonUpEvent += ButtonUp;
		helpInstance = Instantiate(helpContainer) as GameObject;
		container = helpInstance.GetComponent<PrefabContainer>();
		helpInstance.AdoptedChild(gameObject);
		helpInstance.SetActive(false);
	}

	public void ButtonUp(tk2dButtonPhysics2D button) {
		AbstractManager<SoundManager>.GetInstance().PlayDecide();
		AbstractManager<DialogManager>.GetInstance().ShowTutorialDialog(container, null);
	}
}
