/*
 * Groups compact toggles and exposes their combined state as a boolean, an index, a bit mask or a
 * count, chosen by valueType. Awake hooks OnChanged to every toggle's change event and, unless
 * countValue was assigned first, switches the first toggle on and the rest off. Each change runs
 * UpdateChange, which turns off the previously selected toggle in single-choice modes and records
 * the old values that ToString reports. Then the group's own callbacks run.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class UIToggleGroup : MonoBehaviour {

    public List<UICompactToggle> toggles = new List<UICompactToggle>();
    public List<EventDelegate> onToggleValueChange = new List<EventDelegate>();

    /// <summary>
    /// Set by Awake and by the countValue setter. While false, AddEventDelegateOnChanged forces the
    /// first toggle on and all others off.
    /// </summary>
    bool _isSet = false;
    // OnChange計算方式の種別
    public ValueType valueType;
    // OnChangeの種別
    public enum ValueType {
        Boolean, Index, BitMask, Count
    }

    [SerializeField][HideInInspector]
    CollisionMode collisionMode = CollisionMode.Normal;
    public enum CollisionMode {
        Normal = 0,
        Custom = 1,
    }

    [SerializeField][HideInInspector]
    public bool changed;
    bool oldBoolValue;
    int oldBitMaskValue;
    int oldIndexValue;
    int oldCountValue;

    public bool boolValue {
        get {
            // True only when the first toggle is on. Setting it needs at least two toggles: true
            // turns on toggle 0 and false turns on toggle 1.
            if (toggles.Count == 0 || toggles[0] == null) return false;
            return toggles[0].actived;
        }
        set {
            if (toggles.Count < 2 || toggles[0] == null || toggles[1] == null)
                return;
            toggles[value ? 0 : 1].Active(true, true);
        }
    }

    public int indexValue {
        get {
            // The getter returns the first toggle that is on, or 0 when none is. The setter
            // ignores the value already recorded and any index at or beyond the list length.
            for (int i = 0; i < toggles.Count; i++) {
                if (toggles[i] && toggles[i].actived) return i;
            }
            return 0;
        }
        set {
            if (value != oldIndexValue && value < toggles.Count) {
                for (int i = 0; i < toggles.Count; i++) {
                    if (i == value) {
                        toggles[i].Active(true, true);
                    }
                }
            }
        }
    }
    public void SetIndexValue(int _index)
    {
        LogHelper.Log("SetIndex" + _index);
        indexValue = _index;
    }

    /// <summary>
    /// ビットフィールドを設定
    /// </summary>
    public int bitMaskValue {
        get {
            int n = 0;
            for (int i = 0; i < toggles.Count; i++) {
                // Bit i stands for toggle i; toggles 0 and 2 on gives 5. The "& 31" makes toggle
                // 32 wrap onto bit 0.
                if (toggles[i] && toggles[i].actived) n += (1 << (i & 31));
            }
            return n;
        }
        set {
            for (int i = 0; i < toggles.Count; i++) {
                if (!toggles[i]) continue;
                if (0 < (value & (1 << i))) {
                    toggles[i].Active(true, true);
                }
                else {
                    toggles[i].Deactive(true, true);
                }
            }
        }
    }

    public int countValue {
        get {
            int count = toggles.Count;
            bool decided = false;

            // Counts leading toggles that are on, skipping null entries: [on, off, on] gives 1. In
            // Count mode the getter also turns off every toggle after the first one that is off,
            // so reading it can change the group.
            for (int i = 0; i < toggles.Count; i++) {
                if (!toggles[i]) continue;
                if (decided) {
                    if (valueType == ValueType.Count)
                        toggles[i].actived = false;
                }
                else if (!toggles[i].actived) {
                    count = i;
                    decided = true;
                }
            }
            return count;
        }
        set {
            _isSet = true;
            for (int i = 0; i < toggles.Count; i++) {
                if (!toggles[i]) continue;
                if (valueType == ValueType.Count) {
                    // Only Count mode reacts; setting 2 turns on toggles 0 and 1 and turns off the
                    // rest.
                    toggles[i].actived = (i < value) ? true : false;
                }
            }
        }
    }
    void SetCountValue(int _count)
    {
        countValue = _count;
    }


    /// <summary>
    /// 初回起動や再読み込み
    /// </summary>
    void Awake() {
        AddEventDelegateOnChanged();
        _isSet = true;
        UpdateChange();
    }

    void UpdateChange() {
        switch (valueType) {
            case ValueType.Boolean:
            case ValueType.Index:
                // 以前選択していたボタンを非選択にする
                int onFlag = (oldBitMaskValue & bitMaskValue);
                if (0 < onFlag) {
                    toggles[oldIndexValue].Deactive(true, false);  // 以前選択していたボタンから .Active を抜く
                }
                break;
            case ValueType.BitMask:
                break;
            case ValueType.Count:
                break;
        }
        // These are recorded after the deselection above, so they hold the state that results from
        // this change.
        oldBoolValue = boolValue;
        oldBitMaskValue = bitMaskValue;
        oldIndexValue = indexValue;
        oldCountValue = countValue;
    }

    public void OnChanged() {
        UpdateChange();
        EventDelegate.Execute(onToggleValueChange);
    }

    [ContextMenu("Auto Construct Group")]
    public void AutoConstructGroup() {
        LogHelper.Log("[Group:b]UIToggleGroup start auto constructing at <b>" + name + "</b> .");
        toggles.Clear();
        // Only direct children are searched, and they are added in hierarchy order, which sets
        // each toggle's index and bit.
        foreach (Transform child in transform) {
            var obj = child.GetComponent<UICompactToggle>();
            if ((bool)obj) {
                toggles.Add(obj);
            }
        }
    }

    /// <summary>
    /// Reports the values recorded at the last change, while ToRawString reads the toggles live. A
    /// bit mask of 5 with four toggles prints "0101(5)".
    /// </summary>
    public override string ToString() {
        switch (valueType) {
            case ValueType.Boolean:
                return oldBoolValue.ToString();
            case ValueType.Index:
                return oldIndexValue.ToString();
            case ValueType.BitMask:
                return string.Format("{0}({1})", Convert.ToString(oldBitMaskValue, 2).PadLeft(toggles.Count, '0'), oldBitMaskValue);
            case ValueType.Count:
                return oldCountValue.ToString();
        }
        return base.ToString();
    }

    /// <summary>
    /// ラベルの追加情報無しでAPI向けに値を返す
    /// </summary>
    public string ToRawString()
    {
        switch (valueType)
        {
            case ValueType.Boolean:
                return boolValue.ToString();
            case ValueType.Index:
                return indexValue.ToString();
            case ValueType.BitMask:
                return string.Format("{0}({1})", Convert.ToString(bitMaskValue, 2).PadLeft(toggles.Count, '0'), bitMaskValue);
            case ValueType.Count:
                return countValue.ToString();
        }
        return base.ToString();
    }



    public void AddEventDelegateOnChanged() {
        bool isFirst = true;
        foreach (var obj in toggles) {
            if (obj) {
                // In Normal mode, Boolean and BitMask groups put their toggles in checkbox mode
                // and Index and Count groups put them in toggle mode. Custom mode leaves each
                // toggle as it is.
                if (collisionMode == CollisionMode.Normal) {
                    if (valueType == ValueType.BitMask || valueType == ValueType.Boolean) {
                        obj.SetCollisionCheckboxMode();
                    }
                    else {
                        obj.SetCollisionToggleMode();
                    }
                }
                if(!_isSet){
                    if (isFirst) {
                        isFirst = false;
                        obj.Active(true, false);
                    }
                    else {
                        obj.Deactive(true, false);
                    }
                }
                EventDelegate.Add(obj.onChange, OnChanged);
            }
        }
    }
}
