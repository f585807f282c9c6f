using UnityEngine;

namespace RALNEZO {
	/// <summary> 
	/// Vertical ScrollView for social information
	/// </summary>
	public class VerticalScrollView : UIScrollView {
	}
}
