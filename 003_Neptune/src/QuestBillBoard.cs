/*
 * Turns the object toward targetCamera's position, every frame when alwaysUpdate is set or
 * otherwise whenever SetFront is called; with no camera nothing happens.
 */
using UnityEngine;

public class QuestBillBoard : MonoBehaviour {

	public Camera targetCamera;
	public bool alwaysUpdate = false;

	public QuestBillBoard ()
	{
	}

	void Start ()
	{
		
	}


	void Update ()
	{
		if (alwaysUpdate)
		{
			SetFront ();
		}
	}

	public void SetFront ()
	{
		if (targetCamera == null)
		{
			return;
		}

		transform.LookAt (targetCamera.transform.position);
	}
}
