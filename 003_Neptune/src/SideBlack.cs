/*
 * Turns on both side objects as soon as the component starts.
 */
using UnityEngine;

public class SideBlack : MonoBehaviour {

	public GameObject m_SideR;
	public GameObject m_SideL;
	
	// Use this for initialization
	void Start () {
		m_SideR.SetActive(true);
		m_SideL.SetActive(true);
	}
}
