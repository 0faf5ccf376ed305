using UnityEngine;

public class UIDrawLine : MonoBehaviour {

	/// <summary>
	/// One shared texture for all instances, reloaded on every draw.
	/// </summary>
	static Texture2D lineTex;	// ランキング表示につかう線.

	void Start () {
	
	}
	
	void Update () {
	
	}

	void OnDestroy() 
	{
		// This clears the shared reference for every instance, not just this one.
		lineTex = null;	// メモリ解放
	}

	#region 2つの座標で線引き



	/// <summary>
	/// 線を表示します.
	/// </summary>
	/// <param name="rect">Rect.</param>
	public static void DrawLine(Rect rect) { DrawLine(rect, GUI.contentColor, 1); }
	
	public static void DrawLine(Rect rect, Color color) { DrawLine(rect, color, 1); }
	
	public static void DrawLine(Rect rect, float width) { DrawLine(rect, GUI.contentColor, width); }
	
	/// <summary>
	/// The rect runs from its corner to corner plus size, so width and height act as a direction.
	/// </summary>
	public static void DrawLine(Rect rect, Color color, float width) {
		DrawLine(new Vector2(rect.x, rect.y), new Vector2(rect.x + rect.width, rect.y + rect.height), color, width);
	}
	
	public static void DrawLine(Vector2 pointA, Vector2 pointB) { DrawLine(pointA, pointB, GUI.contentColor, 1); }
	
	public static void DrawLine(Vector2 pointA, Vector2 pointB, Color color) { DrawLine(pointA, pointB, color, 1); }
	
	public static void DrawLine(Vector2 pointA, Vector2 pointB, float width) { DrawLine(pointA, pointB, GUI.contentColor, width); }
	
	public static void DrawLine(Vector2 pointA, Vector2 pointB, Color color, float width) {
		// Save the current GUI matrix, since we're going to make changes to it.
		Matrix4x4 currentMatrix = GUI.matrix;

		// Load Line Line (w = 32, h = 2)
		lineTex = Resources.Load("Images/Single/Guild_RankingLine", typeof(Texture2D)) as Texture2D;

		// Generate a single pixel texture if it doesn't exist
		if ( !lineTex ) {
			lineTex = new Texture2D(1, 1);
		}
		
		// Store current GUI color, so we can switch it back later,
		// and set the GUI color to the color parameter
		Color savedColor = GUI.color;
		GUI.color = color;
		
		// Determine the angle of the line.
		var angle = Vector3.Angle((Vector3)((pointB - pointA)), Vector2.right);
		
		// Vector3.Angle always returns a positive number.
		// If pointB is above pointA, then angle needs to be negative.
		if (pointA.y > pointB.y) { angle = -angle; }
		
		// Use ScaleAroundPivot to adjust the size of the line.
		// We could do this when we draw the texture, but by scaling it here we can use
		//    non-integer values for the width and length (such as sub 1 pixel widths).
		// Pivot point is the start of the line.
		Vector2 pivotPoint;
		// The pivot is shifted by a fraction of the line width, and the shift differs with the
		// line's direction.
		if( 0 < angle ) {
			pivotPoint = new Vector2(pointA.x + width / 4, pointA.y);		// 上向きに10°多少削る
		} else {
			pivotPoint = new Vector2(pointA.x - width / 2, pointA.y);		// 下向きに20°結構削る
		}
		// Scaling x by the length makes the one-pixel-wide texture rect span from A to B.
		GUIUtility.ScaleAroundPivot(new Vector2((pointB - pointA).magnitude, 1), pivotPoint);
		
		// Rotate the GUI around the point of the start of the line.
		GUIUtility.RotateAroundPivot(angle, pivotPoint);

		// Draw the texture.
		GUI.DrawTexture(new Rect(pivotPoint.x, pivotPoint.y, 1, width), lineTex);
		
		// Restore the original GUI matrix and color.
		GUI.matrix = currentMatrix;
		GUI.color = savedColor;
	}
	#endregion
}
