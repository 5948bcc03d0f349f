/*
 * Exposes three parameterless methods, each playing one non-looping effect through the shared
 * SoundManager; PlayClose uses the same effect that BonusGameController.Close plays.
 */
using UnityEngine;

public class BonusSoundController : MonoBehaviour
{
	//呼び出した時にアニメーションに仕込んだサウンドを流す
	public void PlayKeySet()
	{
		
		AbstractManager<SoundManager>.GetInstance().PlaySE(SoundManager.eSETable.SE_PM_014b, false);
	}

	//呼び出した時にアニメーションに仕込んだサウンドを流す
	public void PlayOpen()
	{
		AbstractManager<SoundManager>.GetInstance().PlaySE(SoundManager.eSETable.SE1265, false);
	}

	//呼び出した時にアニメーションに仕込んだサウンドを流す
	public void PlayClose()
	{
		AbstractManager<SoundManager>.GetInstance().PlaySE(SoundManager.eSETable.SE0469, false);
	}
}
