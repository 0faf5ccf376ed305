/*
 * Drives an NGUI widget, a group of child toggles or a set of GameObjects from one integer bit
 * mask, stored in mBitMaskValue and read as a boolean, an index, a count or a raw mask. Every
 * change goes through the bitMaskValue setter, which clips the mask to toggleNum bits and then
 * runs ObjectUpdate and the onValueChange delegates. ObjectUpdate applies the selected ToggleData
 * to this widget, pushes each bit to the child toggles or GameObjects, and copies the mask to
 * syncToggleList. OnListChanged links child toggles back through mSyncParentToggle, and they
 * report their own changes with NotifyToSyncParentToggle, while m_isNotifyLocked stops the two
 * directions from feeding back into each other.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UICompositeToggle : MonoBehaviour
{
	/// <summary>
	/// One entry per bit: toggle is read in ToggleGroup mode and gameObject in ActiveSwitch mode,
	/// and the remaining fields are what SetToggleData applies when a Value toggle selects this
	/// entry.
	/// </summary>
	[Serializable]
	public class ToggleData
	{
		public UICompositeToggle	toggle;
		public GameObject			gameObject;
		public bool					enableWidget	= true;
		public bool					activeSelf		= true;
		public bool					enableCollider	= true;
		public Color				color			= Color.white;
		public string				spriteName		= string.Empty;
		public string				labelText		= string.Empty;
		public Color				gradientTop		= Color.white;		// Label GradientTop 色.
		public Color				gradientBottom	= Color.white;		// Label GradientBottom 色.
		public Color				effectColor		= Color.white;		// Label EffectColor 色.
	};

	/// <summary>
	/// Read only when this toggle is a group's child, to choose how NotifyToSyncParentToggle writes
	/// into the parent; the mask itself is stored the same way for every kind.
	/// </summary>
	public enum ValueType
	{
		Boolean,		// bool値に対応させる.
		Index,			// ToggleDataで指定したインデックスの値に対応させる.
		BitMask,		// 多重トグル用.
		Count,			// ToggleDataに登録した数.
	};

	/// <summary>
	/// Chooses which branch of ObjectUpdate runs and which kind of entry AddToggleList accepts.
	/// </summary>
	public enum ToggleType
	{
		Value,			// 値.
		ToggleGroup,	// トグルグループ.
		ActiveSwitch,	// Switchする対象がGameObjectで構成されている場合.
	};

	// 要→Resources化.									実行細目
	// Value				Label									テキスト情報.
	// Value				Label									GradientTop色.
	// Value				Label									GradientBottom色.
	// Value				Label									EffectColor色.
	// Value / ActiveOnly	Widget/Label		Color				Color情報.
	// Value / ActiveOnly	Widget/Label		Sprite				Sprite情報.
	public enum CullingType
	{
		WidgetValue			= 0x00001,
		WidgetColor			= 0x00002,
		LabelGradientTop	= 0x00004,
		LabelGradientBottom	= 0x00008,
		LabelEffectColor	= 0x00010,
	};
	/// <summary>
	/// Each set flag lets SetToggleData write the matching ToggleData field, and a cleared flag
	/// leaves that property as it is; all five are set by default.
	/// </summary>
	[SerializeField, HideInInspector, EnumFlags]
	private CullingType mCullingType = (CullingType)(CullingType.WidgetValue
													| CullingType.WidgetColor
													| CullingType.LabelGradientTop
													| CullingType.LabelGradientBottom
													| CullingType.LabelEffectColor);
	[HideInInspector] public List<EventDelegate> onValueChange = new List<EventDelegate>();
	[SerializeField, HideInInspector]
	private ValueType mValueType;
	public ValueType valueType   { get { return mValueType; } }   // ビットごとに状態を保存する場合のトグルか、ビットシフト数の値で状態を保存するか.
	[SerializeField, HideInInspector]
	private ToggleType mToggleType;
	public  ToggleType toggleType { get { return mToggleType; } } // ラジオボタン形式か、トグル形式か.
	public  CullingType cullingType { get { return mCullingType; } }
	// Widget.
	private bool m_isCached = false;
	private UIWidget m_widget;
	/// <summary>
	/// Each component getter runs Cache on its first read, so the components are looked up once and
	/// then reused.
	/// </summary>
	public UIWidget widget { get { if (false == m_isCached) { Cache(); } return m_widget; } }
	private UISprite m_sprite;
	public UISprite sprite { get { if (false == m_isCached) { Cache(); } return m_sprite; } }
	private UILabel m_label;
	public UILabel label { get { if (false == m_isCached) { Cache(); } return m_label; } }
	private Collider m_collider;
	private Collider collider{ get { if (false == m_isCached) { Cache(); } return m_collider; } }
	private UIButtonTween m_buttonTween;
	// Setting.
	[SerializeField, HideInInspector] public List<ToggleData> mToggleList = new List<ToggleData>();
	public List<ToggleData> toggleList { get { return mToggleList; } }		// ToggleDataのリスト情報.
	public int toggleNum { get { return mToggleList.Count; } }				// ToggleDataの数.

	#region MonoBehaviour.
	/// <summary>
	/// Treats the widget as a sprite or a label by its type, and also fetches the collider and
	/// UIButtonTween, then relinks the child toggles. Nothing is looked up again later, so
	/// components added after the first read are not picked up.
	/// </summary>
	public void Cache()
	{
		m_isCached		= true;
		m_widget		= GetComponent<UIWidget>();
		m_sprite		= m_widget as UISprite;
		m_label			= m_widget as UILabel;
		m_collider		= GetComponent<Collider>();
		m_buttonTween	= GetComponent<UIButtonTween>();
		OnListChanged();
	}
	void Start()
	{
	}
	#endregion

	#region UI更新.
	private bool m_isNotifyLocked;
	private void ObjectUpdate()
	{
		// 親子関係の更新中はSetToggleで更新されないようにロックしておく.
		m_isNotifyLocked = true;

		int i;
		bool pickUpFlag;
		int ownBitMask = bitMaskValue;
		switch (mToggleType)
		{
		case ToggleType.Value:
			int tmpIndexValue = indexValue;
			// An empty mask gives indexValue -1, so nothing is applied to this widget and the switch
			// is left early.
			if (tmpIndexValue < 0 || toggleNum <= tmpIndexValue || toggleList[tmpIndexValue] == null)
			{
				break;
			}
			SetToggleData(toggleList[tmpIndexValue]);

			// 親のトグルが存在している場合
			if (mSyncParentToggle && mSyncParentToggle.m_isNotifyLocked == false && mSyncParentToggle.mToggleType == ToggleType.ToggleGroup) {
				NotifyToSyncParentToggle();
			}

			// 子供トグルの同期.
			if (syncChildToggle == true)
			{
				foreach (UICompositeToggle childToggle in GetComponentsInChildren<UICompositeToggle>(true))
				{
					// Only direct children take the value, and their parent link is cleared first
					// so they no longer report to a parent.
					if (childToggle.transform.parent == transform)
					{
						childToggle.mSyncParentToggle = null;		// まずは親との連結を解除.
						childToggle.indexValue = tmpIndexValue;		// 値の同期.
					}
				}
			}

			break;

		case ToggleType.ToggleGroup:
			for (i = 0; i < toggleNum; ++i)
			{
				// Entries without a toggle, or whose toggle is inside its own ObjectUpdate (the
				// one reporting this change), are skipped.
				if (toggleList[i] == null || toggleList[i].toggle == null
					|| toggleList[i].toggle.m_isNotifyLocked)
				{
					continue;
				}
				// Bit i selects entry i: with mask 0b101, entries 0 and 2 are turned on and entry
				// 1 off. Only toggles whose boolean differs are written.
				pickUpFlag = (0 < (ownBitMask & (1 << i)));
				bool tmpBool = toggleList[i].toggle.booleanValue;
				if (tmpBool != pickUpFlag)
				{
					toggleList[i].toggle.booleanValue = pickUpFlag;
				}
			}
			break;

		case ToggleType.ActiveSwitch:
			for (i = 0; i < toggleNum; ++i)
			{
				if (toggleList[i] == null || toggleList[i].gameObject == null)
				{
					continue;
				}
				// In ActiveSwitch mode, each entry's GameObject is active exactly when its bit is
				// set.
				pickUpFlag = (0 < (ownBitMask & (1 << i)));
				toggleList[i].gameObject.SetActive(pickUpFlag);
			}
			break;
		}

		// 連動させるトグルに値を指示.
		foreach (UICompositeToggle binding in syncToggleList)
		{
			if (binding != null)
			{
				// Each bound toggle clips the mask to its own toggleNum, and its setter stops when
				// the value already matches, which ends mutual bindings.
				binding.bitMaskValue = bitMaskValue;
			}
		}


		m_isNotifyLocked = false;
	}

	/// <summary>
	/// When set, a Value toggle copies its index to its direct child toggles in ObjectUpdate.
	/// </summary>
	[SerializeField] private bool syncChildToggle = true;
	
	/// <summary>
	/// Applies one entry to this object's widget, active state and collider; a disabled component
	/// applies nothing, not even the active state.
	/// </summary>
	private void SetToggleData(ToggleData _data)
	{
		if (enabled == false)
		{
			return;
		}

		// Reading widget first runs Cache, which also fills the m_buttonTween read below.
		if (widget)
		{
			if (0 < ((int)mCullingType & (int)CullingType.WidgetColor))
			{
				widget.color = _data.color;
			}

			widget.enabled = _data.enableWidget;

			if (sprite)
			{
				if (0 < ((int)mCullingType & (int)CullingType.WidgetValue))
				{
					sprite.spriteName = _data.spriteName;
				}
			}
			else if (label)
			{
				if (0 < ((int)mCullingType & (int)CullingType.WidgetValue))
				{
					label.text = _data.labelText;
				}
				if (0 < ((int)mCullingType & (int)CullingType.LabelGradientTop))
				{
					label.gradientTop = _data.gradientTop;
				}
				if (0 < ((int)mCullingType & (int)CullingType.LabelGradientBottom))
				{
					label.gradientBottom = _data.gradientBottom;
				}
				if (0 < ((int)mCullingType & (int)CullingType.LabelEffectColor))
				{
					label.effectColor = _data.effectColor;
				}
			}
		}

		// Applied even when there is no widget, so an entry with activeSelf false hides the whole
		// object.
		gameObject.SetActive(_data.activeSelf);
		
		// With a UIButtonTween present, its activeCollider takes the flag instead of the collider
		// itself.
		if(m_buttonTween != null){
			m_buttonTween.activeCollider = _data.enableCollider;
		}else if (collider)
		{
			collider.enabled = _data.enableCollider;
		}
	}

	#endregion

	#region 判定用.
	void Awake()
	{
		OnListChanged();
	}
	#endregion

	#region トグルグループ.
	/// <summary>
	/// Toggles that receive this toggle's mask at the end of every ObjectUpdate.
	/// </summary>
	[SerializeField] private List<UICompositeToggle>		syncToggleList = new List<UICompositeToggle>();

	[SerializeField, HideInInspector] private UICompositeToggle		mSyncParentToggle;		// 親の値と同期する場合、親のトグルを保持しておく.

	private void NotifyToSyncParentToggle()
	{
		int idx = indexInParent;
		// -1 means the parent no longer lists this toggle; indexInParent has already dropped the
		// link.
		if (idx < 0)
		{
			return;
		}
		bool isEnabled = booleanValue;
		switch(mSyncParentToggle.mValueType)
		{
		case ValueType.Boolean:
			// Switching a child on selects it, and switching it off selects the next entry,
			// wrapping round: with three children, child 2 switched off makes the parent select
			// child 0.
			mSyncParentToggle.indexValue = (isEnabled) ? idx : ((idx + 1) % mSyncParentToggle.toggleNum);
			break;

		case ValueType.Index:
			mSyncParentToggle.indexValue = (isEnabled) ? idx : ((idx + 1) % mSyncParentToggle.toggleNum);
			break;
			
		case ValueType.Count:
			// Child 1 switched on sets the count to 2, turning on children 0 and 1; switched off,
			// it sets the count to 1.
			mSyncParentToggle.countValue = (isEnabled) ? idx + 1 : idx;
			break;
			
		case ValueType.BitMask:
			// Sets or clears only this child's bit and keeps the others.
			int bit			 = 1 << idx;
			int parentBitMask = mSyncParentToggle.bitMaskValue;
			mSyncParentToggle.bitMaskValue = (isEnabled) ?  parentBitMask | bit : parentBitMask & ~bit;
			break;
		}
	}
	#endregion

	#region 値管理.
	[SerializeField] private int mBitMaskValue;
	public bool booleanValue
	{
		// True when the lowest set bit is at position 1 or above. Setting true stores mask 2 and
		// false stores mask 1, so with a single entry the clipped mask can never read true.
		get { return (1 <= indexValue);  }
		set { indexValue = value ? 1 : 0;}
	}
	public void SetBooleanValue(bool _value){ booleanValue = _value; }

	// ラジオボタン形式.
	public int indexValue
	{
		// The index is the position of the lowest set bit, or -1 for an empty mask. Setting 2
		// stores mask 4, which the setter clears to 0 when there are only two entries.
		get{ return GetCountTailingZero(mBitMaskValue); }
		set{ bitMaskValue = (1 << value); }
	}
	public void SetIndexValue(int _value){ indexValue = _value; }

	// カウント形式.
	public int countValue
	{
		get{ return GetCountTailingZero(~mBitMaskValue); }
		// Setting 3 stores 0b111, turning on the first three entries; the getter runs the same bit
		// lookup on the inverted mask.
		set{ bitMaskValue = (1 << value) - 1; }
	}
	public void SetCountValue(int _value){ countValue = _value; }

	// BitMask形式
	public int bitMaskValue
	{
		get{ return mBitMaskValue; }
		set{
			// Bits at or above toggleNum are dropped: with three entries the mask is ANDed with 7.
			// Nothing runs when the clipped value equals the stored one, and onValueChange fires
			// only in play mode.
			int newValue = value & ((1 << toggleNum) - 1);
			if (mBitMaskValue != newValue)
			{
				mBitMaskValue = newValue;
				ObjectUpdate();
				if (Application.isPlaying)
				{
					EventDelegate.Execute(onValueChange);
				}
			}
		}
	}
	public void SetBitMaskValue(int _value){ bitMaskValue = _value; }

	/// <summary>
	/// _bit is limited to 0..31 before shifting, and the setter then drops any bit beyond
	/// toggleNum.
	/// </summary>
	public void AddBitMaskValue(int _bit){ bitMaskValue |=  (1 << (_bit & 0x1f)); }
	public void SubBitMaskValue(int _bit){ bitMaskValue &= ~(1 << (_bit & 0x1f)); }
	#endregion

	#region DataList編集系.
	/// <summary>
	/// Reruns OnListChanged so that a newly added child toggle is linked to this parent.
	/// </summary>
	public void AddToggleList(ToggleData _data)
	{
		toggleList.Add(_data);
		OnListChanged();
	}
	public void AddToggleList(UICompositeToggle _toggle)
	{
		if( toggleType != ToggleType.ToggleGroup)
		{
			return;
		}
		ToggleData data = new ToggleData(){ toggle = _toggle};
		AddToggleList(data);
	}
	public void AddToggleList(GameObject _go)
	{
		if( toggleType != ToggleType.ActiveSwitch)
		{
			return;
		}
		ToggleData data = new ToggleData(){ gameObject = _go};
		AddToggleList(data);
	}
	#endregion

	#region DataList使用系.
	private int m_maxBitMaskValue;
	// ListDataが変更された時に呼ぶ.
	private void OnListChanged()
	{
		foreach (var data in toggleList)
		{
			if (data == null)
			{
				continue;
			}
			// このクラスで扱う場合、トグルグループは bool管理と決めてしまう.
			if (data.toggle)
			{
				// Each child toggle is forced into Value and Boolean mode and pointed at this
				// toggle, overwriting what the child had set.
				data.toggle.mToggleType = ToggleType.Value;
				data.toggle.mValueType  = ValueType.Boolean;

				// 親子関係を結ぶ.
				data.toggle.mSyncParentToggle = this;
			}
		}

		m_maxBitMaskValue = (1 << toggleNum) - 1;
	}
	#endregion

	/// <summary>
	/// Returns the object of the first entry whose bit is set, or null for a Value toggle or an
	/// empty mask.
	/// </summary>
	public GameObject ActiveToggleObject
	{
		get
		{
			if (mToggleType == ToggleType.Value)
			{
				return null;
			}
			for (int i = 0; i < toggleNum; i++)
			{
				if (toggleList[i] == null)
				{
					continue;
				}
				if ((bitMaskValue & (1 << i)) > 0)
				{
					if (mToggleType == ToggleType.ActiveSwitch)
					{
						return toggleList[i].gameObject;
					}
					else if (mToggleType == ToggleType.ToggleGroup)
					{
						return toggleList[i].toggle.gameObject;
					}
				}
			}
			return null;
		}
	}

	// 親の値と同期している場合の、親において自分がどのインデックスに居るかを検索する.
	public int indexInParent
	{
		get
		{
			// Only a ToggleGroup parent counts; if its list no longer contains this toggle, the
			// link is cleared so later calls skip the search.
			if (mSyncParentToggle && mSyncParentToggle.mToggleType == ToggleType.ToggleGroup)
			{
				// ToggleListからThisのインデックスを検索.
				int index = mSyncParentToggle.toggleList.FindIndex((x) => {return x.toggle == this;});
				if (0 <= index)
				{
					return index;
				}
				else
				{
					mSyncParentToggle = null;
				}
			}
			return -1;
		}
	}

	#region ビットを調べる.

	private static int[] _countingTailingZeroTable;
	/// <summary>
	/// Built once: the constant is shifted left one place per step, and its top six bits at each
	/// step give the slot that receives the step number i.
	/// </summary>
	private static int[] countingTailingZeroTable
	{
		get{
			if( _countingTailingZeroTable == null ) {
				_countingTailingZeroTable = new int[ 64 ];

				UInt64 magicNumber = 0x03f566ed27179461;

				for( int i = 0; i < 64; ++i ) {
				_countingTailingZeroTable[ magicNumber >> 58 ] = i;
					magicNumber <<= 1;
				}
			}
			return _countingTailingZeroTable;
		}
	}

	/// <summary>
	/// Returns -1 for zero. Otherwise x &amp; -x keeps only the lowest set bit, and multiplying it
	/// by the same constant and shifting right by 58 gives a 6-bit slot in the table.
	/// </summary>
	public static int GetCountTailingZero(long x){
		if(x == 0) return -1;
		
		UInt64 lsb = (UInt64)(x & -x);
		int index = (int)( lsb * 0x03f566ed27179461 >> 58 );
		return countingTailingZeroTable[index];
	}

	#endregion

	/// <summary>
	/// Also overwrites labelText in every entry, so a later SetToggleData keeps this text instead
	/// of restoring the old one; does nothing without a label.
	/// </summary>
	public void SetLabelText(string text)
	{
		if (!label)
		{
			return;
		}
		label.text = text;
		if (toggleList != null)
		{
			foreach (var toggle in toggleList)
			{
				toggle.labelText = text;
			}
		}
	}
}
