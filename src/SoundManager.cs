/*
 * Plays sound effects and background music for the game through one manager instance. Awake
 * creates the BGM AudioSource and starts a coroutine that loads each effect from Resources into
 * its own AudioSource, keyed by eSETable in seList. A BGM change goes through PlayBGM, which
 * either loads the new track at once or first fades the current one out, and Play records the
 * track in playingBGM only once playback starts. The enabled switches and the volumes are read
 * again each time a sound starts, through bgmFactor and seFactor, so a change reaches an effect
 * only on its next PlaySE call.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// サウンドの再生を行うマネージャークラス
/// </summary>
public class SoundManager : AbstractManager<SoundManager>
{
	/// <summary>
	/// サウンドの種類
	/// </summary>
	public enum eSETable{
		/// <summary>
		/// Start lies below SE_PM_001, where loading begins, so it never gets an AudioSource and
		/// PlaySE ignores it. Count ends the loading loop and the range that PlaySE(int) accepts.
		/// </summary>
		Start
		, SE_PM_001
		, SE_PM_002
		, SE_PM_003
		, SE_PM_004
		, SE_PM_005
		, SE1218
		, SE1307
		, SE1204
		, SE1215
		, SE1260
		, SE1247
		, SE1222
		, SE1121
		, SE1127
		, SE1259
		, SE1020
		, JIN_PM_01
		, JIN_PM_02
		, SE0469
		, SE0955
		, SE0956
		, SE0963
		, SE0964
		, SE1202
		, SE1203
		, SE1206
		, SE1207
		, SE1208
		, SE1213
		, SE1216
		, SE1217
		, SE1229
		, SE1231
		, SE1233
		, SE1234
		, SE1235
		, SE1236
		, SE1237
		, SE1238
		, SE1241
		, SE1256
		, SE1257
		, SE1265
		, SE1275
		, SE1312
		, SE1313
		, SE1360
		, SE1387
		, SE_PM_006b
		, SE_PM_006c
		, SE_PM_006d
		, SE_PM_006e
		, SE_PM_007
		, SE_PM_008
		, SE_PM_009
		, SE_PM_010
		, SE_PM_011
		, SE_PM_012
		, SE_PM_013a
		, SE_PM_013b
		, SE_PM_013c
		, SE_PM_013d
		, SE_PM_014a
		, SE_PM_014b
		, SE_PM_014c
		, SE_PM_015
		, SE_PM_015_50
		, SE_PM_016
		, SE_PM_017
		, SE_PM_018
		, SE_PM_019
		, SE_PM_020a
		, SE_PM_020b
		, SE_PM_021
		, SE_PM_022
		, JIN_PM_03
		, JIN_PM_04
		, JIN_PM_05
		, SE_PM_023
		, SE_PM_024
		, SE_ULTRA_001
		, SE_ULTRA_002
		, SE_ULTRA_003
		, Count
	};

	/// <summary>
	/// BGMの種類
	/// </summary>
	public enum eBGMTable{
		/// <summary>
		/// None is the starting value of playingBGM. GetGameBGMId depends on the order of the
		/// members, because it maps sound id n to the member at position n + 2.
		/// </summary>
		None

		, BGM_PM_01
		, BGM_PM_02
		, BGM_PM_03
		, BGM_PM_04
		, BGM_PM_05
		, BGM_PM_06a
		, BGM_PM_06c
		, BGM_PM_07
		, BGM_Download
		, BGM_PM_12
		, BGM_PM_13
		, BGM_PM_16
		, BGM_PM_17
		, BGM_PM_11
		, BGM_PM_14
		, BGM_PM_15
		, BGM_PM_06
	};

	/// <summary>
	/// BGMのフェードアウトに使用時間
	/// </summary>
	private const float BGMFadeTime = 0.5f;

	private GameObject soundPlayer = null;
	private GameObject bgmPlayer = null;

	private Dictionary<eSETable, AudioSource> seList = null;
	private AudioSource bgmSource = null;

	private eBGMTable playingBGM = eBGMTable.None;

	private bool bgmEnabled = true;
	private bool seEnabled = true;

	private float bgmVolume = 0.2f;
	private float seVolume = 0.36f;

	/// <summary>
	/// BGMスイッチ
	/// </summary>
	public bool BGMEnabled
	{
		get { return this.bgmEnabled; }
		set
		{
			bool wasEnabled = this.bgmEnabled;
			this.bgmEnabled = value;

			if( this.bgmSource != null )
			{
				if( this.bgmEnabled == true )
				{
					// PlayBGM returns early when playingBGM already equals the argument, so
					// playingBGM is cleared first when switching back on, to restart the same track.
					var bgm = this.playingBGM;
					if( wasEnabled == false ) this.playingBGM = eBGMTable.None;
					this.PlayBGM(bgm);
				}
				else
				{
					this.StopBGM();
				}
			}
		}
	}
	public bool SEEnabled
	{
		get { return this.seEnabled; }
		set
		{
			this.seEnabled = value;
		}
	}
	public float BGMVolume
	{
		get { return this.bgmVolume; }
		set
		{
			this.bgmVolume = value;
		}
	}
	public float SEVolume
	{
		get { return this.seVolume; }
		set
		{
			this.seVolume = value;
		}
	}

	/// <summary>
	/// 流しているBGMを取得
	/// </summary>
	public eBGMTable PlayingBGM
	{
		get { return this.playingBGM; }
	}

	/// <summary>
	/// Returns 1 or 0, so a volume multiplied by it is silenced while the switch is off and the
	/// stored volume is kept.
	/// </summary>
	private float bgmFactor
	{
		get {
			return this.bgmEnabled ? 1 : 0;
		}
	}

	private float seFactor
	{
		get {
			return this.seEnabled ? 1 : 0;
		}
	}

	/// <summary>
	/// 初期化
	/// </summary>
	private void Awake()
	{
		this.soundPlayer = new GameObject("SoundPlayer");
		this.soundPlayer.AdoptedChild(this.gameObject);

		this.bgmPlayer = new GameObject("BGMPlayer");
		this.bgmPlayer.AdoptedChild(this.gameObject);

		this.bgmSource = this.bgmPlayer.AddComponent<AudioSource>();
		
		this.LoadSE();
	}

	#region SE
	/// <summary>
	/// SEの初期化
	/// </summary>
	void LoadSE()
	{
		this.seList = new Dictionary<eSETable, AudioSource>();
		// seList exists before the coroutine starts. A PlaySE call made while loading is still
		// running finds a dictionary that is empty or partly filled and skips the missing key.
		this.StartCoroutine(this.LoadSETask());
	}

	/// <summary>
	/// SEのロードタスク
	/// </summary>
	IEnumerator LoadSETask()
	{
        string rootPath = "Sounds/SE/";
        // With a Pro license each clip loads asynchronously and the loop waits frame by frame;
        // otherwise Resources.Load blocks for each clip. Both branches build the same objects.
        if (Application.HasProLicense() == true)
        {
            for (var se = eSETable.SE_PM_001; se < eSETable.Count; se++)
            {
                // The path is the folder plus the enum name, for example SE_PM_003 loads
                // "Sounds/SE/SE_PM_003".
                var r = Resources.LoadAsync<AudioClip>(rootPath + se);

                while (r.isDone == false)
                {
                    yield return 0;
                }
                yield return r;

                var seObject = new GameObject(se.ToString());
                var source = seObject.AddComponent<AudioSource>();
                source.clip = r.asset as AudioClip;
                source.loop = false;
                source.volume = this.seVolume * this.seFactor;

                seObject.AdoptedChild(this.soundPlayer);

                this.seList.Add(se, source);
            }
        }
        else
        {
            for (var se = eSETable.SE_PM_001; se < eSETable.Count; se++)
            {
                var seObject = new GameObject(se.ToString());

                var source = seObject.AddComponent<AudioSource>();
                source.clip = Resources.Load(rootPath + se) as AudioClip;
                source.loop = false;
                source.volume = this.seVolume * this.seFactor;

                seObject.AdoptedChild(this.soundPlayer);

                this.seList.Add(se, source);
            }
        }
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}

	/// <summary>
	/// SE再生
	/// </summary>
	public void PlaySE(eSETable se, bool loop = false)
	{
		if (this.seList == null)
		{
			return;
		}

		if (this.seList.ContainsKey(se) == true)
		{
			// The volume is recomputed on every play, so SEVolume and SEEnabled apply here; with
			// SE disabled the clip still plays, at volume 0.
			this.seList[se].volume = this.seVolume * this.seFactor;
            this.seList[se].loop = loop;
			this.seList[se].Play();
		}
	}

	public void PlaySE(int seID)
	{
		// Only ids 1 through Count - 1 are accepted, so 0 (Start) and out-of-range values do
		// nothing. For example, seID 2 plays SE_PM_002.
		if (0 < seID && seID < (int)eSETable.Count)
		{
			var se = (eSETable)seID;
			this.PlaySE(se);
		}
	}

	/// <summary>
	/// SE停止
	/// </summary>
	public void StopSE(eSETable se)
	{
		if (this.seList == null)
		{
			return;
		}

		if (this.seList.ContainsKey(se) == true)
		{
			this.seList[se].volume = 0;
			this.seList[se].Stop();
		}
	}

	public void PlayDecide()
	{
		this.PlaySE(eSETable.SE_PM_001);
	}

	public void PlayCancel()
	{
		this.PlaySE(eSETable.SE_PM_002);
	}
	#endregion

	#region BGM
	/// <summary>
	/// BGM再生
	/// </summary>
	public void PlayBGM(eBGMTable bgm)
	{
		// A request for the track already recorded does nothing, so repeated calls for the same
		// track do not restart it.
		if (this.playingBGM == bgm)
		{
			return;
		}

		// With no clip or a silent source there is nothing to fade, so the track loads at once.
		// Otherwise ReloadBGM first fades out over BGMFadeTime.
		if (this.bgmSource.clip == null || this.bgmSource.volume.FloatEqual(0))
		{
			this.StartCoroutine(this.LoadBGM(bgm));
		}
		else
		{
			this.StartCoroutine(this.ReloadBGM(bgm));
		}
	}

	public void PlayBGM(AudioSource bgm)
	{
		if (this.playingBGM == eBGMTable.BGM_Download)
		{
			return;
		}

		if (this.bgmEnabled == false)
		{
			return;
		}

		if (this.bgmSource.clip == null || this.bgmSource.volume.FloatEqual(0))
		{
			// The downloaded clip plays directly, with no Resources load, and is recorded as
			// BGM_Download; LoadBGM and BGMFadeOut check for that value and leave the clip
			// unreleased.
			this.Play(bgm.clip, eBGMTable.BGM_Download);
		}
		else
		{
			this.StartCoroutine(this.ReloadBGM(bgm.clip));
		}
	}

	private void Play(AudioClip source, eBGMTable playingId)
	{
		this.bgmSource.Stop();

		this.bgmSource.clip = source;
		this.bgmSource.gameObject.SetActive(true);

		this.bgmSource.loop = true;
		this.bgmSource.volume = this.bgmVolume * this.bgmFactor;
		this.bgmSource.Play();

		this.playingBGM = playingId;
	}

	/// <summary>
	/// BGM停止
	/// </summary>
	public void StopBGM()
	{
		if (this.bgmSource != null)
		{
			this.StartCoroutine(this.BGMFadeOut());
		}
	}

	/// <summary>
	/// BGMのロード
	/// </summary>
	IEnumerator LoadBGM(eBGMTable bgm)
	{
		// The previous Resources clip is stopped and released before the next one loads; a
		// downloaded clip is left alone.
		if (this.bgmSource.clip != null && this.playingBGM != eBGMTable.BGM_Download)
		{
			this.bgmSource.Stop();
            Resources.UnloadAsset(this.bgmSource.clip);
		}

		// While BGM is disabled nothing is loaded or played, and playingBGM keeps its old value.
		if (this.bgmEnabled == true)
		{
			yield return 0;

			if (Application.HasProLicense() == true)
			{
				var r = Resources.LoadAsync<AudioClip>("Sounds/BGM/" + bgm);

				while (r.isDone == false)
				{
					yield return 0;
				}
				yield return r;

				this.bgmSource.clip = r.asset as AudioClip;
			}
			else
			{
                this.bgmSource.clip = Resources.Load("Sounds/BGM/" + bgm) as AudioClip;
			}

			Resources.UnloadUnusedAssets();

			yield return 0;
			this.Play(this.bgmSource.clip, bgm);
		}
	}

	/// <summary>
	/// BGMの再ロード
	/// </summary>
	IEnumerator ReloadBGM(eBGMTable bgm)
	{
		// Waiting on the nested coroutine makes the fade finish before the load starts, so the old
		// clip is stopped before it is replaced.
		yield return this.StartCoroutine(this.BGMFadeOut());
		yield return this.StartCoroutine(this.LoadBGM(bgm));
	}

	IEnumerator ReloadBGM(AudioClip clip)
	{
		yield return this.StartCoroutine(this.BGMFadeOut());
		this.Play(clip, eBGMTable.BGM_Download);
	}

	/// <summary>
	/// BGMフェードアウトタスク
	/// </summary>
	IEnumerator BGMFadeOut()
	{
		// Example with bgmVolume 0.2, BGM enabled and 0.1 s frames: the volume steps through 0.2,
		// 0.16, 0.12, 0.08 and 0.04, then is set to 0 after about 0.5 s.
		this.bgmSource.volume = this.bgmVolume;
		var remainingTime = BGMFadeTime;

		while (0 < remainingTime)
		{
			this.bgmSource.volume = (remainingTime / BGMFadeTime) * this.bgmVolume * this.bgmFactor;
			remainingTime -= Time.deltaTime;
			yield return 0;
		}
		this.bgmSource.volume = 0;
		this.bgmSource.Stop();

		// Only clips loaded from Resources are released; a downloaded clip, taken from the
		// AudioSource passed to PlayBGM, is kept.
		if (this.bgmSource.clip != null && this.playingBGM != eBGMTable.BGM_Download)
		{
            Resources.UnloadAsset(this.bgmSource.clip);
		}
	}
	#endregion

	#region Extend Protocol

	/// <summary>
	/// Maps a game sound id to a BGM entry by position. An id of 0 or below gives BGM_PM_02, 1
	/// gives 3 (BGM_PM_03) and 5 gives 7 (BGM_PM_06c). No upper bound is checked.
	/// </summary>
	public static eBGMTable GetGameBGMId(int soundId)
	{
		if (soundId <= 0)
		{
			return eBGMTable.BGM_PM_02;
		}
		else
		{
			return (eBGMTable)(2 + soundId);
		}
	}

	#endregion
}
