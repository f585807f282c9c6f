/*
 * Tags a test-mode toggle button with the option it controls.
 */
using System;

namespace RALNEZO
{
	public class TestModeToggleBtn : UnityEngine.MonoBehaviour
	{
		// dont change order
		public enum Type: int
		{
			/// <summary>
			/// Unity saves enum fields as integers, so these numbers must stay fixed for buttons
			/// already placed.
			/// </summary>
			None = 0,
			ServerRelease = 1,
			ServerBusiness = 2,
			ServerQATest = 3,
			ServerDEV = 4,
			Online = 5,
			EnableCoinShop = 6,
			EnableFirstNotice = 7,
			EnableGamePortal = 8,
			EnableGameLog = 9,
			EnableUSLanguage = 10,
		};

		public Type		type;
	}
} // end of namespace
