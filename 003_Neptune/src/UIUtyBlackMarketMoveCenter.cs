/*
 * Every frame, shifts this object so it is centered: x is minus half of AddNum plus a label's
 * width.
 */
using UnityEngine;

public class UIUtyBlackMarketMoveCenter : MonoBehaviour
{
    [SerializeField] UILabel lableRight;
    [SerializeField] UILabel lableLeft;
    [SerializeField] float AddNum;


	// Use this for initialization
	public void Start () {
	}

    public void Awake()
    {

    }

    // Update is called once per frame
    public void Update ()
    {
        float left = 0;
        left = AddNum;

        if (lableRight != null)
        {
            RsUtil.SetLocalX (gameObject.transform, -(left + lableRight.width) / 2f);
        }

        // When both labels are set, the left label wins because it is applied last; AddNum 20,
        // width 100 gives x = -60.
        if (lableLeft != null)
        {
            RsUtil.SetLocalX(gameObject.transform, -(left + lableLeft.width) / 2f);
        }

	}
}
