/*
 * Formats a remaining time in seconds as minutes, seconds and hundredths for NGUI labels, writing
 * to a combined label, to separate minute, second and hundredth labels, or to both, depending on
 * which are assigned. Times under 30 seconds get a warning color tag when useColorTag is on.
 * SetTime does all the formatting on each call.
 */
using EventTime = masterDataManager.EventTimeInfo;
using UnityEngine;
public class UIPartsMineLeftTime : MonoBehaviour
{
    [Header( "1つのラベルで表示する場合" )]
    [SerializeField]
    UILabel mLabel;
    [SerializeField, Header( "ミリ秒, 秒, 分を別ラベルで表示する場合" )]
    UILabel mLabel_Min;
    [SerializeField]
    UILabel mLabel_Sec;
    [SerializeField]
    UILabel mLabel_MSec;

    [SerializeField, Header( "12:12 分と秒のみ表示" )]
    bool shortFormat = true;
    [SerializeField, Header( "12:12:12 分と秒とミリ秒まで表示" )]
    bool detailFormat = false;

    [SerializeField]
    bool useColorTag = true;

    /// <summary>
    /// Last time passed to SetTime; it is used only for the warning check.
    /// </summary>
    private float mCurrentTime;

    /// <summary>
    /// 初期化
    /// </summary>
	void Start()
    {
        // When no label is assigned in the inspector, uses this object's own label, or null if
        // there is none.
        if( !mLabel )
        {
            mLabel = GetComponent<UILabel>();
        }
    }

    void Update()
    {
    }

    public void SetTime( float _time )
    {
        mCurrentTime = _time;
        // Splits the time by truncation, so 90.5 gives 1 minute, 30 seconds and 50 hundredths.
        int nMin = (int)(_time / 60.0f);
        int nSec = (int)(_time % 60.0f);
        int nMSec = (int)((_time % 1.0f) * 100.0f);

        // Any time under 30 seconds, including a negative one, counts as a warning.
        bool isWarning = mCurrentTime < 30.0f;

        if( mLabel )
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            if( useColorTag )
            {
                sb.Append( isWarning ? "[ffcc00]" : "[ffff00]" );
            }
            // Minutes have no padding and seconds have two digits, as in 1:05, and with
            // detailFormat the hundredths follow, as in 1:05:50.
            sb.Append( nMin.ToString( "D1" ) ).Append( ":" ).Append( nSec.ToString( "D2" ) );
            if( detailFormat )
            {
                sb.Append( ":" ).Append( nMSec.ToString( "D2" ) );
            }
            if( useColorTag )
            {
                // [-] closes the color tag opened above.
                sb.Append( "[-]" );
            }
            mLabel.text = sb.ToString();
        }
        if( mLabel_Min )
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            if( useColorTag )
            {
                // The separate labels use a different warning color tag from the combined label.
                sb.Append( isWarning ? "[ff0000]" : "[ffff00]" );
            }
            sb.Append( nMin.ToString( "D1" ) );
            if( useColorTag )
            {
                sb.Append( "[-]" );
            }
            mLabel_Min.text = sb.ToString();
        }
        if( mLabel_Sec )
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            if( useColorTag )
            {
                sb.Append( isWarning ? "[ff0000]" : "[ffff00]" );
            }
            // The second and hundredth labels use D1, so 5 seconds shows as "5", not "05".
            sb.Append( nSec.ToString( "D1" ) );
            if( useColorTag )
            {
                sb.Append( "[-]" );
            }
            mLabel_Sec.text = sb.ToString();
        }
        // The hundredths label is written only when detailFormat is on.
        if( mLabel_MSec && detailFormat )
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            if( useColorTag )
            {
                sb.Append( isWarning ? "[ff0000]" : "[ffff00]" );
            }
            sb.Append( nMSec.ToString( "D1" ) );
            if( useColorTag )
            {
                sb.Append( "[-]" );
            }
            mLabel_MSec.text = sb.ToString();
        }
    }
}
