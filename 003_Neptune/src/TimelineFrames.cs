/*
 * Every frame, finds the object named SceneLabel and copies the string last passed to s into its
 * UILabel text.
 */
using UnityEngine;

public class TimelineFrames : MonoBehaviour
{
	private string SceneLabelStr;
	
	void Update()
	{
		GameObject SceneLabel = GameObject.Find("SceneLabel");
		UILabel label = SceneLabel.GetComponent("UILabel") as UILabel;
		if(label != null)
		{
			label.text = SceneLabelStr;
		}
	}
	
	public void s(string value)
	{
		SceneLabelStr = value;
	}
}
