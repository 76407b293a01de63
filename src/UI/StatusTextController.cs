/*
 * Shows one status line in a UI Text set in the inspector: errors in red, other messages in black,
 * each replacing the previous text.
 */
using UnityEngine;
using UnityEngine.UI;
namespace JalteNia.Assistant.UI
{
	public class StatusTextController : MonoBehaviour {
		[SerializeField] private Text statusText;
		public StatusTextController()
		{
		}

		public void DisplayError(string error)
		{
			statusText.color = Color.red;
			statusText.text = error;
		}
		public void DisplayMessage(string message)
		{
			statusText.color = Color.black;
			statusText.text = message;
		}
	}
}
