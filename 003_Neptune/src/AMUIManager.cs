/*
 * Animates a numeric label that counts from numBefore to numAfter, writing each step as formatted
 * text into a TextMeshPro and/or UILabel on the same object and passing the raw value to a
 * UIPartsGauge if there is one. Counting is driven by an iTween value tween whose update and
 * complete callbacks are the private handlers below. In Inspentor mode both numbers are first
 * parsed from the text of two other objects. Update runs a shared countdown that the per-step
 * handler uses to space out the counter sound. Skill type shows random digits while counting and a
 * fixed placeholder at rest.
 */
using UnityEngine;
using System;
using TMPro;

public class AMUIManager : MonoBehaviour 
{
	public enum PlayAnimationType
	{
		Non,
		onEnable,
		onStart,
	}
	
	public enum TYPE
	{
		Skill,
		Power,
		Damage,
		Plus,
	}
	
	public enum DataType
	{
		Script,
		Inspentor,
	}
	
	public PlayAnimationType playAnimationType ;
	public DataType dataType;
	public TYPE Type;

	[SerializeField] public int numBefore;
	[SerializeField] public int numAfter = 100000;
		
	[SerializeField] public float CountTime = 0.6f;
	[SerializeField] public GameObject numBeforeGo;
	[SerializeField] public GameObject numAfterGo;
	
    [SerializeField] private bool EnableSE = true;
    /// <summary>
    /// Minimum gap in seconds between counter sounds; m_timer counts down from it in Update and is
    /// clamped at 0.
    /// </summary>
    private float SE_Timer = 0.08f;
    private float m_timer;
	
	void OnEnable()
	{
		
		if( playAnimationType == PlayAnimationType.onEnable )
		{
			StartUICount(0);
		}
	}
	
	public void OnDisable()
	{
	}
	
	void Start () 
	{
        m_timer = this.SE_Timer;
        if (playAnimationType == PlayAnimationType.onStart)
		{
			StartUICount(0);
		}
		
		// With no autoplay, the TextMeshPro face is made fully transparent until Reset or
		// StartUICount shows it.
		if(playAnimationType == PlayAnimationType.Non)
		{
			TextMeshPro textMesh = this.gameObject.GetComponent<TextMeshPro>();
			if(textMesh != null)
			{
				textMesh.FaceColor = new Color(1,1,1,0);
			}
		}
	}
	
	void Update ()
	{
        m_timer -= Time.deltaTime;
        if (this.m_timer < 0)
        {
            m_timer = 0;
        }
    }
	/// <summary>
	/// Parses with NumberStyles.Any so grouped text such as "1,234" is accepted; unparsable text
	/// throws. If both a TextMeshPro and a UILabel exist, the UILabel value wins because it is
	/// parsed second.
	/// </summary>
	private void SetData()
	{
		if(numBeforeGo)
		{
			TextMeshPro myPro = numBeforeGo.GetComponent<TextMeshPro>();
			if(myPro)
			{
				numBefore = int.Parse (myPro.text, System.Globalization.NumberStyles.Any);
			}
			
			UILabel myUI = numBeforeGo.GetComponent<UILabel>();
			if(myUI)
			{
				numBefore = int.Parse (myUI.text, System.Globalization.NumberStyles.Any);
			}
		}
		
		if(numAfterGo)
		{
			TextMeshPro myPro = numAfterGo.GetComponent<TextMeshPro>();
			if(myPro)
			{
				numAfter = int.Parse (myPro.text, System.Globalization.NumberStyles.Any);
			}
			
			UILabel myUI = numAfterGo.GetComponent<UILabel>();
			if(myUI)
			{
				numAfter = int.Parse (myUI.text, System.Globalization.NumberStyles.Any);
			}
		}
		
		// The start ends one above the parsed value, e.g. text "99" gives a count beginning at
		// 100.
		numBefore ++;
	}
	
	[ContextMenu("Reset")]
	public void Reset(bool isDisplay=false,bool toAfter=false)
	{
		if(dataType == DataType.Inspentor)
		{
			SetData();
		}
		
		TextMeshPro textMeshProUGUI = this.gameObject.GetComponent<TextMeshPro>();
		UILabel uiLabel = this.gameObject.GetComponent<UILabel>();
		if(isDisplay)
		{
			if(textMeshProUGUI != null)
			{
				textMeshProUGUI.FaceColor = new Color(1,1,1,1);
			}
		}
		else
		{
			if(textMeshProUGUI != null)
			{
				// Alpha 1/255 leaves the text nearly invisible while not fully zero.
				textMeshProUGUI.FaceColor = new Color(1,1,1,0.0039215686274509803921568627451F);
			}
		}

        int watchValue = this.numBefore;
        if (toAfter)
        {
         watchValue =  this.numAfter;
        }

        // Types not handled below, such as Damage, write an empty string.
        string countText = String.Empty;
        if (this.Type == TYPE.Skill)
        {
            countText = "?????";
        }
        else if (this.Type == TYPE.Power)
        {
            countText = string.Format("{0:#,0}", watchValue);
        }
        else if (this.Type == TYPE.Plus)
        {
            // "#,0" groups thousands: 1234 gives "+1,234", 0 gives "+0", -5 gives "-5".
            if (0 <= watchValue)
            {
                countText = "+" + string.Format("{0:#,0}", watchValue);
            }
            else
            {
                countText = string.Format("{0:#,0}", watchValue);
            }
        }
		
		if(uiLabel)
		{
			uiLabel.text = countText;
		}
		
		if(textMeshProUGUI)
		{
			textMeshProUGUI.SetText(countText, 255);
		}
		
		// Stops any running count so its handlers cannot overwrite the text just set.
		iTween.Stop(base.gameObject);
	}
	
	[ContextMenu("StartUICount")]
	public void StartUICount(float delay = 0.0F)
	{
		if(dataType == DataType.Inspentor)
		{
			SetData();
		}
		
		TextMeshPro textMeshProUGUI = this.gameObject.GetComponent<TextMeshPro>();
		if(textMeshProUGUI != null)
		{
			textMeshProUGUI.FaceColor = new Color(1,1,1,1);
		}
		
        iTween.Stop(base.gameObject);
		
		// The handler names are passed as strings, so renaming UpdateHandler or CompleteHandler
		// breaks the callbacks.
		iTween.ValueTo(gameObject, iTween.Hash(
		                                       "delay",delay,
		                                       "from", numBefore,
		                                       "to", numAfter,
		                                       "time", CountTime,
		                                       "onupdate", "UpdateHandler",
		                                       "oncomplete", "CompleteHandler"));
	}
	
	private void UpdateHandler(int value)
	{
        int createNum = value;
        // Plays at most one sound per SE_Timer interval, and none when start and end are equal.
        if (this.m_timer <= 0 && this.numAfter != this.numBefore)
        {
            PlayStagingSE();
            this.m_timer = this.SE_Timer;
        }

        string countText = String.Empty;
        if (this.Type == TYPE.Skill)
        {
            createNum = 0;
            int nowKeta = 10;
            // Builds digits 1 to 8 (Random.Range with ints excludes 9) at tens to ten-thousands,
            // so the ones digit is always 0; e.g. draws 3,5,1,7 give 30+500+1000+70000 = "71,530".
            for (int i = 0; i < 4; i++)
            {
                int subNum = (UnityEngine.Random.Range(1, 9)) * nowKeta;
                nowKeta *= 10;
                createNum += subNum;
            }
            countText = String.Format("{0:#,0}", createNum);
        }
        else if (this.Type == TYPE.Plus)
        {
            if (0 <= createNum)
            {
                countText = "+" + string.Format("{0:#,0}", createNum);
            }
            else
            {
                countText = string.Format("{0:#,0}", createNum);
            }
        }
        else
        {
            countText = String.Format("{0:#,0}", createNum);
        }

        UILabel uiLabel = this.gameObject.GetComponent<UILabel>();
		if(uiLabel != null)
		{
			uiLabel.text = countText;
		}
		
		TextMeshPro textMeshProUGUI = this.gameObject.GetComponent<TextMeshPro>();
		if(textMeshProUGUI != null)
		{
			textMeshProUGUI.SetText(countText,255);
		}

        // The gauge gets the tweened value, not the random Skill digits.
        var uiGauge = this.gameObject.GetComponent<UIPartsGauge>();
        if(uiGauge != null)
        {
            uiGauge.GaugeNum = value;
        }
    }

    private void CompleteHandler()
    {
        // Only Skill restores its placeholder; other types keep the last value shown.
        if (this.Type == TYPE.Skill)
        {
            string countText = "?????";

            UILabel uiLabel = this.gameObject.GetComponent<UILabel>();
            if (uiLabel != null)
            {
                uiLabel.text = countText;
            }

            TextMeshPro textMeshProUGUI = this.gameObject.GetComponent<TextMeshPro>();
            if (textMeshProUGUI != null)
            {
                textMeshProUGUI.SetText(countText, 255);
            }
        }
    }

	public void PlayStagingSE()
	{
        if (this.EnableSE)
        {
            SoundManager.SeStagingPlay("counter");
        }
    }
}
