using UnityEngine;

/// <summary>
/// タイムラインシーケンス：箱ガチャ(水平方向)
/// </summary>
public class TimelineWindCollider : MonoBehaviour {
	/// <summary>
	/// 外に放出される力
	/// </summary>
	[SerializeField]
	public float forceX;
	
	/// <summary>
	/// Without SerializeField this field is still serialized because it is public.
	/// </summary>
	public float forceY;
	/// <summary>
	/// 力をかける方法
	/// </summary>
	[SerializeField]
	private ForceMode2D forceMode;

	/// <summary>
	/// 箱ガチャTrigger判定
	/// </summary>
	/// <param name="other">Other.</param>
	void OnTriggerStay2D( Collider2D other )
	{
		//ある程度止まったカードにぶつかる
		other.gameObject.GetComponent<Rigidbody2D>().AddForce( new Vector2( forceX,forceY) , forceMode );
	}
}
