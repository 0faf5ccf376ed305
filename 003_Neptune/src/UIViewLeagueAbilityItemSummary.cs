/*
 * Fills an ability summary whenever AbilityData is set to a different object. ApplyParam loads one
 * avatar texture from Resources and writes fixed title and content texts, without reading the
 * assigned object.
 */
using UnityEngine;

public class UIViewLeagueAbilityItemSummary : MonoBehaviour
{
	[SerializeField]
	protected UITexture m_textureIcon;
	[SerializeField]
	protected UILabel m_labelTitle;
	[SerializeField]
	protected UILabel m_labelContent;

	private GameObject _abilityData;
	public GameObject AbilityData
	{
		get
		{
			return _abilityData;
		}
		set
		{
			// Assigning the same object again skips the refresh.
			if(_abilityData != value)
			{
				_abilityData = value;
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

		if(m_labelTitle)
		{
			m_labelTitle.text = "アビリティ";
		}

		if(m_labelContent)
		{
			m_labelContent.text = "アビリティ内容";
		}
	}
}
