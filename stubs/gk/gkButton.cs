// Stand-in for the gk toolkit (not the toolkit itself): a touch button raising onDown when pressed.
using UnityEngine;

public class gkButton : MonoBehaviour
{
	public System.Action onDown;

	// Host side: the user presses the button. An inactive or disabled button ignores it and gives false.
	public bool Press()
	{
		if (isActiveAndEnabled == false)
			return false;
		if (onDown != null)
			onDown();
		return true;
	}
}
