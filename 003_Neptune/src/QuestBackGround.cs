/*
 * An empty component: its constructor, Start and Update do nothing.
 */
using UnityEngine;

public class QuestBackGround : MonoBehaviour {

	public QuestBackGround ()
	{
	}

	void Start ()
	{
		
	}
	

	void Update ()
	{
		
	}
}
