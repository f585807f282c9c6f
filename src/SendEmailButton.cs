/*
 * Opens a mail composer addressed to mailTo on click, and does nothing when the address is null or
 * empty.
 */
using UnityEngine;

namespace RALNEZO
{
public class SendEmailButton : MonoBehaviour
{
	public string	mailTo;

	private void Awake()
	{
	}

	public void OnClick()
	{
		if (string.IsNullOrEmpty(mailTo))
			return;

		Application.OpenURL("mailto:"+mailTo);
	}
}

} // namespace DC
