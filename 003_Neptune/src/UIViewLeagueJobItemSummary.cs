/*
 * Fills a job summary whenever JobData is set to a different object. ApplyParam loads one avatar
 * texture from Resources and writes the same fixed value into the physical and magic attack and
 * defense labels, without reading the assigned object.
 */
using UnityEngine;

public class UIViewLeagueJobItemSummary : MonoBehaviour
{
	[SerializeField]
	protected UITexture m_textureIcon;
	[SerializeField]
	protected UILabel m_labelPhysicalAttack;
	[SerializeField]
	protected UILabel m_labelPhysicalDefend;
	[SerializeField]
	protected UILabel m_labelMagicAttack;
	[SerializeField]
	protected UILabel m_labelMagicDefend;

	private GameObject _jobData;
	public GameObject JobData
	{
		get
		{
			return _jobData;
		}
		set
		{
			// Reassigning the current object does nothing. The icon and each label are
			// null-checked, so any of them may be left unassigned.
			if(_jobData != value)
			{
				_jobData = value;
				ApplyParam();
			}
		}
	}

	// Use this for initialization
	protected void Start ()
	{

	}
	
	// Update is called once per frame
	protected void Update ()
	{
	
	}

	private void ApplyParam()
	{
		if(m_textureIcon)
		{
			string path = "Images/Avater/Avater_0";
			Texture2D tex = Resources.Load(path, typeof(Texture2D)) as Texture2D;
			m_textureIcon.mainTexture = tex;
		}

		if(m_labelPhysicalAttack)
		{
			m_labelPhysicalAttack.text = "+10000";
		}

		if(m_labelPhysicalDefend)
		{
			m_labelPhysicalDefend.text = "+10000";
		}

		if(m_labelMagicAttack)
		{
			m_labelMagicAttack.text = "+10000";
		}

		if(m_labelMagicDefend)
		{
			m_labelMagicDefend.text = "+10000";
		}
	}
}
