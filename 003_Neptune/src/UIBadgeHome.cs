/*
 * Home badge. Boot hides it for counts of zero or less; otherwise it shows the badge and sets the
 * toggle to true for counts below 100, filling the label only then.
 */
using UnityEngine;

public class UIBadgeHome : MonoBehaviour
{
	[SerializeField]
	private UICompositeToggle	badgeToggle;

	[SerializeField]
	private UILabel				label;

	private int num;

	public void Boot(int num)
	{
		if (num <= 0)
		{
			gameObject.SetActive(false);
		}
		else
		{
			gameObject.SetActive(true);
			badgeToggle.booleanValue = num < 100;
			if (badgeToggle.booleanValue)
			{
				label.text = num.ToString();
			}
		}
		this.num = num;
	}

	public bool IsEnable()
	{
		return num > 0;
	}

	public void SetActive(bool isActive)
	{
		// The badge cannot be shown while the stored count is zero or less.
		isActive = !IsEnable() ? false : isActive;
		gameObject.SetActive(isActive);
	}
}
