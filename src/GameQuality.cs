/*
 * Two-button quality toggle: a click on the low button sets low quality, any other click sets
 * high, and the choice is saved in PlayerPrefs under GameQuality. UpdateUI shows only the mark
 * matching GameStartingInfo.quality.
 */
using UnityEngine;

namespace RALNEZO
{
	public class GameQuality : MonoBehaviour
	{
		public GameObject lowBtn;
		public GameObject highBtn;

		public GameObject lowMark;
		public GameObject highMark;

		void Awake()
		{
			Evaluation.ASSERT(lowBtn);
			Evaluation.ASSERT(highBtn);

			Evaluation.ASSERT(lowMark);
			Evaluation.ASSERT(highBtn);

			UIEventListener.Get(lowBtn).onClick += new UIEventListener.VoidDelegate(OnClick);
			UIEventListener.Get(highBtn).onClick += new UIEventListener.VoidDelegate(OnClick);
		}

		void Start()
		{
			UpdateUI();
		}

		void OnDestroy()
		{
			// A fresh delegate to the same method compares equal, so this removes the handler
			// added in Awake.
			if( null != lowBtn )	UIEventListener.Get(lowBtn).onClick -= new UIEventListener.VoidDelegate(OnClick);
			if( null != highBtn )	UIEventListener.Get(highBtn).onClick -= new UIEventListener.VoidDelegate(OnClick);
		}

		public void OnClick( GameObject go )
		{
			if( go.GetInstanceID() == lowBtn.GetInstanceID() )
			{
				GameStartingInfo.quality = Define.Quality.Low;
				PlayerPrefs.SetString("GameQuality", "LOW");
				// Save writes the preference to disk now rather than when the application quits.
				PlayerPrefs.Save();
			}
			else
			{
				GameStartingInfo.quality = Define.Quality.High;
				PlayerPrefs.SetString("GameQuality", "HIGH");
				PlayerPrefs.Save();
			}

			UpdateUI();
		}

		public void UpdateUI()
		{
			Dev.Log.Warning(string.Format("quality : {0}", GameStartingInfo.quality));

			highMark.SetActive( GameStartingInfo.quality == Define.Quality.High );
			lowMark.SetActive( GameStartingInfo.quality == Define.Quality.Low );
		}
	}
}
