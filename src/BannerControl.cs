/*
 * Runs a scrolling text ticker: each frame it either moves the one live Banner clone or, with none
 * live, checks the head of the banner queue and spawns a clone once that entry's interval has
 * passed since it last scrolled off. Spawning fades the background in, and a banner leaving the
 * area fades it out.
 */
namespace RALNEZO
{
	public class BannerControl : UnityEngine.MonoBehaviour
	{
		public float speed = 100.0f;
		
		public UISprite bg = null;
		public UILabel template = null;
		
		private Banner bannerWidget = null;
		private float areaWidth = 0.0f;
		
		private TweenAlpha tween = null;
		private float bgDefalutAlpha = 1.0f;
		
		private void Start()
		{
			tween = GetComponent<TweenAlpha>();

			// bg is always taken from this GameObject, and its alpha and width are read before the
			// tween first runs.
			bg = GetComponent<UISprite>();
			Evaluation.ASSERT(null != bg);
			Evaluation.ASSERT(null != template);
			Evaluation.ASSERT(null != tween);
			template.gameObject.SetActive(false);

			bgDefalutAlpha = bg.color.a;
			areaWidth = bg.width;

			tween.enabled = false;
		}
		
		private void Update()
		{
			if(null != bannerWidget) {
				UpdateBanner();
			} else {
				TryScraptNewOne();
			}
		}

		private void TryScraptNewOne()
		{
			Evaluation.ASSERT(null == bannerWidget);

			var banner = Content.Instance.Bag.Banner.Inst.Peek();
			if(banner == null) {
				return;
			}

			var lastSpotted = banner.stock.lastSpotted;
			var interval = banner.stock.intervalSec;

			// Only the head of the queue is checked: with lastSpotted 100 and intervalSec 30,
			// nothing spawns before Time.time reaches 130.
			if(UnityEngine.Time.time < lastSpotted + interval) {
				return;
			}

			Create(banner);
			Show();
		}

		private void Create(Content.Instance.Banner bannerInst)
		{
			Content.Instance.Banner banner = Content.Instance.Bag.Banner.Inst.Pop();

			// Looping banners are re-queued, and the others leave the queue after this showing.
			if(bannerInst.stock.loop) {
				Content.Instance.Bag.Banner.Inst.AddAndSort(banner);
			}

			UnityEngine.GameObject m = NGUITools.AddChild(template.transform.parent.gameObject, template.gameObject);
			Banner b = m.AddComponent<Banner>();
			b.Open(bannerInst);
			
			bannerWidget = b;
			
			UnityEngine.Vector3 pos = m.transform.localPosition;
			// Clones start at x = areaWidth, and Banner.Move ends them once they pass -areaWidth.
			pos.x = areaWidth;
			pos.y = template.transform.localPosition.y;
			m.transform.localPosition = pos;

			m.SetActive(true);
		} // end of Create

		private void UpdateBanner()
		{
			if(null == bannerWidget) {
				return;
			}
			
			bool alive = bannerWidget.Move(speed, areaWidth);
			if(false == alive) {
				bannerWidget.OnDisppear(this);
				bannerWidget = null;
				Hide();
			}
		}
		
		private void Show()
		{
			tween.from = 0.0f;
			tween.to = bgDefalutAlpha;
			tween.ResetToBeginning();
			tween.PlayForward();
		}
		
		private void Hide()
		{
			tween.from = bgDefalutAlpha;
			tween.to = 0.0f;
			tween.ResetToBeginning();
			tween.PlayForward();
		}
	}
} // end of namespace
