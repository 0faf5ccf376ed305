/*
 * Sort-type selector for the card deck screen, offered both as a popup list and as a button that
 * cycles through the same four entries of SortTypeForDeck. Initial stores the starting type and
 * callback and fills the popup; a change from either control updates iconType and hands it to the
 * callback. Enum values and popup text are matched by comparing display strings, and the total,
 * physical and magic labels differ for the attack deck, so the text is rebuilt from DeckKind each
 * time it is needed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIPartsCardDeckSortButton : UIParts {
    [SerializeField]
    private UIPopupList popupList;              //  アイコンのタイプ変更　ポップアップメニュー
    [SerializeField]
    private UILabel labelSortType;              //  アイコンのタイプ表示用テキスト

    private Action<SelectedSortType> OnIconTypeChangedCallback;
    private SelectedSortType iconType;

    /// <summary>
    /// This order is both the popup item order and the cycling order of OnClick_ChangeButton; the
    /// list is static, so every instance shares it.
    /// </summary>
    public static List<SelectedSortType> SortTypeForDeck = new List<SelectedSortType>(){
        SelectedSortType.TypeTotal,
        SelectedSortType.TypePhisical,
        SelectedSortType.TypeMagic,
        SelectedSortType.TypeCost,
    };

    /// <summary>
    /// 今編集中のデッキの種類
    /// </summary>
    public uUserCardDeck.DECK_KIND DeckKind {
        get {
            return masterDataManager.statusWork.deckEditData.SelectingDeckKind;
        }
    }

    void Start() {
       
    }

    /// <summary>
    /// The callback may be null and is stored only after the popup is built, so a change event
    /// raised while CreatePopup sets the popup value would still see the previous callback, null on
    /// first use.
    /// </summary>
    public void Initial(SelectedSortType defaultValue, Action<SelectedSortType> callback = null) {
        iconType = defaultValue;

        if( popupList ) { CreatePopup(); }
        if (labelSortType) { labelSortType.text = Enum2PopupString(iconType); }

        OnIconTypeChangedCallback = callback;
    }

    /// <summary>
    /// ポップアップメニュー作成
    /// </summary>
    void CreatePopup() {
        List<string> list = new List<string>();
        foreach( SelectedSortType sortType in SortTypeForDeck ) {
            list.Add(Enum2PopupString(sortType));
        }
        popupList.items = list;
        popupList.value = Enum2PopupString(iconType);
    }

    /// <summary>
    /// Reverse lookup by display text; text that matches no entry falls back to TypeTotal, which
    /// also happens for a string built under the other deck kind.
    /// </summary>
    private SelectedSortType PopupString2Enum( String popupValue ) {
        foreach(SelectedSortType sortType in SortTypeForDeck ) {
            if(popupValue == Enum2PopupString(sortType)) {
                return sortType;
            }
        }
        return SelectedSortType.TypeTotal;
    }

    /// <summary>
    /// TypeCost and any type not listed use their alias text, which is the same for both deck
    /// kinds. Example: TypePhisical gives the physical-attack label for an ATTACK deck and the
    /// physical-defense label for any other kind.
    /// </summary>
    private String Enum2PopupString( SelectedSortType iconType ) {
        switch(iconType) {
            case SelectedSortType.TypeTotal:
                return DeckKind == uUserCardDeck.DECK_KIND.ATTACK ? "総攻" : "総防";
            case SelectedSortType.TypePhisical:
                return DeckKind == uUserCardDeck.DECK_KIND.ATTACK ? "物攻" : "物防";
            case SelectedSortType.TypeMagic:
                return DeckKind == uUserCardDeck.DECK_KIND.ATTACK ? "魔攻" : "魔防";
            default:
                return iconType.GetAlias(); 
        }
    }

    /// <summary>
    /// アイコンタイプ変更メニュー変更イベント
    /// </summary>
    /// <param name="t"></param>
    public void OnChange_DisplayParamType( UIPopupList t ) {
        LogHelper.Log("--- OnChange_DisplayParamType " + t.value );
        iconType = PopupString2Enum(t.value);
        if( OnIconTypeChangedCallback != null ) { OnIconTypeChangedCallback(iconType); }
    }

    ///<summary>
    /// アイコンタイプ変更ボタンにより順送りする
    ///</summary>
    public void OnClick_ChangeButton() {
        // IndexOf gives -1 for a type not in the list, so the cycle then starts at index 0; after
        // the last entry, TypeCost at index 3, it wraps back to 0.
        int nextIndex = SortTypeForDeck.IndexOf( iconType ) + 1;
        if(nextIndex >= SortTypeForDeck.Count ) { nextIndex = 0; }
        iconType = SortTypeForDeck[nextIndex];
        if (labelSortType) { labelSortType.text = Enum2PopupString(iconType); }
            if(OnIconTypeChangedCallback != null ) { OnIconTypeChangedCallback(iconType); }
    }
}
