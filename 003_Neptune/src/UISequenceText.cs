/*
 * Cycles a label through a list of strings, switching every interval seconds and wrapping back to
 * the first; an empty list leaves the label unchanged.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class UISequenceText : MonoBehaviour {
	public System.Collections.Generic.List<string> sequenceText
		= new System.Collections.Generic.List<string>();

	public float interval = 1.0f;

	private UILabel _uiLabel = null;
	private UILabel uiLabel {
		get {
			if(_uiLabel == null) { _uiLabel = GetComponent<UILabel>(); }
			return _uiLabel;
		}
	}
	
	// Use this for initialization
	void Start () {
		if(sequenceText.Count == 0) { return; }
		currentId = 0;
		totalTime = 0.0f;
		uiLabel.text = sequenceText[currentId];
	}

	private float totalTime;

	private int currentId;
	
	// Update is called once per frame
	void Update () {
		if(sequenceText.Count == 0) { return; }
		totalTime += Time.deltaTime;
		// Example: interval 1, three strings and totalTime 4.2 give floor 4, and 4 % 3 = 1, so the
		// second string shows.
		var _id = Mathf.FloorToInt(totalTime / interval) % sequenceText.Count;
		if(currentId != _id) {
			currentId = _id;
			uiLabel.text = sequenceText[currentId];
		}
	}
}
