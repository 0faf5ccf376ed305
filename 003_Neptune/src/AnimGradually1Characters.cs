/*
 * Reveals m_textStr on a UILabel one character per frame after StartAnimGradually1Characters,
 * optionally playing a sound on each step; EndAnimGradually1Characters clears the label and stops.
 */
using UnityEngine;

public class AnimGradually1Characters : MonoBehaviour {
	[SerializeField]
	private string m_textStr = "イフリート Lv100が現れた!" ;
	[SerializeField]
	private int msTime = 30;
	[SerializeField]
    private bool playsound;

	private int m_textPos = 0;
	private int m_curTim = 0;
	private bool is_update = false;
	private UILabel  m_label = null;

	[ContextMenu("StartAnimGradually1Characters")]
	void Awake () {
		LogHelper.Log("AnimGradually1Characters : Awake"); 
		m_label = this.GetComponent("UILabel") as UILabel;
			if(m_label != null)
        	m_label.text = "" ;
		m_textPos = 0 ;
		m_curTim = 0 ;

		is_update = false ;
	}

	public void EndAnimGradually1Characters ()
	{
		m_label = this.GetComponent("UILabel") as UILabel;
		if(m_label != null)
    	m_label.text = "" ;
		m_textPos = 0 ;
		m_curTim = 0 ;
		is_update = false ;
	}

	
	public void StartAnimGradually1Characters ()
	{
		m_label = this.GetComponent("UILabel") as UILabel;
		if(m_label != null)
    	m_label.text = "" ;
		m_textPos = 0 ;
		m_curTim = 0 ;
		is_update = true ;
	}

    public void ResetText()
    {
        if(m_label != null)
            m_label.text = "";
    }
    /// <summary>
    /// Only replaces the text; call StartAnimGradually1Characters afterwards to show it.
    /// </summary>
    public void SetAnimGradually1Characters(string value)
    {
    	m_textStr = value;
    }
    // Update is called once per frame
    void Update () {
		if(is_update) {
			// For a 3-character string this shows 0, 1, 2 and then 3 characters over four frames,
			// stopping once m_textPos reaches 4, and the sound plays on every one of those frames.
			string showStr = m_textStr.Substring(0, m_textPos ) ;
			if(m_label != null)
				m_label.text = showStr ;
            PlayStagingSE();
            m_textPos++ ;
			if( m_textStr.Length < m_textPos) 
			{
				is_update = false ;
			}
		}
	}

    private void PlayStagingSE()
    {
        if(playsound)
        SoundManager.SeStagingPlay("word");
    }
}
