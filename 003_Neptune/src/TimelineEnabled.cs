/*
 * Switches a sepia tone or noise image effect on or off on a scene object looked up by _objectName
 * at each call, logging the new state or a missing component.
 */
using UnityEngine;


public class TimelineEnabled : MonoBehaviour {
    public string _objectName;
    SepiaToneEffect sepiaTone;
    NoiseEffect noiseEffect;


    public void enabledSepiaTone (bool value)
    {
        GameObject go = GameObject.Find(_objectName);
        // The object is found again on every call; when the component is missing, the call only
        // logs.
        sepiaTone = go.GetComponent<SepiaToneEffect>();
        if (sepiaTone != null)
        {
			LogHelper.Log("sepiaTone : " + value);
            sepiaTone.enabled = value;
        }
		else
		{
			LogHelper.Log("sepiaTone : NULL");
		}
    }
    
    public void enabledNoiseEffect (bool value)
    {
        GameObject go = GameObject.Find(_objectName);
        noiseEffect = go.GetComponent<NoiseEffect>();
        if (noiseEffect != null)
        {
			LogHelper.Log("noiseEffect : " + value);
            noiseEffect.enabled = value;
        }
		else
		{
			LogHelper.Log("noiseEffect : NULL");
		}
    }
}
