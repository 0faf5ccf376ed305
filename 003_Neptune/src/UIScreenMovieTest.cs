/*
 * Test screen that streams a movie through NpMovie with the controller enabled. It registers
 * itself as the listener, turns its button toggle off when playback starts, and turns it back on
 * from either the finish or the error callback.
 */
using UnityEngine;
using Neptune.Movie;

public class UIScreenMovieTest : UIScreen, NpMovie.INpMovieListener 
{
	#region パブリック変数
	[SerializeField] UICompositeToggle Toggle_ButtonActive;

    #endregion //パブリック変数

    #region ローカル変数

    #endregion //ローカル変数


    #region Activityのライフサイクルメソッド
    protected override void OnShown()
    {
    }
	#endregion //Activityのライフサイクルメソッド

	#region ボタンイベントデリゲート
	
	// Callback Method
	public void OnMovieFinish() 
	{
		LogHelper.Log ("OnMovieFinish");
		Toggle_ButtonActive.booleanValue = true;
	}

	// Callback Method
	public void OnMovieErr(string errCode) 
	{
		LogHelper.Log ("OnMovieErr errCode = " + errCode);
		// The error path re-enables the button as the finish path does, so a failed stream still
		// leaves the screen usable.
		Toggle_ButtonActive.booleanValue = true;
	}

	#endregion //ボタンイベントデリゲート


	#region テストメソッド
	void OnClick_TestPlay()
	{
		LogHelper.Log ("OnClick_TestPlay");
		Toggle_ButtonActive.booleanValue = false;
		string movUrl = "http://movie.example/asset/douga_tes_150525.mp4";
		
		NpMovie.ControllerEnabled = true;
		
		NpMovie.PlayStreaming(movUrl, this.gameObject, this);
	}
	#endregion //テストメソッド
}
