/*
 * A component whose Start and Update are empty, so it adds no behavior.
 */
using UnityEngine;

public class UIPartsEmptyItem : MonoBehaviour
{
	void Start ()
    {
	}
	
	void Update ()
    {
	
	}
}
