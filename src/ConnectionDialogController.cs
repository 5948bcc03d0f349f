/*
 * Shows connection progress as a gauge and a percentage label; enabling the dialog resets it to
 * zero and hides the gauge until the next SetProgress call.
 */
using UnityEngine;

public class ConnectionDialogController : DialogController
{
	[SerializeField] private GaugeController progressGauge;
	[SerializeField] private tk2dTextMesh progressText;

	
	private void OnEnable()
	{
		SetProgress(0, 1);
		progressGauge.gameObject.SetActive(false);
	}
	
	public void SetProgress(int now, int max)
	{
		progressGauge.gameObject.SetActive(true);
		if(progressGauge != null)
		{
			progressGauge.SetGaugeValue(now, max);
		}
		
		if(progressText != null)
		{
			// The label shows now itself with a percent sign, and max only scales the gauge, so
			// SetProgress(30, 200) reads "30%".
			progressText.text = string.Format("{0}%", now);	
		}
	}
}
