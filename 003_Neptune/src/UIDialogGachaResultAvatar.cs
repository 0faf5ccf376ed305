/*
 * Lists the avatars and rainbow orbs obtained from a gacha in a scrollable dialog that resizes to
 * fit. SetView rebuilds the list from a fresh copy of the list box: one avatar row per new hit
 * card with a bonus avatar, one per bonus hit with an avatar, and one orb row per rainbow orb
 * entry, then picks a title. A coroutine then waits one frame, measures the list between its top
 * and bottom markers, and sizes the frame, clip area and title to match. Closing through OK or
 * back runs Callback and fades out, first showing a one-time orb help image if any orb was listed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogGachaResultAvatar : UIDialog
{
	public System.Action Callback;

	/// <summary>
	/// Clamp range for the inner frame height in ChangeFrameSize; lists at or past either bound
	/// keep scrolling on.
	/// </summary>
	private const int INNER_FRAME_MIN_HEIGHT = 10;
	private const int INNER_FRAME_MAX_HEIGHT = 758;
	[SerializeField]
	private GameObject DialogFrameObject = null;
	[SerializeField]
	private GameObject InnerFrameObject = null;
	[SerializeField]
	private GameObject ListAvatarOriginal = null;
	[SerializeField]
	private GameObject ListOrbOriginal = null;
	[SerializeField]
	private GameObject ListBoxOriginal = null;
	/// <summary>
	/// Working copy of ListBoxOriginal, replaced on each SetListObject call.
	/// </summary>
	private GameObject ListBox = null;
	[SerializeField]
	private GameObject ListBoxParent = null;
	[SerializeField]
	private GameObject ListTop = null;
	[SerializeField]
	private GameObject ListBottom = null;
	/// <summary>
	/// Must be filled before SetView, since SetListObject iterates it.
	/// </summary>
	[HideInInspector]
	public List<RaibowOrbCardData> rainbowOrbCardDataList;
	[SerializeField]
	UICanvasWidgetBase Canvas = null;
	[SerializeField]
	UICompositeToggle toggleTitle = null;

	public enum TitleType
	{
		NONE,
		AVATAR,
		AVATAR_ORB,
		ORB
	};
	/// <summary>
	/// Derived in SetListObject from the kinds of rows added; NONE leaves the title toggle as it
	/// is.
	/// </summary>
	public TitleType titleType = TitleType.NONE;

	/// <summary>
	/// Set when any orb row is shown; makes FadeOut offer the orb help once.
	/// </summary>
	private bool isShowOrbExchange = false;

	protected override IEnumerator Init()
	{
		Canvas.CanvasIn();
		yield return null;
	}

	protected override void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, Canvas.FadeIn());
	}

	public void SetView()
	{
		// Without either row template, nothing is built and the frame is not resized.
		if (ListAvatarOriginal == null)
		{
			return;
		}

		if (ListOrbOriginal == null)
		{
			return;
		}

		SetListObject();

		//額縁のサイズをなんとかする
		RsUtil.StartCoroutineSafe(this, ChangeFrameSize());
	}

	private void SetListObject()
	{
		//リストオブジェクトが配置されているフレームもTransformのPositionを動かすと内部に配置しているオブジェクトのPositionもずれてしまうので
		//内部に配置する場合はアルファもゼロにして配置
		//内部に配置した後にアルファ値を１に戻す
		ListAvatarOriginal.GetComponent<UIPanel>().alpha = 0;
		ListOrbOriginal.GetComponent<UIPanel>().alpha = 0;

		if (ListBox != null)
		{
			// The previous list copy is destroyed, so repeated calls do not stack lists.
			Destroy(ListBox);
		}
		ListBox = Instantiate(ListBoxOriginal) as GameObject;
		ListBox.transform.parent = ListBoxParent.transform;
		ListBox.transform.localPosition = new Vector3(-222, 245, 0);
		ListBox.transform.localScale = new Vector3(1, 1, 1);

		//Topの座標移動するために親子関係外す
		ListTop.transform.parent = ListBox.transform;

		// The isShow flags record whether any row of each kind was added and decide the title. The
		// isTitle flags stay true until the first row of their kind, so only that row shows a
		// heading.
		bool isShowOrb = false;
		bool isShowAvatar = false;
		bool isAvatarTitle = true;
		bool isOrbTitle = true;
		//scrollViewの更新のタイミングがあるのでここでは生成したオブジェクトは違うリストに保持しておいて
		//更新後に配置する
		GameObject list;
		List<UIPartsGachaAvalonResultAvatarList> listBoxList = new List<UIPartsGachaAvalonResultAvatarList>();
		UIPartsGachaAvalonResultAvatarList view;
		for (int i = 0; i < masterDataManager.Instance.GachaPlay.hitCard.Count; i++)
		{
			int avatarId = masterDataManager.Instance.GachaPlay.hitCard[i].BonusAvatarId;
			// CheckIsNewCard receives the loop index, so it depends on the current order of
			// hitCard.
			SceneResultTextureCardGacha2 tempMemoryInstance = new SceneResultTextureCardGacha2();

			//アバターがセットされていて、新規入手
			if ( (0 < avatarId) && (tempMemoryInstance.CheckIsNewCard(i)) )
			{
				list = Instantiate(ListAvatarOriginal) as GameObject;
				view = list.GetComponent<UIPartsGachaAvalonResultAvatarList>();
				listBoxList.Add(view);

				if (view == null)
				{
					continue;
				}

				if (isAvatarTitle)
				{
					view.ShowTitle();
					isAvatarTitle = false;
				}
				else
				{
					view.HideTitle();
				}

				JobAvatarData jobAvatarData = masterDataManager.Instance.GetJobAvatarData(avatarId);
				view.ImageId = jobAvatarData.JobAvatarId;
				view.AvatarName = jobAvatarData.JobAvatarTitle;
				ExtendRewardData extendReawrdData = UISupporter.GetExtendRewardGachaData(masterDataManager.Instance.GachaPlay.hitCard[i].extendRewardId);
				// The card id falls back to 0 when the extend-reward entry is missing.
				int cardId = 0;
				if( extendReawrdData != null )
				{
					cardId = extendReawrdData.AssetValue;
				}
				CardData cardData = masterDataManager.Instance.GetCardData(cardId);
				view.WeaponName = cardData.Name;

				view.transform.localPosition = Vector3.zero;
				//カードか、アバターか、オーブか判定
				view.SetView();
				list.transform.parent = ListBox.transform;
				//ドラック座標設定
				list.GetComponent<UIDragScrollView>().scrollView = ListBox.GetComponent<UIScrollView>();
				//縮尺　なんかオブジェクトのサイズがおかしいので１に戻す
				list.transform.localScale = new Vector3(1, 1, 1);
				list.GetComponent<UIPanel>().alpha = 1;
				isShowAvatar = true;
			}
		}
		// Bonus hits need only a positive avatar id; there is no new-card check here.
		for (int i = 0; i < masterDataManager.Instance.GachaPlay.hitBonus.Count; i++)
		{
			int AvatarID = masterDataManager.Instance.GachaPlay.hitBonus[i].BonusAvatarId;
			SceneResultTextureCardGacha2 MemoryInstance = new SceneResultTextureCardGacha2();

			//アバターがセットされている
			if (0 < AvatarID)
			{
				list = Instantiate(ListAvatarOriginal) as GameObject;
				view = list.GetComponent<UIPartsGachaAvalonResultAvatarList>();
				listBoxList.Add(view);

				if (view == null)
				{
					continue;
				}

				if (isAvatarTitle)
				{
					view.ShowTitle();
					isAvatarTitle = false;
				}
				else
				{
					view.HideTitle();
				}

				JobAvatarData jobAvatarData = masterDataManager.Instance.GetJobAvatarData(AvatarID);
				view.ImageId = jobAvatarData.JobAvatarId;
				view.AvatarName = jobAvatarData.JobAvatarTitle;
				ExtendRewardData extendRewardData = UISupporter.GetExtendRewardGachaData(masterDataManager.Instance.GachaPlay.hitBonus[i].extendRewardId);
				int cardId = (extendRewardData == null) ? 0 : extendRewardData.AssetValue ;
				CardData cardData = masterDataManager.Instance.GetCardData(cardId);
				view.WeaponName = cardData.Name;

				view.transform.localPosition = Vector3.zero;
				//カードか、アバターか、オーブか判定
				view.SetView();
				list.transform.parent = ListBox.transform;
				//ドラック座標設定
				list.GetComponent<UIDragScrollView>().scrollView = ListBox.GetComponent<UIScrollView>();
				//縮尺　なんかオブジェクトのサイズがおかしいので１に戻す
				list.transform.localScale = new Vector3(1,1,1);
				list.GetComponent<UIPanel>().alpha = 1; 
				isShowAvatar = true;
			}
		}
		for (int i = 0; i < rainbowOrbCardDataList.Count; i++)
		{
			//>> オーブの表示処理
			list = Instantiate(ListOrbOriginal) as GameObject;
			view = list.GetComponent<UIPartsGachaAvalonResultAvatarList>();
			listBoxList.Add(view);

			if (view == null)
			{
				continue;
			}

			if (isOrbTitle)
			{
				view.ShowTitle();
				isOrbTitle = false;
			}
			else
			{
				view.HideTitle();
			}

			//オーブのランク設定
			switch (rainbowOrbCardDataList[i].CardRarelityType)
			{
				// Maps the rarity to its rank label, for example STAR5 shows SSR. A value not
				// listed leaves WeaponRankName unchanged.
				case CardData.eCardRare.NONE:
					view.WeaponRankName =  "なし";
					break;
				case CardData.eCardRare.STAR1:
					view.WeaponRankName =  "N";
					break;
				case CardData.eCardRare.STAR2:
					view.WeaponRankName =  "R";
					break;
				case CardData.eCardRare.STAR3:
					view.WeaponRankName =  "RR";
					break;
				case CardData.eCardRare.STAR4:
					view.WeaponRankName =  "SR";
					break;
				case CardData.eCardRare.STAR5:
					view.WeaponRankName =  "SSR";
					break;
				case CardData.eCardRare.STAR6:
					view.WeaponRankName =  "LR";
					break;
				case CardData.eCardRare.STAR7:
					view.WeaponRankName =  "GR";
					break;
			}

			view.OrbImageId = rainbowOrbCardDataList[i].cardId;
			view.WeaponName = rainbowOrbCardDataList[i].cardname;
			view.transform.localPosition = Vector3.zero;
			//カードか、アバターか、オーブか判定
			view.SetView(true);
			// Any orb row makes FadeOut consider the orb help.
			isShowOrbExchange = true;

			list.transform.parent = ListBox.transform;
			//ドラック座標設定
			list.GetComponent<UIDragScrollView>().scrollView = ListBox.GetComponent<UIScrollView>();
			//縮尺　なんかオブジェクトのサイズがおかしいので１に戻す
			list.transform.localScale = new Vector3(1, 1, 1);
			list.GetComponent<UIPanel>().alpha = 1; 
			isShowOrb = true;

			
			//<< オーブの表示処理
		}

        //最下行の下線消すぜ
        if (0 < listBoxList.Count)
        {
            // Only the last row created has its underline hidden, whichever kind it is.
            listBoxList[listBoxList.Count - 1].goLine_Orb.GetComponent<UISprite>().alpha = 0;
        }

		// ListBottom is moved in after all rows, and its position marks the end of the list that
		// ChangeFrameSize measures.
		ListBottom.transform.parent = ListBox.transform;

		// The table is enabled only once all rows and both markers are its children.
		ListBox.GetComponent<UITable>().enabled = true;

		//タイトルを変更
		if (isShowAvatar && isShowOrb)
		{
			titleType = TitleType.AVATAR_ORB;
		}
		else if (isShowAvatar)
		{
			titleType = TitleType.AVATAR;
		}
		else if (isShowOrb)
		{
			titleType = TitleType.ORB;
		}
		else
		{
			titleType = TitleType.NONE;
		}

		// Index 0, 1 and 2 stand for avatar, avatar plus orb, and orb; NONE sets nothing.
		switch (titleType)
		{
			case TitleType.AVATAR:
				this.toggleTitle.SetIndexValue(0);
				break;
			case TitleType.AVATAR_ORB:
				this.toggleTitle.SetIndexValue(1);
				break;
			case TitleType.ORB:
				this.toggleTitle.SetIndexValue(2);
				break;
		}
	}

	private IEnumerator ChangeFrameSize()
	{
		bool isScrollEnabled = true;

		//生成したオブジェクトの高さをここで取得すると大きい数値が取得される
		//一回更新を挟んで取得する事で想定していた値が取れるように修正
		yield return null;

		int frameHeight = 0;
		float listHeight = System.Math.Abs(ListBottom.transform.localPosition.y - ListTop.transform.localPosition.y);
		// Trace: a height of 400 gives a 400 frame and turns scrolling off. A height of 900 clamps
		// to 758 and a height of 5 rises to 10, and both keep scrolling on.
		if (listHeight <= INNER_FRAME_MIN_HEIGHT)
		{
			frameHeight = INNER_FRAME_MIN_HEIGHT;
		}
		else if (INNER_FRAME_MAX_HEIGHT <= listHeight)
		{
			frameHeight = INNER_FRAME_MAX_HEIGHT;
		}
		else
		{
			frameHeight = (int)listHeight;
			isScrollEnabled = false;
		}

		//中身部分・外側フレームのサイズを調整
		InnerFrameObject.GetComponent<UISprite>().SetDimensions(488, frameHeight);
		// The outer frame is always 52 wider and 180 taller than the inner one.
		DialogFrameObject.GetComponent<UISprite>().SetDimensions(540, frameHeight + 180);

		//リスト部分のクリッピングエリアを更新
		float clipRangeX = ListBoxParent.GetComponent<UIPanel>().clipRange.x;
		float clipRangeY = ListBoxParent.GetComponent<UIPanel>().clipRange.y;
		float clipRangeZ = ListBoxParent.GetComponent<UIPanel>().clipRange.z;
		float adjustRangeY = -70;
		float adjustHeight = -18;
		// The clip centre y is shifted by -70 from its current value, so each run moves it again.
		// The clip height is frameHeight - 18, so a 400 frame gives 382.
		ListBoxParent.GetComponent<UIPanel>().clipRange = new Vector4(clipRangeX, clipRangeY + adjustRangeY, clipRangeZ, frameHeight + adjustHeight);
		ListBoxParent.GetComponent<UIScrollView>().ResetPosition();

		//タイトルの位置を一緒に変更
		float adjustTitleHeight = 85;
		// frameHeight / 2 is integer division: 401 gives 200, so the title y is 285.
		toggleTitle.transform.localPosition = new Vector3(toggleTitle.transform.localPosition.x, frameHeight / 2 + adjustTitleHeight, toggleTitle.transform.localPosition.z);
		//スクロール可能か設定する
		ListBoxParent.GetComponent<UIScrollView>().enabled = isScrollEnabled;
	}

	/// <summary>
	/// OK押した時の処理 
	/// </summary>
	private void OnClick_OkButton()
	{
		// Callback runs right after the fade-out starts, without waiting for the help image or the
		// close.
		RsUtil.StartCoroutineSafe(this, FadeOut());
		if (Callback != null)
		{
			Callback();
		}
	}

	/// <summary>
	/// 戻るボタンの処理はOKボタンと同一の処理にする
	/// </summary>
	public override void OnClick_BackButton()
	{
		// Same order as OK: the fade starts, then Callback runs at once.
		RsUtil.StartCoroutineSafe(this, FadeOut());
		if (Callback != null)
		{
			Callback();
		}
	}

	/// <summary>
	/// ダイアログの閉じる処理
	/// </summary>
	private IEnumerator FadeOut()
	{
		// The help is shown only when an orb row was listed and the saved first-help flag is still
		// false.
		if (isShowOrbExchange && RsSingleton<SaveDataManager>.Instance.localSaveData.isFirstHelpOrb == false)
		{
			UIDialogHelpImage dialog = RsGUIManager.ReqDialog<UIDialogHelpImage>("UIDialogHelpImage");
			if (dialog != null)
			{
				string[] filePath = { "UIParts/Help/ST_MonsterSubjugation_02" };
				List<string> helpFilePath = new List<string>(filePath);

				bool isFinish = false;
				dialog.Boot(() =>
								{
									isFinish = true;
								}, helpFilePath, UIDialogHelpImage.TOUCH_TYPE.CIRCLE);
				// Polls each frame until the help dialog's finish callback sets isFinish.
				while (isFinish == false)
				{
					yield return null;
				}

				//初回表示フラグを更新
				RsSingleton<SaveDataManager>.Instance.localSaveData.isFirstHelpOrb = true;
				// The flag is saved only after the help was shown; if the dialog request returns
				// null, the flag stays false and the dialog closes directly.
				RsSingleton<SaveDataManager>.Instance.Save();
			}
		}

		base.OnClick_BackButton();
	}
}
