/*
 * Forwards EasyTouch swipe-end gestures to a configured method on another GameObject. The handler
 * is attached in OnEnable and removed in OnDisable, so only enabled instances react. A gesture is
 * forwarded only when its direction equals swipeType and it began inside the inherited rectScreen.
 */
using UnityEngine;

// ---------------------------------------------------------
/// <summary>
/// EasyTouchのスワイプイベント.
/// </summary>
// ---------------------------------------------------------
public class EasyTouchSwipeEvent : ScreenRect
{
    Vector2 dragPos = new Vector2(99999, 99999);

    [SerializeField]
    GameObject targetGameObject;    // 対象オブジェクト
    [SerializeField]
    string targetMethodName;    // メソッド名
	[SerializeField]
    EasyTouch.SwipeDirection swipeType;  // スワイプタイプ
    
    // EasyTouchの初期化
    void OnEnable()
    {
        //スワイプ終了
        EasyTouch.On_SwipeEnd += On_SwipeEnd;
    }
    
    // EasyTouchの設定を解除
    void OnDisable()
    {
        // Detaching on disable stops the static event from calling into a disabled or destroyed
        // component.
        EasyTouch.On_SwipeEnd -= On_SwipeEnd;
    }
    
    void On_SwipeEnd(Gesture g) 
    {
        if( g.swipe == swipeType )
        {
            // Forwarding requires a target object and a non-empty method name.
            if( targetGameObject != null && targetMethodName != string.Empty ) 
            {
                // Only the start point is tested, so a swipe may end outside the rectangle.
                if(rectScreen.Contains(new Vector3(g.startPosition.x, g.startPosition.y)))
                {
                    LogHelper.Log("||||| On_SwipeEnd" + targetMethodName + ", " + targetGameObject + ", " + gameObject + ", ");
                    // The Gesture is passed as the message argument; a target without the method
                    // raises no error.
                    targetGameObject.SendMessage( targetMethodName, g, SendMessageOptions.DontRequireReceiver );
                }

            }
        }

        // Logged for every swipe end, whether it matched or not.
        LogHelper.Log("||||| On_SwipeEnd" + g.actionTime +  ", "  + g.swipeLength + ", " + g.startPosition + ", " + g.swipe);
    }

    void On_SwipeStart(Gesture g) 
    {
        LogHelper.Log("//// On_SwipeStart" + g.actionTime + ", " + g.swipeLength + ", " + g.startPosition);
    }
    
    void On_DragStart(Gesture g) 
    {
        dragPos = g.startPosition;

        LogHelper.Log("//// On_DragStart" + g.actionTime +  ", "  + g.swipeLength + ", " + g.startPosition);
    }
}
