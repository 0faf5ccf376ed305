/*
 * Places the children of a _Table child on a circle whose angle the user drags, snapping to the
 * nearest child after a drag ends. Each Update tilts the ring and counter-rotates each child,
 * scales and depth-sorts the children so lower ones look nearer, and records as the index the
 * lowest child. Drags change the angle through AddAngle, which applies the lock and wraps the
 * angle. Reposition and OnDragEnd set the flag that starts snapping, and CallbackOnComplete fires
 * when it settles.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(UIWidget))]
[RequireComponent(typeof(BoxCollider))]
public class UIRingTable : MonoBehaviour
{
    public enum DIRECTION
    {
        RIGHT = 0,
        LEFT = 1,
    };
    
    public enum LOCK
    {
        NONE = 0,
        RIGHT = 1,
        LEFT = 2,
    };

    [SerializeField] private float	m_Radius    = 50.0f;
    [SerializeField] private int	m_MinPanelDepth	= 10;
    [SerializeField] private int	m_MaxPanelDepth = 20;
    [SerializeField] private float	m_MinScale      = 0.5f;
    [SerializeField] private float	m_MaxScale      = 1.0f;

    [SerializeField] private float		m_TableAngle	= 0.0f;
    [SerializeField] private DIRECTION	m_Direction	    = DIRECTION.RIGHT;
    [SerializeField] private LOCK		m_Lock		    = LOCK.NONE;

    [SerializeField] private bool	m_CenterOnChild     = true;
    [SerializeField] private float	m_Strength	        = 8.0f;
    [SerializeField] private bool	m_Perspective       = false;

    [SerializeField] private float	m_MoveSensitivity  = 1.0f;

    public List<EventDelegate> CallbackOnDrag		 = new List<EventDelegate>();	// ドラッグ開始時のイベント
    public List<EventDelegate> CallbackOnComplete	 = new List<EventDelegate>();	// リング回転終了時のイベント
    public List<EventDelegate> CallbackOnValueChange = new List<EventDelegate>();	// リング回転で前面に来たオブジェクトが変わった時のイベント

    public LOCK Lock
    {
        set { m_Lock = value; }
        get { return m_Lock; }
    }
    
    public float MoveSensitivity { set { m_MoveSensitivity = value; } }
    
    public int IndexValue
    {
        get { return m_IndexValue; }
        set { SetIndexValue(value); }
    }
    private int m_IndexValue;
    
    // 現在移動中の方向
    public DIRECTION MoveDirection
    {
        get { return m_MoveDirection; }
    }
    private DIRECTION m_MoveDirection;

    // オブジェクトリストのキャッシュ
    public int Count
    {
        get { return m_TableObj != null ? m_TableObj.transform.childCount : 0; }
    }

    // 表示物のルートオブジェクトへの参照
    private GameObject m_TableObj;

    // 初期化
    private void Awake()
    {
        // Reuses an existing _Table child, otherwise creates one on this object's layer with
        // identity local transform; ring items are its children.
        Transform TableObject = gameObject.transform.FindChild("_Table");
        if (TableObject != null)
        {
            m_TableObj = TableObject.gameObject;
        }
        else
        {
            m_TableObj = new GameObject();
            m_TableObj.transform.parent = gameObject.transform;
            m_TableObj.name = "_Table";
            m_TableObj.layer = gameObject.layer;
            m_TableObj.transform.localPosition = Vector3.zero;
            m_TableObj.transform.localRotation = Quaternion.identity;
            m_TableObj.transform.localScale = Vector3.one;
        }
        
        // フラグ初期化
        m_IsChanged = false;
        m_IsDragging = false;
        m_DragCancel = false;
    }

    private void OnDestroy()
    {
    }
    
    private bool m_IsChanged;
    private bool m_IsDragging;
    private bool m_DragCancel;
    private void Update()
    {
        // 演算用変数
        Vector3 TempPosition;

        // 表示物の数
        int TableObjCount = m_TableObj.transform.childCount;
        
        // 回転方向
        float RotVector = ( m_Direction == DIRECTION.RIGHT ) ? -1.0f : 1.0f;

        // 変わっていた場合は更新
        if ( m_IsChanged )
        {
            // センタリング演算
            if( m_CenterOnChild == true && TableObjCount > 0 )
            {
                // 一つ分の角度
                float OneAngle = 360.0f / TableObjCount;

                // 一個分の判定幅
                float OneJudgeWidth = OneAngle / 2.0f;

                // すぐ傍まで近づいていたら、今注目しているオブジェクトにスナップさせる
                int NearObjNo = TableObjCount;
                
                // Picks the first slot whose upper limit reaches the angle. With four children the
                // limits are 45, 135, 225 and 315: angle 100 snaps to 90, while 330 matches none
                // and snaps to 360, the same position as 0.
                for( int NowObjNo = 0; NowObjNo < TableObjCount; NowObjNo++ )
                {
                   if( m_Angle <= NowObjNo * OneAngle + OneJudgeWidth )
                   {
                        NearObjNo = NowObjNo;
                        break;
                   }
                }
                float DestAngle = OneAngle * NearObjNo;

                // リング傾き操作
            	float delta = RealTime.deltaTime;
            	// Eases toward the target each frame; the flag stays set until the angle is within
            	// 0.1 degree.
            	m_Angle = NGUIMath.SpringLerp( m_Angle, DestAngle, m_Strength, delta );
		
                if ( Mathf.Abs(m_Angle - DestAngle) < 0.1f )
                {
                    m_Angle = DestAngle;	// 誤差を直す
				    EventDelegate.Execute( CallbackOnComplete );
                    m_IsChanged = false;
                }
            }
            else
            {
				EventDelegate.Execute( CallbackOnComplete );
                m_IsChanged = false;
            }
        }

        // 土台を回転させる
        m_TableObj.transform.localRotation = Quaternion.Euler( m_TableAngle, 0.0f, 0.0f );
        
        // インデックスを出す
        int OldObjNo = m_IndexValue;
        
        // オブジェクトを位置調整で回転させる
        int ObjNo = 0;
        float MinYPos = 0;
        foreach( Transform Table in m_TableObj.transform )
        {
            // 半径
            float Radius = m_Radius;

            // 回転方向を補正した位置を演算
            const float PAI = 3.1415927f;
            const float OFFSET_ANGLE = 90.0f;
            // With the ring at 0, the 90-degree offset puts child 0 at (0, -radius), the bottom,
            // which counts as the front. RotVector decides which way later children follow around
            // the circle.
            float NowAngle = ( ( 360.0f * RotVector ) / TableObjCount * ObjNo + m_Angle ) + OFFSET_ANGLE;
            TempPosition.x = Radius * Mathf.Cos(NowAngle * PAI / 180.0f);
            TempPosition.y = Radius * Mathf.Sin(NowAngle * PAI / 180.0f) * -1;
            TempPosition.z = 0.0f;

            // 位置を合わせる
            Table.transform.localPosition = TempPosition;
            // Undoes the table's tilt about the same axis, so each child faces forward.
            Table.transform.localRotation = Quaternion.Euler( -m_TableAngle, 0.0f, 0.0f );

            // パース表現のために、一番後ろにあるものはスケールを小さく
            if( m_Perspective == true ){
                float scaleOffset = (m_MaxScale - m_MinScale) / 2.0f;
                float centerScale = m_MinScale + scaleOffset;
                float offScale	= scaleOffset;
                // Scale follows height on the ring: with 0.5 and 1.0, the front (normalized y -1)
                // gets 1.0, the sides 0.75 and the back 0.5.
                float scale = centerScale + offScale * ( TempPosition.normalized.y * -1 );
                Table.transform.localScale = new Vector3( scale, scale, 1.0f );
            }
            else{
                Table.transform.localScale = Vector3.one;
            }

            // 前後関係調整用のDepthを設定
            UIPanel TargetPanel = Table.gameObject.GetComponent<UIPanel>();
            if( TargetPanel != null )
            {
                // パースのために補正したDepth値を取得
                int Depth = ( int )( ( m_MaxPanelDepth - m_MinPanelDepth ) / 2.0f );
                // Same mapping for depth: with 10 and 20 the half range is 5, so front 20, sides
                // 15, back 10.
                TargetPanel.depth = m_MinPanelDepth + Depth + ( int )( ( float )Depth * ( TempPosition.normalized.y * -1 ) );
                
                // 配下のパネルに対しても、加算でなく有無を言わせず上書きで更新
                UIPanel[] Panels = Table.gameObject.GetComponentsInChildren<UIPanel>();
                // GetComponentsInChildren includes TargetPanel itself, so it too ends at the
                // computed depth plus one.
                foreach( UIPanel Panel in Panels )
                {
                    Panel.sortingOrder = TargetPanel.sortingOrder;
                    Panel.depth = TargetPanel.depth + 1;
                }
            }

            // 一番前面に来ているものが下にくれば、更新
            if( TempPosition.normalized.y < MinYPos )
            {
                MinYPos = TempPosition.normalized.y;
                m_IndexValue = ObjNo;
            }
            ++ObjNo;
        }
        
        // 一番前に来るオブジェクトが変更時はコールバック
        if( m_IndexValue != OldObjNo )
        {
		    EventDelegate.Execute( CallbackOnValueChange );
        }
    }
    
    // リストに追加
    public void AddList ( GameObject Obj )
    {
        if ( Obj != null )
        {
            Obj.Attach( m_TableObj );
        }
    }
    
    // テーブルオブジェクトの取得
    public GameObject GetListTable()
    {
        return m_TableObj;
    }

    // ドラッグイベント
	private void OnDrag ( Vector2 Delta )
    {
        // After ForceDragEnd, drag events are ignored until the next OnDragEnd clears the cancel
        // flag.
        if( m_DragCancel == true )
        {
            return;
        }
        
        // 計算用定数
        float FlickWidth = Delta.x * ( -1.0f );

        // ドラッグ操作
        AddAngle( FlickWidth * m_MoveSensitivity );

        // 変更フラグ変更
        m_IsChanged = false;

        // ドラッグ開始時に、移動方向を設定してコールバック
        if( m_IsDragging == false )
        {
            // Only the first event of a gesture records the direction and fires CallbackOnDrag;
            // clearing the change flag above halts any snap while dragging.
            if( FlickWidth < 0 )
            {
                m_MoveDirection = DIRECTION.LEFT;
            }
            else
            {
                m_MoveDirection = DIRECTION.RIGHT;
            }
            EventDelegate.Execute( CallbackOnDrag );
        }
        
        // ドラッグ中
        m_IsDragging = true;
    }

    // ドラッグストップイベント
    private void OnDragEnd()
    {
        // A cancelled gesture ends here without snapping.
        if( m_DragCancel )
        {
            m_DragCancel = false;
            return;
        }
        
        // 変更フラグ変更
        m_IsChanged = true;

        // ドラッグ解除
        m_IsDragging = false;
    }
    
    // ドラッグ終了（外部から）
    public void ForceDragEnd()
    {
        // The normal drag end runs first and starts snapping; setting the cancel flag afterwards
        // makes the rest of the current gesture be ignored.
        OnDragEnd();
        m_DragCancel = true;
    }
    
    // ドラッグなどで角度を足す
    private void AddAngle ( float PlusAngle )
    {
        // リング移動操作
        switch ( m_Lock )
        {
            // LEFT turns the ring only by negative amounts and RIGHT only by positive ones.
            case LOCK.NONE:
                        m_Angle += PlusAngle;
                        break;
            
            // ロックの条件内のみ移動可
            case LOCK.LEFT:
                        if ( PlusAngle < 0 ){
                            m_Angle += PlusAngle;
                        }
                        break;
            case LOCK.RIGHT:
                        if ( PlusAngle > 0 ){
                            m_Angle += PlusAngle;
                        }
                        break;
        }

        // One wrap step keeps the angle in [0, 360) only while each change is under a full turn; a
        // snapped 360 becomes 0 on the next drag.
        const float ROT_CLAMP_OFFSET = 360.0f;
        if( m_Angle >= ROT_CLAMP_OFFSET )
        {
            m_Angle -= ROT_CLAMP_OFFSET;
        }
        if( m_Angle < 0 )
        {
            m_Angle += ROT_CLAMP_OFFSET;
        }
    }

    // テーブルの回転角
    private float m_Angle;

    // 外部からの通知用
    public void Reposition()
    {
        // 変更フラグ変更
        m_IsChanged = true;
    }

    // 外部から、リストのインデックスを受けて、実際に回転させる
    public void SetIndexValue( int IndexValue )
    {
        // 計算用定数
        int ObjCount = m_TableObj.transform.childCount;
        // Opposite sign to Update's RotVector, so the chosen child lands at the front: with four
        // children, index 1 gives 90 for RIGHT and 270 for LEFT. No snap flag is set, and
        // IndexValue is recomputed on the next Update.
        float RotVector = ( m_Direction == DIRECTION.RIGHT ) ? 1.0f : -1.0f; 

        // リスト表示物が、回転方向に合うように角度を調整
        m_Angle = Mathf.Repeat( ( ( 360.0f * RotVector ) / ObjCount ) * IndexValue, 360.0f );
    }
}
