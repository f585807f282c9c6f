/*
 * Traces each Unity lifecycle callback through StackViewer and draws a GameStart button that loads
 * the main scene.
 */
using UnityEngine;

namespace RALNEZO
{
	public class TitleInterface : MonoBehaviour
	{
		// Use this for initialization
		void Awake()
		{
			StackViewer.Trace();
		}

		void Start()
		{
			StackViewer.Trace();
		}

		void OnEnable()
		{
			StackViewer.Trace();
		}

		void OnDisable()
		{
			StackViewer.Trace();
		}

		void OnDestroy()
		{
			StackViewer.Trace();
		}
		
		// Update is called once per frame
		void Update()
		{
		}

		void OnLevelWasLoaded(int scene)
		{
			StackViewer.Trace();
		}

		void OnGUI()
		{
			float w = Screen.width * 0.2f;
			float h = Screen.height * 0.2f;
			// The button is one fifth of the screen in each direction and is centred; on 1920x1080
			// it is 384x216 at (768, 432).
			Rect r = new Rect(Screen.width * 0.5f - w * 0.5f, Screen.height * 0.5f - h * 0.5f, w, h);
			if(GUI.Button(r, "GameStart")) {
				Application.LoadLevel("main");
			}
		}
	}
}
