/*
 * Renders one guild-battle member row in one of three views chosen through Toggle_ViewSwitch: a
 * main view with avatar, points and effect icons, an effect view with effect text, and a tension
 * gauge. SetData stores the member status and calls Refresh. Refresh filters the member's effect
 * list against master data, picks the view and fills the shared widgets and the active view's
 * widgets. Effects are laid out in fixed-size containers; when there are more effects than fit,
 * extra containers are cloned from the first and a coroutine cross-fades between them. SwitchView
 * changes only the view index and rebuilds the matching effect display without reloading member
 * data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIPartsGVGTargetItem : MonoBehaviour
{
	#region Enum
	// Toggle_ViewSwitchのインデックス
	private enum ViewMode
	{
		/// <summary>
		/// Refresh and SwitchView assign and compare these values directly as
		/// Toggle_ViewSwitch.indexValue.
		/// </summary>
		Main = 0,
		Effect = 1,
		Tension = 2,
	}
	#endregion

	#region Inspector
	[SerializeField] private GameObject Obj_CantSelect;
	[SerializeField] private UILabel Label_Nickname;
	[SerializeField] private UITexture Texture_PvpLeagueIcon;
	[SerializeField] private UICompositeToggle Toggle_ViewSwitch;

	[Header("Main View")]
	[SerializeField] private UITexture Texture_AvatarIcon;
	[SerializeField] private GameObject Obj_NotJoin;
	[SerializeField] private UILabel Label_Point;
	[SerializeField] private UILabel Label_PointMax;
	[SerializeField] private UILabel Label_LeagueName;
	[SerializeField] private UILabel Label_Rank;
	[SerializeField] private UICompositeToggle Toggle_Kakuremi;
	[SerializeField] private UILabel Label_NoEffectIconView;
	[SerializeField] private List<UIPartsGVGTargetItemEffectContainer> EffectIconContainer; // 入りきらない分は複数コンテナを切り替えて表示

	[Header("Effect View")]
	[SerializeField] private UILabel Label_NoEffect;
	[SerializeField] private List<UIPartsGVGTargetItemEffectContainer> EffectContainer; // 文字列リスト

	[Header("Tension View")]
	[SerializeField] private UITexture Texture_AvatarIconForTensionView;
	[SerializeField] private GameObject Obj_NotJoinForTensionView;
	[SerializeField] private UILabel Label_PointForTensionView;
	[SerializeField] private UILabel Label_PointMaxForTensionView;
	[SerializeField] private UIBar Bar_Tension;
	[SerializeField] private UILabel Label_Tension;
	[SerializeField] private UILabel Label_TensionMax;
	#endregion

	#region Field
	// メンバーの表示にデッキ表示モードを使用する
	private bool IsDeckView; 
	// 応援モードで表示しているか
	private bool ModeCheer;
	// 本コンポーネントのボタン用
	public Action<UIPartsGVGTargetItem> OnClickCallback;
	#endregion

	#region Variable ゲーム変数
	// サーバーから受け取っているメンバー単位のリザルトデータ
	private GVGStatus.User targetUserStatus;
	// この項目で表示しているエフェクト
	private List<APISocketCallbackGvGEffectData> DisplayEffects;
	// 長押し時にダイアログの二重展開を防ぐ
	private bool _show;
	#endregion

	#region Processing プロパティ・セット
	/// <summary>
	/// Both properties read targetUserStatus, which is null until SetData has run.
	/// </summary>
	public int TargetUserId { get { return targetUserStatus.userId; } }
	public int TargetUserPoint { get { return targetUserStatus.point; } }

	public void SetData(GVGStatus.User targetUserStatus
					  , AbilityData abilityData
					  , bool _isDeckView)
	{
		// メモリへ
		this.targetUserStatus = targetUserStatus;
		// 表示状態
		IsDeckView = _isDeckView;
		// 再描画
		Refresh(abilityData);
	}

	/// <summary>
	/// Requires a prior SetData call and a non-null abilityData. It builds the filtered effect
	/// list, replaces DisplayEffects only when that list differs, sets the view index, and then
	/// writes the widgets of the selected view.
	/// </summary>
	public void Refresh(AbilityData abilityData)
	{
		// 選択不可
		Obj_CantSelect.SetActive(targetUserStatus.IsMe && abilityData.CantSelectSelf);

		//----------------------------
		// Refreshの都度、エフェクト表示データの有効化判定をサボると、
		// 表示・非表示化AnimationがRefresh連続呼出によって取り消されてしまう。
		//----------------------------
		List<APISocketCallbackGvGEffectData> newEffects = new List<APISocketCallbackGvGEffectData>();
		// A null effectList leaves newEffects empty. On the first Refresh this still counts as a
		// change, so the "no effect" labels get shown.
		if (targetUserStatus.effectList != null)
		{
			foreach (APISocketCallbackGvGEffectData data in targetUserStatus.effectList)
			{
				// 魔法ID、魔法データの対象者が有効か
				AbilityData aData = masterDataManager.Instance.GetAbilityData(data.abilityId);
				// An effect is dropped if its ability or effect type has no master-data row.
				if (aData == null) continue;

				//----------------------------
				// 表示判定によるスキップ
				//----------------------------
				AbilityEffectData eData = masterDataManager.Instance.GetAbilityEffectData(data.effectType);
				if (eData == null) continue;
				// Each effect type carries separate visibility flags for allies and enemies, and
				// the member's side decides which flag applies.
				if (targetUserStatus.IsEnemy == false && eData.ShowInAllyEffects == false) continue;
				if (targetUserStatus.IsEnemy == true && eData.ShowInEnemyEffects == false) continue;

				//----------------------------
				// 表示処理
				//----------------------------
				// 魔法
				newEffects.Add(data);
			}
		}
		// When the list is unchanged, DisplayEffects and any running fade coroutines are left as
		// they are.
		bool isDisplayEffectChanged = HasChangedEffects(newEffects);
		if (isDisplayEffectChanged)
		{
			DisplayEffects = newEffects;
		}
		//----------------------------
		// 最終的に表示状態
		//----------------------------
		// 応援
		if (abilityData.IsCheer)
		{
			// 応援型の場合は、ゲージ固定
			Toggle_ViewSwitch.indexValue = (int)ViewMode.Tension;
			// ModeCheer is what lets SwitchView return to the Tension view later.
			ModeCheer = true;
		}
		else
		{
			// When not cheering, deck view shows the effect text list and otherwise the main
			// avatar view.
			Toggle_ViewSwitch.indexValue = IsDeckView
				? (int)ViewMode.Effect
				: (int)ViewMode.Main;
		}

		// 共通表示項目
		if (Label_Nickname != null)
		{
			Label_Nickname.text = targetUserStatus.nickname;
		}
		if (Texture_PvpLeagueIcon != null)
		{
			// The icon loads asynchronously, so the texture is assigned whenever the callback
			// runs, which can be after Refresh returns.
			RsSingleton<RsAssetManager>.Instance.LoadLeagueRankIconAsync(targetUserStatus.pvpRank, (x) =>
			{
				Texture_PvpLeagueIcon.mainTexture = x;
			});
		}

		// 開封ステータス表示
		if (Toggle_ViewSwitch.indexValue == (int)ViewMode.Main)
		{
			// These main-view widgets are written only while Main is the selected view.
			if (Texture_AvatarIcon != null)
			{
				RsSingleton<RsAssetManager>.Instance.LoadAvatarIconAsync(targetUserStatus.jobAvatarId, (x) =>
				{
					Texture_AvatarIcon.mainTexture = x;
				});
				// 左右反転
				if (targetUserStatus.IsEnemy)
				{
					// 右向き 
					Texture_AvatarIcon.flip = UIBasicSprite.Flip.Horizontally;
				}
				else
				{
					// 左向き
					Texture_AvatarIcon.flip = UIBasicSprite.Flip.Nothing;
				}
				// 行動判定
				if (targetUserStatus.joinFlg == 0)
				{
					// 未参加は灰色
					Texture_AvatarIcon.shader = masterDataManager.Instance.ShaderRef(masterDataManager.ShaderType.GrayScale);
				}
				else
				{
					// 行動可能状態
					Texture_AvatarIcon.shader = masterDataManager.Instance.ShaderRef(masterDataManager.ShaderType.TransparentColored);
				}
			}
			if (Obj_NotJoin != null)
			{
				// joinFlg 0 both grays the avatar above and shows this overlay.
				Obj_NotJoin.SetActive(targetUserStatus.joinFlg == 0);
			}
			if (Label_Point != null)
			{
				Label_Point.text = targetUserStatus.point.ToString();
			}
			if (Label_PointMax != null)
			{
				Label_PointMax.text = targetUserStatus.maxPoint.ToString();
			}
			if (Label_LeagueName != null)
			{
				Label_LeagueName.text = targetUserStatus.PvpRankName;
			}
			if (Label_Rank != null)
			{
				// レベル
				Label_Rank.text = targetUserStatus.level.ToString();
			}
			// Toggle_Kakuremi is on only while the member is a hidden enemy.
			if (targetUserStatus.IsEnemy && targetUserStatus.IsKakuremi)
			{
				if (Toggle_Kakuremi != null)
				{
					Toggle_Kakuremi.booleanValue = true;
				}
			}
			else if (Toggle_Kakuremi != null)
			{
				Toggle_Kakuremi.booleanValue = false;
			}
			// 顔アイコンビューの開封エフェクト
			if (isDisplayEffectChanged) RefreshEffectIcon();
		}

		// 文字列開封ビュー
		if (isDisplayEffectChanged) RefreshEffect();

		// テンションビュー
		if (Toggle_ViewSwitch.indexValue == (int)ViewMode.Tension)
		{
			if (Texture_AvatarIconForTensionView != null)
			{
				// Tension view uses the tall avatar variant, and unlike the main view it is not
				// flipped for enemies.
				RsSingleton<RsAssetManager>.Instance.LoadAvatarTallIconAsync(targetUserStatus.jobAvatarId, (x) =>
				{
					Texture_AvatarIconForTensionView.mainTexture = x;
				}, true);

				// 行動判定
				if (targetUserStatus.joinFlg == 0)
				{
					// 未参加は灰色
					Texture_AvatarIconForTensionView.shader = masterDataManager.Instance.ShaderRef(masterDataManager.ShaderType.GrayScale);
				}
				else
				{
					// 行動可能状態
					Texture_AvatarIconForTensionView.shader = masterDataManager.Instance.ShaderRef(masterDataManager.ShaderType.TransparentColored);
				}
			}
			if (Obj_NotJoinForTensionView != null)
			{
				Obj_NotJoinForTensionView.SetActive(targetUserStatus.joinFlg == 0);
			}
			if (Label_PointForTensionView != null)
			{
				Label_PointForTensionView.text = targetUserStatus.point.ToString();
			}
			if (Label_PointMaxForTensionView != null)
			{
				Label_PointMaxForTensionView.text = targetUserStatus.maxPoint.ToString();
			}
			if (Label_Tension != null)
			{
				Label_Tension.text = targetUserStatus.Tension.ToString();
			}
			if (Label_TensionMax != null)
			{
				Label_TensionMax.text = targetUserStatus.TensionMax.ToString();
			}
			if (Bar_Tension != null)
			{
				// The range is set before Value, so the value is applied against the current
				// TensionMax.
				Bar_Tension.ValueMin = 0;
				Bar_Tension.ValueMax = targetUserStatus.TensionMax;
				Bar_Tension.Value = targetUserStatus.Tension;
			}
		}
	}

	/// <summary>
	/// Only the view index and effect containers change here; the Tension-view widgets keep
	/// whatever the last Refresh wrote.
	/// </summary>
	public void SwitchView(bool _isDeckView)
	{
		IsDeckView = _isDeckView;

		// Deck view takes precedence over cheer here, whereas Refresh forces Tension for cheer
		// abilities. For example, with ModeCheer true and _isDeckView true, this picks Effect.
		var val = IsDeckView
				? (int)ViewMode.Effect
				: ModeCheer
				? (int)ViewMode.Tension
				: (int)ViewMode.Main;
		Toggle_ViewSwitch.indexValue = val;
		if (Toggle_ViewSwitch.indexValue == (int)ViewMode.Main)
		{
			// 顔アイコンビューの開封エフェクト
			RefreshEffectIcon();
		}
		else if (Toggle_ViewSwitch.indexValue == (int)ViewMode.Effect)
		{
			// 文字列開封ビュー
			RefreshEffect();
		}
	}
	#endregion

	#region Callback
	/// <summary>
	/// Passes this row to OnClickCallback and does nothing when no callback is set.
	/// </summary>
	void OnClick_Self()
	{
		if (OnClickCallback != null) OnClickCallback(this);
	}

	/// <summary>
	/// _show stays true until the callback given to ReqDialog runs, so repeated long presses open
	/// only one dialog.
	/// </summary>
	void OnLongPress()
	{
		if (_show) return;
		_show = true;
		// 表示
		UIDialogGVGAssistEffectSingle dialog =
			RsGUIManager.ReqDialog<UIDialogGVGAssistEffectSingle>("Guild/UIDialogGVGAssistEffectSingle", true,
				(x) =>
				{
					_show = false;
				}, null);
		// The target is assigned on the returned dialog after ReqDialog has created it.
		dialog.TargetUserId = targetUserStatus.userId;
	}
	#endregion

	#region Logic
	// 表示項目の種類の比較チェック
	private bool HasChangedEffects(List<APISocketCallbackGvGEffectData> _newEffects)
	{
		// When DisplayEffects is null, as on the first Refresh, the list always counts as changed.
		if (DisplayEffects == null) return true;
		if (_newEffects.Count != DisplayEffects.Count) return true;
		// The lists count as equal only with the same elements in the same order, so a reordered
		// list also triggers a rebuild.
		for (int i = 0; i < _newEffects.Count; i++)
		{
			if (!_newEffects[i].Equals(DisplayEffects[i]))
			{
				return true;
			}
		}
		return false;
	}

	private int EffectIconAnimIndex;
	private Coroutine EffectIconAnimCoroutine;
	/// <summary>
	/// Splits DisplayEffects into pages of ItemSize slots, with one container per page. It grows or
	/// shrinks EffectIconContainer to match, fills the slots and restarts the fade loop.
	/// </summary>
	private void RefreshEffectIcon()
	{
		EffectIconAnimIndex = 0;

		// リストへ表示項目データ内容を教える
		Label_NoEffectIconView.gameObject.SetActive(DisplayEffects.Count == 0);
		// Page count is a ceiling division. For example, ItemSize 3 with 7 effects gives 7/3 = 2,
		// and the remainder 1 raises it to 3 containers.
		int itemSize = EffectIconContainer[0].ItemSize;
		int itemCount = DisplayEffects.Count / itemSize;
		if (DisplayEffects.Count % itemSize > 0) itemCount++;
		for (int i = 0; i < itemCount; i++)
		{
			if (EffectIconContainer.Count > i)
			{
				EffectIconContainer[i].gameObject.SetActive(true);
				EffectIconContainer[i].Reset();
			}
			else
			{
				// Clones take the first container's parent, scale and position, so all pages sit
				// stacked and only their alpha tells them apart.
				UIPartsGVGTargetItemEffectContainer ef = Instantiate(EffectIconContainer[0]);
				ef.transform.parent = EffectIconContainer[0].transform.parent;
				ef.transform.localScale = EffectIconContainer[0].transform.localScale;
				ef.transform.localPosition = EffectIconContainer[0].transform.localPosition;
				EffectIconContainer.Add(ef);
			}
		}
		// The loop walks backwards so RemoveAt does not shift indexes still to be visited.
		// Container 0 is hidden instead of destroyed because it is the template for later clones,
		// so zero effects leaves one hidden container.
		for (int i = EffectIconContainer.Count - 1; i >= 0; i--)
		{
			if (i >= itemCount)
			{
				if (i == 0)
					EffectIconContainer[i].gameObject.SetActive(false);
				else
				{
					Destroy(EffectIconContainer[i].gameObject);
					EffectIconContainer.RemoveAt(i);
				}
			}
		}
		for (int i = 0; i < DisplayEffects.Count; i++)
		{
			// Effect i goes to page i / itemSize, slot i % itemSize. With itemSize 3, effect 5
			// lands in container 1, slot 2.
			EffectIconContainer[i / itemSize].SetData(i % itemSize, DisplayEffects[i]);
		}

		StartEffectIconAnim();
	}

	private void StartEffectIconAnim()
	{
		// Stopping the old loop keeps two coroutines from fading the same containers.
		if (EffectIconAnimCoroutine != null) StopCoroutine(EffectIconAnimCoroutine);

		// 最初を表示状態にし、以降を透明化
		EffectIconContainer[0].GetComponent<UIWidget>().alpha = 1f;
		for (int i = 1; i < EffectIconContainer.Count; i++)
		{
			// Every page except the first starts at alpha 1/255, which is the same value the
			// fade-out tweens to.
			EffectIconContainer[i].GetComponent<UIWidget>().alpha = 1f / 255f;
		}

		// エフェクトコンテナが2つ以上ある場合はスイッチングアニメ開始
		if (EffectIconContainer.Count < 2) return;
		// A single page needs no cycling, so no coroutine is started.
		EffectIconAnimCoroutine = RsUtil.StartCoroutineSafe(this, SwitchEffectIconAnim());
	}

	private IEnumerator SwitchEffectIconAnim()
	{
		while (true)
		{
			// 現在表示しているコンテナ
			int _currentIndex = EffectIconAnimIndex;
			// 次に表示するコンテナ
			EffectIconAnimIndex = ++EffectIconAnimIndex % EffectIconContainer.Count;
			// The index wraps modulo the container count. With 3 containers the pages shown go 0,
			// 1, 2, 0, and so on.
			int _nextIndex = EffectIconAnimIndex;

			// 待機
			yield return new WaitForSeconds(4f);

			// 消すコンテナ
			TweenAlpha.Begin(EffectIconContainer[_currentIndex].gameObject, 0.3f, 1f / 255f);
			// 待機
			yield return new WaitForSeconds(0.3f);
			// 表示するコンテナ
			TweenAlpha.Begin(EffectIconContainer[_nextIndex].gameObject, 0.3f, 1f);
		}
	}

	// エフェクト文字列ビュー
	private int EffectAnimIndex;
	private Coroutine EffectAnimCoroutine;
	/// <summary>
	/// Same paging, pruning and fade cycle as RefreshEffectIcon, applied to the text containers and
	/// Label_NoEffect. Its own index and coroutine let both views animate independently.
	/// </summary>
	private void RefreshEffect()
	{
		EffectAnimIndex = 0;

		// 表示データへ表示項目データ内容を教える
		Label_NoEffect.gameObject.SetActive(DisplayEffects.Count == 0);
		int itemSize = EffectContainer[0].ItemSize;
		int itemCount = DisplayEffects.Count / itemSize;
		if (DisplayEffects.Count % itemSize > 0) itemCount++;
		for (int i = 0; i < itemCount; i++)
		{
			if (EffectContainer.Count > i)
			{
				EffectContainer[i].gameObject.SetActive(true);
				EffectContainer[i].Reset();
			}
			else
			{
				UIPartsGVGTargetItemEffectContainer ef = Instantiate(EffectContainer[0]);
				ef.transform.parent = EffectContainer[0].transform.parent;
				ef.transform.localScale = EffectContainer[0].transform.localScale;
				ef.transform.localPosition = EffectContainer[0].transform.localPosition;
				EffectContainer.Add(ef);
			}
		}
		for (int i = EffectContainer.Count - 1; i >= 0; i--)
		{
			if (i >= itemCount)
			{
				if (i == 0)
					EffectContainer[i].gameObject.SetActive(false);
				else
				{
					Destroy(EffectContainer[i].gameObject);
					EffectContainer.RemoveAt(i);
				}
			}
		}
		for (int i = 0; i < DisplayEffects.Count; i++)
		{
			EffectContainer[i / itemSize].SetData(i % itemSize, DisplayEffects[i]);
		}

		StartEffectAnim();
	}

	private void StartEffectAnim()
	{
		// Any previous text-view loop is stopped first, for the same reason as in
		// StartEffectIconAnim.
		if (EffectAnimCoroutine != null) StopCoroutine(EffectAnimCoroutine);

		// 最初を表示状態にし、以降を透明化
		EffectContainer[0].GetComponent<UIWidget>().alpha = 1f;
		for (int i = 1; i < EffectContainer.Count; i++)
		{
			EffectContainer[i].GetComponent<UIWidget>().alpha = 1f / 255f;
		}

		// エフェクトコンテナが2つ以上ある場合はスイッチングアニメ開始
		if (EffectContainer.Count < 2) return;
		EffectAnimCoroutine = RsUtil.StartCoroutineSafe(this, SwitchEffectAnim());
	}

	/// <summary>
	/// Runs until StopCoroutine is called or the object is disabled, using the same 4 s hold and
	/// 0.3 s fades as SwitchEffectIconAnim.
	/// </summary>
	private IEnumerator SwitchEffectAnim()
	{
		while (true)
		{
			// 現在表示しているコンテナ
			int _currentIndex = EffectAnimIndex;
			// 次に表示するコンテナ
			EffectAnimIndex = ++EffectAnimIndex % EffectContainer.Count;
			int _nextIndex = EffectAnimIndex;

			// 待機
			yield return new WaitForSeconds(4f);

			// 消すコンテナ
			TweenAlpha.Begin(EffectContainer[_currentIndex].gameObject, 0.3f, 1f / 255f);
			// 待機
			yield return new WaitForSeconds(0.3f);
			// 表示するコンテナ
			TweenAlpha.Begin(EffectContainer[_nextIndex].gameObject, 0.3f, 1f);
		}
	}
	#endregion
}
