/*
 * A single scrolling text item. Open fills its UILabel from a banner entry, and Move slides it
 * left each frame and reports whether it is still in view. OnDisppear stamps the entry's
 * last-shown time and destroys the object.
 */
using RALNEZO;

namespace RALNEZO
{
	public class Banner: UnityEngine.MonoBehaviour
	{
		public float floatPos = 0.0f;

		private UILabel label = null;
		private Content.Instance.Banner bannerInst = null;
		
		public float Width { get { return label.width; } }
		
		public void Open(Content.Instance.Banner _bannerInst)
		{
			bannerInst = _bannerInst;
			
			label = this.GetComponent<UILabel>();
			if(null == label) {
				label = this.gameObject.AddComponent<UILabel>();
			}
			
			label.text = bannerInst.stock.text;
		}
		
		public virtual bool Move(float speed, float clippingWidth)
		{
			UnityEngine.Vector3 cartridgePos = this.transform.localPosition;
			cartridgePos.x -= speed * UnityEngine.Time.deltaTime;
			label.transform.localPosition = cartridgePos;
			
			// It stays alive until its right edge passes -clippingWidth; with a width of 400 and a
			// label 300 wide, it ends once x drops below -700.
			if(cartridgePos.x + Width < -clippingWidth) {
				return false;
			}
			
			return true;
		}
		
		public virtual void OnDisppear(BannerControl control)
		{
			Content.Instance.Banner.Stock stock = bannerInst.stock;
			stock.lastSpotted = UnityEngine.Time.time;
			bannerInst.stock = stock;

			UnityEngine.Object.Destroy(this.gameObject);
		}
	}

} // end of namespace
