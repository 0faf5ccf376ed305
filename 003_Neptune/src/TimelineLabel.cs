/*
 * Offers l as a timeline event target; its body is empty, so calls change nothing.
 */
using UnityEngine;

public class TimelineLabel : MonoBehaviour
{
	public void l(string label)
	{
	}
}
