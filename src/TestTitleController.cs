/*
 * On Start, runs a black FadeOut with 0.1f and shows homeController in its completion callback.
 */
using UnityEngine;

public class TestTitleController : MonoBehaviour
{
	[SerializeField]
	private HomeController homeController;

	void Start()
	{
		AbstractManager<FadeManager>.GetInstance().FadeOut(Color.black, 0.1f, () => {
			homeController.Show(null);
		});
	}

	void Update()
	{
	}
}
