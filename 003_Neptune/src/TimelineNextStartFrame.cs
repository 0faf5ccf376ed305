/*
 * Forwards next-track choices from timeline events to the AnimatorTakeOpening component on
 * Take_Opening, which is found once in Start. Each call is ignored when that object was not found.
 * The shorter SetNextTrack overloads fill unused slots with string.Empty and 0, so all of them end
 * in the six-argument form.
 */
using UnityEngine;

public class TimelineNextStartFrame : MonoBehaviour
{
	private GameObject TakeOpening;

	void Start()
	{
		TakeOpening = GameObject.Find("Take_Opening");
	}

	public void SetYesNoNextTrack(string trackNameYes, int frameYes, string trackNameNo, int frameNo)
	{
		// There is no retry here: an object created after Start is never picked up.
		if(TakeOpening == null) return;

		AnimatorTakeOpening script = TakeOpening.GetComponent<AnimatorTakeOpening>();
		script.SetYesNoNextTrack(trackNameYes, frameYes, trackNameNo, frameNo);
	}
	
	public void SetNextTrack(string trackName, int frame)
	{
		if(TakeOpening == null) return;
		
		AnimatorTakeOpening script = TakeOpening.GetComponent<AnimatorTakeOpening>();
		script.SetNextTrack(trackName, frame, string.Empty, 0, string.Empty, 0);
	}
	
	public void SetNextTrack(string trackName1, int frame1, string trackName2, int frame2)
	{
		if(TakeOpening == null) return;
		
		AnimatorTakeOpening script = TakeOpening.GetComponent<AnimatorTakeOpening>();
		script.SetNextTrack(trackName1, frame1, trackName2, frame2, string.Empty, 0);
	}
	
	public void SetNextTrack(string trackName1, int frame1, string trackName2, int frame2, string trackName3, int frame3)
	{
		if(TakeOpening == null) return;
		
		AnimatorTakeOpening script = TakeOpening.GetComponent<AnimatorTakeOpening>();
		script.SetNextTrack(trackName1, frame1, trackName2, frame2, trackName3, frame3);
	}
}
