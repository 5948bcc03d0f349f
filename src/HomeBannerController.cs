/*
 * Fetches campaign banners from the server only when more than five minutes of game time have
 * passed since the last fetch. It then downloads their images one at a time in Update and pages
 * through the loaded ones on a timer. OnEnable decides whether to fetch, and OnSuccess rebuilds
 * the banner list after dropping duplicates and disabled campaigns. Update then creates one banner
 * object whenever isLoading is clear, adding it to the page view when the sprite arrives or
 * dropping it when loading fails. isChecking blocks a second fetch and all loading while a request
 * is in flight.
 */
using UnityEngine;
using System.Collections.Generic;
using Eclair;

public class HomeBannerController : MonoBehaviour {

	/// <summary>
	/// A banner with this jump value routes a tap to JumpFromBannerHandler with the banner's JumpId
	/// instead of selecting a tab.
	/// </summary>
	public const int InformationBannerIndex = 99;
	private const int BannerWidth = 600;
	private const int BannerHeight = 96;
	/// <summary>
	/// Seconds without a touch before the page view moves on automatically.
	/// </summary>
	private const float BannerChangeIntervalFromSec = 3.5f;
	private const int CheckIntervalFromSec = 5;
	private const int ReviewBannerIndex = 100; // バナーでレビューを開くときに使うジャンプ先のID

	[SerializeField]
	private UIPageViewController bannerPageView;

	[SerializeField]
	private GameObject homeBannerPrefab;

	public System.Action<int> JumpFromBannerHandler;

	private List<HomeBanner> homeBanner = new List<HomeBanner>();
	private long currentCheckTime;
	private long prevCheckTime;
	private bool isChecking;
	private int currentIndex;
	private bool isLoading;
	private float elapsedTime;

	/// <summary>
	/// Per-banner state. IsChallenged records that a load was started, so Update begins at most one
	/// load per entry until Clear resets it.
	/// </summary>
	private class HomeBanner {
		public bool IsChallenged;
		public GameObject BannerObject;
		public HomeBannerCellController BannerCell;
		public BannerLoader Loader;
		public tk2dBaseSprite Sprite;
		public int JumpTabIndex;
		public string Url;
		public int JumpId;

		/// <summary>
		/// The entry itself stays in the list, so after a disable and re-enable without a new
		/// fetch, Update loads each kept entry again.
		/// </summary>
		public void Clear() {
			IsChallenged = false;
			if(BannerObject != null) {
				if(Loader != null) {
					Loader.ClearLoadData();
				}
				Object.Destroy(BannerObject);
			}
		}
	}

	private void OnEnable() {
		// A fetch that is already in flight is not started again.
		if(this.isChecking) {
			return;
		}

		// バナーチェック
		this.currentCheckTime = AbstractManager<PlayerManager>.GetInstance().PlayerModel.GameTimeFromUnixTime;
		var currentDate = UnixTime.UnixTimeToDateTime(this.currentCheckTime);
		var prevDate = UnixTime.UnixTimeToDateTime(this.prevCheckTime);
		var diffDate = currentDate - prevDate;
		// CheckIntervalFromSec * 60 gives 300 seconds. prevCheckTime starts at 0, so the first
		// enable fetches, while re-enabling four minutes after a fetch does not.
		var checkInterval = System.TimeSpan.FromSeconds(CheckIntervalFromSec * 60);
		if(checkInterval < diffDate) {
			this.isChecking = true;
			this.prevCheckTime = this.currentCheckTime;
			UpdateHomeBanner();
		}

		this.bannerPageView.OnUpCellHandler = this.OnUpBanner;
	}

	public void Clear() {
		bannerPageView.RemoveAll();
		foreach(var h in homeBanner) {
			h.Clear();
		}
		this.isChecking = false;
	}

	private void OnDisable() {
		// Stopping coroutines abandons any download in progress whose callback would have cleared
		// isLoading. It is reset here by hand so that Update can start loads again.
		StopAllCoroutines();
		this.isLoading = false;
		Clear();
	}

	private void OnUpBanner(UIScrollCellController cell) {
		// Taps are ignored when the page index falls outside the banner list.
		if(this.bannerPageView.PageIndex < 0 || this.homeBanner.Count <= this.bannerPageView.PageIndex) {
			return;
		}
		var index = this.homeBanner[this.bannerPageView.PageIndex].JumpTabIndex;
		if(index == ReviewBannerIndex) {
			// The review banner runs the review client with an empty jump callback and stops
			// there.
			var userReview = new UserReviewClient((int jumpId)=> {
			});
			userReview.Run();
			return;
		}
		else if(index == InformationBannerIndex) {
			if(JumpFromBannerHandler != null) {
				JumpFromBannerHandler(this.homeBanner[this.bannerPageView.PageIndex].JumpId);
			}
		} else {
			// Any other value is used as a main tab index.
			AbstractManager<TitleManager>.GetInstance().MainTabController.Select(index);
		}
	}

	private void UpdateHomeBanner() {
		var connection = new ConnectionClient();
		var post = new GetCampaignBannerPost();

		connection.OnSuccessEvent = OnSuccess;
		// A cancelled request only clears isChecking. prevCheckTime was already advanced in
		// OnEnable, so the next fetch waits for the full interval.
		connection.OnRetryEvent = UpdateHomeBanner;
		connection.IsDontRetry = true;
		connection.DontCheckMasterVersion = true;
		connection.AllowFailure = true;
		connection.OnCancelEvent = OnCancelEvent;
		post.OnReceivedResponseEvent = connection.OnReceivedPostResult;
		connection.WWWPost(post, post);
	}

	private void OnSuccess(WWWReceivedBaseModel r) {
		var res = r as GetCampaignBannerReceived;
		// Current banner objects are destroyed before the list is replaced. isChecking is cleared
		// only at the end, which lets Update begin loading.
		Clear();
		this.homeBanner.Clear();
		foreach(var m in res.Banners) {
			// homeBanner was just emptied, so this only drops URLs repeated within this response.
			if(ExistsBanner(m.BannerUrl)) {
				continue;
			}
			if(!EnableBanner(m)) {
				continue;
			}
			var h = new HomeBanner();
			h.Url = m.BannerUrl;
			h.JumpTabIndex = m.JumpTabIndex;
			h.JumpId = m.JumpId;
			this.homeBanner.Add(h);
		}
		this.isChecking = false;
	}

	private void OnCancelEvent() {
		this.isChecking = false;
	}

	private bool ExistsBanner(string url) {
		foreach(var h in homeBanner) {
			if(h.Url == url) {
				return true;
			}
		}
		return false;
	}

	private bool EnableBanner(GetCampaignBannerReceived.Banner banner) {
		if(!CheckCampaignTargetEnabled(banner)) {
			return false;
		}
		if(!CheckStoreCampaignEnabled(banner)) {
			return false;
		}
		return true;
	}

	private bool CheckCampaignTargetEnabled(GetCampaignBannerReceived.Banner banner) {
		// A zero id skips the campaign condition and passes; CheckStoreCampaignEnabled treats its
		// id the same way.
		if(banner.CampaignTargetMastersId == 0) {
			return true;
		}
		return AbstractManager<PlayerManager>.GetInstance().OtherMasters.CheckCampaignEnabled(banner.CampaignTargetMastersId);
	}

	private bool CheckStoreCampaignEnabled(GetCampaignBannerReceived.Banner banner) {
		if(banner.StoreCampaignMastersId == 0) {
			return true;
		}
		return AbstractManager<PlayerManager>.GetInstance().PlayerModel.StoreCampaignIds.Contains(banner.StoreCampaignMastersId);
	}

	private void Update() {
		// No loading and no auto-paging while a fetch is in flight.
		if(this.isChecking) {
			return;
		}
		if(!this.isLoading) {
			foreach(var h in this.homeBanner) {
				// Local copy captured by the load callback below.
				var b = h;
				// Picks the first entry with no object and no earlier attempt. Together with
				// isLoading and the break, this keeps downloads strictly one at a time.
				if(b.BannerObject == null && b.IsChallenged == false) {
					b.IsChallenged = true;
					b.BannerObject = Instantiate(homeBannerPrefab) as GameObject;
					b.BannerObject.AdoptedChild(this.gameObject);
					b.BannerCell = b.BannerObject.GetComponent<HomeBannerCellController>();
					b.Loader = b.BannerObject.AddComponent<BannerLoader>();
					this.isLoading = true;
					StartCoroutine(b.Loader.Load(b.Url, BannerWidth, BannerHeight, (s)=>{
						if(s != null) {
							b.Sprite = s;
							this.bannerPageView.AddCell(b.BannerCell);
							b.Sprite.gameObject.AdoptedChild(b.BannerCell.gameObject);
							b.Sprite.scale = new Vector2(0.8f, 0.8f);
							b.Sprite.gameObject.ChangeLayer(this.bannerPageView.gameObject.layer);
						} else {
							b.Loader.ClearLoadData();
							Destroy(b.BannerObject);
							this.homeBanner.Remove(b);
						}
						// Clearing isLoading in either outcome lets a later Update start the next
						// banner.
						isLoading = false;
					}, 0.5f, 0.5f));
					break;
				}
			}
		}
		var cellCount = this.bannerPageView.GetCellCount();
		// Auto-paging runs only with two or more cells, and any held or new press resets the
		// timer.
		if(1 < cellCount) {
			var down = Input.GetMouseButton(0) || Input.GetMouseButtonDown(0);
			if(down) {
				this.elapsedTime = 0.0f;
				return;
			}
			this.elapsedTime += Time.deltaTime;
			if(BannerChangeIntervalFromSec < this.elapsedTime) {
				// On the last page it scrolls backward by the cell count, for example -3 with
				// three cells on page 2; otherwise it moves forward one page.
				if(cellCount - 1 <= this.bannerPageView.PageIndex) {
					this.bannerPageView.AutoScroll(-cellCount);
				} else {
					this.bannerPageView.AutoScroll(1);
				}
				this.elapsedTime = 0.0f;
			}
		}
	}
}
