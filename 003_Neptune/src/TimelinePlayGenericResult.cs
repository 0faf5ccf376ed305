/*
 * Finds a scene object by name and sends it a Unity message. The full-moon entry point is a fixed
 * shortcut that sends "PlayResult" to the object named "Take_FullMoon".
 */
using UnityEngine;

/// <summary>
/// TimelinePlayGenericResult
/// </summary>
public class TimelinePlayGenericResult : MonoBehaviour {

	GameObject TargetTake;
	 
	/// <summary>
	/// 満月の掲示
	/// </summary>
	public void PlayFullMoonResult() {
		PlayResult ( "Take_FullMoon" , "PlayResult" );
	}


	public void PlayResult( string target , string message ) {
		// The lookup runs on every call, so the field holds only the object found by the latest
		// call, or null.
		TargetTake = GameObject.Find( target );
		LogHelper.Log ( string.Format ( "Generic Result :: target {0}, message {1}  -> TaregetTake : {2}" , target , message , TargetTake == null ? "<null>" : TargetTake.name ) );
		if ( TargetTake != null )
			TargetTake.SendMessage ( message );
	}

}
