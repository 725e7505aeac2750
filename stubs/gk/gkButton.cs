// Stand-in for the gk toolkit (not the toolkit itself): a touch button raising onDown when pressed.
using UnityEngine;

public class gkButton : MonoBehaviour
{
	public System.Action onDown;

	/// <summary>
	/// Host side: the user presses the button. An inactive or disabled button ignores the press and
	/// gives false.
	/// </summary>
	public bool Press()
	{
		if (isActiveAndEnabled == false)
		{
			return false;
		}
		if (onDown != null)
		{
			onDown();
		}
		return true;
	}
}
