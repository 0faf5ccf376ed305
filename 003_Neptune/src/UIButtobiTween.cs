/*
 * Polls the static ButtobiFlg each frame: when it goes on, iTween moves the object over 0.5 s to a
 * point 2000 units beyond it, away from the world origin (downward if it sits there); when it goes
 * off, the object snaps back to its Start position.
 */
using UnityEngine;

public class UIButtobiTween : MonoBehaviour {

	private bool buttobiState;
	private Vector3 orgPos;

	public static bool ButtobiFlg = false;

	void Start () {
		orgPos = gameObject.transform.position;
		
	}
	
	void Update () {
		if(buttobiState){
			if(!ButtobiFlg){
				gameObject.transform.position = orgPos;
				buttobiState = false;
			}

		}
		else {
			if(ButtobiFlg){

				Vector3 v = gameObject.transform.position - Vector3.zero;
				if(v == Vector3.zero )
				{
					v = Vector3.down;
				}
				v.Normalize();

				Vector3 goalPoint = gameObject.transform.position + (v * 2000f);
				iTween.MoveTo( gameObject, iTween.Hash(
				    "position"    , goalPoint,
				    "time"        , 0.5f,
				    "islocal"     , true,
				    "easetype"    , iTween.EaseType.easeInOutExpo
				) );

				buttobiState = true;	
			}

		}

	}
}
