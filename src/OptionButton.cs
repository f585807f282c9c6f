using UnityEngine;

namespace RALNEZO
{
	/// <summary>
	/// A button of the options view: raises OptionButtonEvent with its action, as LobbyButton does
	/// for the lobby. The volume buttons start their slider at the value kept under the GameSetting
	/// key that SoundManager reads at start, then send its value and keep it there.
	/// </summary>
	public class OptionButton : MonoBehaviour
	{
		public Define.OptionAction action;
		public UISlider slider;

		void Awake()
		{
			Evaluation.ASSERT( Define.OptionAction.None != action, gameObject.name );
			if( null != slider && ( Define.OptionAction.SFXVolume == action || Define.OptionAction.BGMVolume == action ) )
			{
				slider.value = PlayerPrefs.GetFloat( Define.OptionAction.SFXVolume == action ? "GameSetting.SFX" : "GameSetting.BGM", 1 );
			}
		}

		public void OnClick()
		{
			OptionButtonEvent evt = OptionButtonEvent.Instance();

			evt.action = action;
			if( null != slider )
			{
				evt.value = slider.value;
			}
			if( Define.OptionAction.SFXVolume == action )
			{
				PlayerPrefs.SetFloat("GameSetting.SFX", evt.value);
				PlayerPrefs.Save();
			}
			else if( Define.OptionAction.BGMVolume == action )
			{
				PlayerPrefs.SetFloat("GameSetting.BGM", evt.value);
				PlayerPrefs.Save();
			}
			evt.Execute();
			// The options view has no script of its own that would close it on ClosePanel: the button closes the view it is on.
			if( Define.OptionAction.ClosePanel == action )
			{
				NGUITools.FindInParents<DCPanel>(gameObject).Close();
			}
		}
	}
}
