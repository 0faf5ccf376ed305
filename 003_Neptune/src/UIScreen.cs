/*
 * A base screen for the UI stack, backed by a UIPanel. Awake attaches handlers to the show, hide,
 * cache and change events. Before showing, CheckAssetBundleDownLoad picks asset labels and an
 * assetIndex from the object's name and downloads them through RsAssetManager, with a progress UI
 * chosen by download size. CheckAtlasDownLoad then loads the atlases for AtlasLists, and OnDestroy
 * unloads them again. The two loaders report back only through the isAssetBundleDonwloaded and
 * isAtlasLoaded flags, so callers must wait on those flags rather than on a return value.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Unity adds a UIPanel to the GameObject whenever this component is attached, so the screen always
/// has one.
/// </summary>
[RequireComponent(typeof(UIPanel))]
public class UIScreen : UIBase
{
	/// <summary>
	/// The values count up from None = 0 in declaration order. A screen's value is held in taaag
	/// and copied in from UIScreenPlain.
	/// </summary>
	public enum Tag
	{
		None = 0,
		Inter,
		Impotant,
		FaceRoot,
		BackGround,
		Barrier,
		Alert,
	}

	/// <summary>
	/// All is 0 and the rest are the single bits 1, 2 and 4. OnShowFaceChanged compares with ==, so
	/// a combined value such as HeaderOnly | FooterOnly reaches its final branch and shows both
	/// faces.
	/// </summary>
	public enum SHOW_BASE_HEADER_HOOTER
	{
		All           = 0,
		None          = 1 << 0x0,
		HeaderOnly    = 1 << 0x1,
		FooterOnly    = 1 << 0x2, 
	}
		
	/// <summary>
	/// Passed to RsGUIManager.ReqBackground, with this screen as owner, every time the screen is
	/// shown.
	/// </summary>
	[SerializeField]	private string BaseBackground;

	public Tag taaag;

	/// <summary>
	/// Serializable data from which CreateUIScreenPlain and SetPlainData copy attribute and taaag
	/// onto a screen.
	/// </summary>
	[Serializable]
	public class UIScreenPlain : UIBasePlain
	{
		//! どういうスクリーンか
		[RsBitMask(typeof(UIAttribute))]
		public UIAttribute attribute;

		public Tag taaag;
	};

	/// <summary>
	/// Sealed, so subclasses cannot skip this wiring. base.Awake runs first, then the handlers are
	/// added. On show, the face layout is set before the barrier is hidden and the background
	/// requested. Any change event removes every other screen.
	/// </summary>
	protected sealed override void Awake()
	{
		base.Awake();
		this.OnShowE += OnShowFaceChanged;
		this.OnShowE	+= OnShowScreenHideBarrier;
		this.OnHiddenE	+= OnHiddenUnloadResources;
		this.OnHiddenE += OnHiddenScreenHideBarrier;
		this.OnCacheE += OnCached;
		this.OnChangeE += OnDestroyScreen;
	}

	protected sealed override void Start()
	{
		base.Start();

		// Added once per instance, at Start rather than Awake.
		this.gameObject.AddComponent<AutoReleaseController>();
	}

	protected sealed override void Update()
	{
		base.Update();
	}

	protected override void OnDestroy()
	{
		// The screen leaves the manager's list before the base teardown runs. The atlas unload
		// coroutine is then hosted on the RsGUIManager singleton, because Unity stops coroutines
		// on an object that is being destroyed.
		RsGUIManager.UpdateScreenListRemove(this);
		base.OnDestroy();

		RsUtil.StartCoroutineSafe(RsSingleton<RsGUIManager>.Instance, UnloadAtlas());
	}

	// すぐ実行開始できる初期化処理
	// 1 フレーム目であり重い処理は負荷が集中し非推奨
	// Resourcesから簡単なプレハブ読み込みぐらいならやってもいい
	protected override IEnumerator Init()
	{
		yield return null;
	}

	/// <summary>
	/// Holds an RsAssetManager.ASSET_TYPE index, used as the key for SaveDataManager's
	/// already-loaded flag. It is reset to 0 on every call, so screens that fall to the default
	/// case keep 0.
	/// </summary>
	private int assetIndex;

	/// <summary>
	/// Chooses labels by page name, refreshes asset bundle info if a refresh is pending, then
	/// starts DownloadLabel. If work remains, it shows one of three progress UIs and waits for it.
	/// If nothing is pending, it marks the download done at once.
	/// </summary>
	protected override IEnumerator CheckAssetBundleDownLoad()
	{
		string[] labels = null;
		assetIndex = 0;
		// Keeps only the part after the last path separator. For example,
		// "Screens/UIScreenGachaTop" becomes "UIScreenGachaTop", and a plain name is unchanged.
		string pageName = Path.GetFileName(name);
		// dupChk is true for every listed page. Only the default case clears it, which skips the
		// UpdateAssetBundle follow-up. isFrameIcon is set only for UIScreenSmithTop and
		// UIScreenMyStatus, and is passed on to DownloadLabel.
		bool dupChk = true;
		bool isFrameIcon = false;
		switch(pageName)
		{
			case "UIScreenLoginBonus":
				{
				assetIndex = (int)RsAssetManager.ASSET_TYPE.Avatar;

				// If the Avatar flag is already saved, the seven-label set is used. Otherwise
				// tutorial tasks are reset and the seventeen-label set is used, which adds the
				// quest, raid, guild and gacha labels.
				if(RsSingleton<SaveDataManager>.Instance.GetAlreadyAssetLoaded(assetIndex))
				{
					labels = new string[] { RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.MY_PAGE), RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.SUTATUS), RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.CARD_IMAGE), RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.Atlas), RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.SUBTUTORIAL), RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.Particle), RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.UI) };
				}
				else
				{
					RsSingleton<TutorialManager>.Instance.TaskReset();
						
					labels = new string[] {	RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.MY_PAGE),
											RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.SUTATUS),
											RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.CARD_IMAGE),
											RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.COLLOSEUM),
											RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.WORLD_QUEST),
											RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.WORLD_QUEST_1),
											RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.RAID),
											RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.GUILD),
											RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.GACHA),
											RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.GACHA_AVATOR),
											RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.GACHA_RARE),
											RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.GACHA_RAID),
											RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.GACHA_10ALLSR),
											RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.Atlas),
											RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.SUBTUTORIAL),
											RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.Particle),
											RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.UI),
										};
				}


				}
				break;

			case "UIScreenGachaTop":
				{
				// Labels come from the gacha themes currently on display, plus the base GACHA
				// label.
				labels = LoadGachaQuest();
				assetIndex = (int)RsAssetManager.ASSET_TYPE.Gacha;
				}
				break;
			case "UIScreenWorldQuestList":
				{
				labels = LoadWorldQuest();
				assetIndex = (int)RsAssetManager.ASSET_TYPE.Quest;
				}
				break;
			case "UIScreenWorldOp":
				{
					//UIScreenWorldOpConroller UIでここにくる
					
				labels = LoadWorldQuest();
				assetIndex = (int)RsAssetManager.ASSET_TYPE.Quest;
				}
				break;
			case "UIScreenStoryTop":
				{
					List< string > labeldata = new List< string >();
					// STORY_QUEST always comes first. Each area that is open (openFlg not 0) and
					// has playedMissionId 0 then adds its own label; for example, areaId 3 adds
					// "STORY_QUEST_3". If StoryQuestTop is null, only the base label is used.
					labeldata.Add( RsEnumAliasExt.GetAlias( RsAssetManager.ASSET_LABEL.STORY_QUEST ) );

					if( masterDataManager.Instance.StoryQuestTop != null )
					{
						foreach( uStoryQuestTopAreaInfo info in masterDataManager.Instance.StoryQuestTop.areaList )
						{
							if( info.openFlg == 0 )		continue;
							if (info.playedMissionId != 0) continue;
							string label = "STORY_QUEST_" + info.areaId.ToString("D");
							labeldata.Add( label );
						}
					}
					
					labels = labeldata.ToArray();
                
				
				assetIndex = (int)RsAssetManager.ASSET_TYPE.StoryQuest;
				}
				break;
			case "UIScreenMonsterSubjugationTop":
				{
				labels = new string[] {RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.SUBJUGATION) };
				assetIndex = (int)RsAssetManager.ASSET_TYPE.Subjugation;
				}
				break;
			case "UIScreenColosseumTop":
				{
				labels = new string[] {RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.COLLOSEUM),
				RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.SUTATUS)}; 
				// status のラベルが必要な理由
				// board上のデータにUIPlayerStatus.prefabが使われているから
				assetIndex = (int)RsAssetManager.ASSET_TYPE.Avatar;
				}
				break;
			case "UIScreenGuildInformationTop":
				{
				// UIScreenGuildInformationTop and UIScreenGuildTop use the same GUILD label and
				// Avatar index.
				labels = new string[] {RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.GUILD)};
				assetIndex = (int)RsAssetManager.ASSET_TYPE.Avatar;
				}
				break;

			case "UIScreenGuildTop":
				{
				labels = new string[] {RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.GUILD)};
				assetIndex = (int)RsAssetManager.ASSET_TYPE.Avatar;
				}
				break;
			case "UIScreenSmithTop":
				{
				//錬成
				labels = new string[] {RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.SMITH), RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.EVOLUTION)};
				assetIndex = (int)RsAssetManager.ASSET_TYPE.Avatar;
				isFrameIcon = true;
				}
				break;
			case "UIScreenCastleTop":
				{
				labels = new string[] {RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.CASTLE)};
				assetIndex = (int)RsAssetManager.ASSET_TYPE.Castle;
				}
				break;
			case "UIScreenBlackMarketTop":
				{
				labels = new string[] {RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.BLACK_MARKET)};
				assetIndex = (int)RsAssetManager.ASSET_TYPE.Exchange;
				}
				break;
			case "UIScreenCoinExchangeTop":
				{
				labels = new string[] {RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.MEDAL_PARK)};
				assetIndex = (int)RsAssetManager.ASSET_TYPE.MedalPark;
				}
				break;
			case "UIScreenSocialTop":
				{
				labels = new string[] {RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.SOCIAL)};
				assetIndex = (int)RsAssetManager.ASSET_TYPE.Social;
				}
				break;
			case "UIScreenFullMoonTop":
				{
				labels = new string[] {
					RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.FULLMOON)
				};
				assetIndex = (int)RsAssetManager.ASSET_TYPE.Quest;
				}	
				break;
			case "UIScreenJokerHouseTop":
				{
				labels = new string[] {
					RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.JOKERHOUSE)
				};
				assetIndex = (int)RsAssetManager.ASSET_TYPE.Quest;
				}
				break;
			case "UIScreenMonkeyTop":
				{
				labels = new string[] {RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.MONKEYJUNGLE)};
				assetIndex = (int)RsAssetManager.ASSET_TYPE.Quest;
				}
				break;
			case "UIScreenMineTop":
				{
				labels = new string[] {RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.MINE)};
				assetIndex = (int)RsAssetManager.ASSET_TYPE.Quest;
				}
				break;
			case "UIScreenErrandRodoriTop":
				{
				labels = new string[] {RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.RODORI)};
				assetIndex = (int)RsAssetManager.ASSET_TYPE.Quest;
				}
				break;
			case "UIScreenMetalRushTop":
				{
				labels = new string[] {RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.METAL_RUSH)};
				assetIndex = (int)RsAssetManager.ASSET_TYPE.Quest;
				}
				break;
			case "UIScreenAvalonWarTop":
				{
				labels = new string[] {RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.AVALON_WAR)};
				assetIndex = (int)RsAssetManager.ASSET_TYPE.Quest;
				}
				break;
			case "UIScreenMyStatus":
				{
				labels = new string[] {RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.SUTATUS)};
				isFrameIcon = true;
				assetIndex = (int)RsAssetManager.ASSET_TYPE.Parameter;
				}
				break;
			
//ガチャ===============================================================================	
			case "UIScreenGachaAvatarList":
				{
				labels = new string[] {RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.GACHA_AVATOR)};
				assetIndex = (int)RsAssetManager.ASSET_TYPE.Gacha;
				}
				break;
			case "UIScreenGachaRare":
				{
				labels = new string[] {RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.GACHA_RARE)};
				assetIndex = (int)RsAssetManager.ASSET_TYPE.Gacha;
				}
				break;
			case "UIScreenMonsterSubjugationGacha":
				{
				labels = new string[] {RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.GACHA_RAID)};
				assetIndex = (int)RsAssetManager.ASSET_TYPE.Gacha;
				}
				break;
			case "UIScreenGachaSR10":
				{
				labels = new string[] {RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.GACHA_10ALLSR)};
				assetIndex = (int)RsAssetManager.ASSET_TYPE.Gacha;
				}
				break;
			case "UIScreenGachaStepUp":
				{
				labels = new string[] {RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.GACHA_STEPUP)};
				assetIndex = (int)RsAssetManager.ASSET_TYPE.Gacha;
				}
				break;
			case "UIScreenGachaAvalon":
				{
				labels = new string[] {RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.GACHA_AVALON)};
				assetIndex = (int)RsAssetManager.ASSET_TYPE.Gacha;
				}
				break;
			case "UIScreenGachaLimit":
				{
				labels = new string[] {RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.GACHA_LIMIT)};
				assetIndex = (int)RsAssetManager.ASSET_TYPE.Gacha;
				}
				break;
			case "UIScreenGachaSR":
				{
				labels = new string[] {RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.GACHA_10SR)};
				assetIndex = (int)RsAssetManager.ASSET_TYPE.Gacha;
				}
				break;
			case "UIScreenGachaSSRTicket":
				{
				labels = new string[] {RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.GACHA_SSR)};
				assetIndex = (int)RsAssetManager.ASSET_TYPE.Gacha;
				}
				break;
			case "UIScreenGachaOmega72":
				{
				labels = new string[] {RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.GACHA_OMEGA)};
				assetIndex = (int)RsAssetManager.ASSET_TYPE.Gacha;
				}
				break;
			case "UIScreenGachaTypeShot":
				{
				labels = new string[] {RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.GACHA_TYPESHOT)};
				assetIndex = (int)RsAssetManager.ASSET_TYPE.Gacha;
				}
				break;
			case "UIScreenGachaDream":
				{
				labels = new string[] {RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.GACHA_DREAM)};
				assetIndex = (int)RsAssetManager.ASSET_TYPE.Gacha;
				}
				break;
			case "UIScreenGachaSSR":
				{
				labels = new string[] {RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.GACHA_10SSR)};
				assetIndex = (int)RsAssetManager.ASSET_TYPE.Gacha;
				}
				break;
			case "UIScreenGachaAttribute":		// 属性ガチャ
				{
				labels = new string[] {RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.GACHA_ATTRIBUTE)};
				assetIndex = (int)RsAssetManager.ASSET_TYPE.Gacha;
				}
				break;
			case "UIScreenGachaBonus":			// 毎日3回ガチャ
				{
				labels = new string[] {RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.GACHA_BONUS)};
				assetIndex = (int)RsAssetManager.ASSET_TYPE.Gacha;
				}
				break;

			case "UIScreenExchangeTicketStartUp":	// スタートアップキャンペーン（キャンペーン中に入手可能なガチャチケットをブラックマーケットで交換）
				{
				labels = new string[] {RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.BLACK_MARKET)};
				assetIndex = (int)RsAssetManager.ASSET_TYPE.Exchange;
				}
				break;

			case "UIScreenGachaSheet":
				{
				labels = new string[] {RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.GACHA_SHEET)};
				assetIndex = (int)RsAssetManager.ASSET_TYPE.Gacha;
				}
				break;
			case "UIScreenGachaThousand":
				{
					labels = new string[] {RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.GACHA_THOUSAND)};
					assetIndex = (int)RsAssetManager.ASSET_TYPE.Gacha;
				}
				break;
			case "UIScreenGachaAvalonWar":
				{
					labels = new string[] {RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.GACHA_AVALON_WAR)};
					assetIndex = (int)RsAssetManager.ASSET_TYPE.Gacha;
				}
				break;

			default:
				{
					// Unlisted pages leave labels null and assetIndex 0, and pass null to
					// DownloadLabel.
					dupChk = false;
				}
				break;
		}
        
	

		// A pending info refresh runs and finishes before the download starts, and the flag is
		// cleared only after that.
		if (UISupporter.IsAssetBundleInfoRefresh)
		{
			// すぐに更新しないと失敗するので、ここを通す
			LogHelper.Log ("<color=#ffdead> assetbundle info update </color>");
			yield return RsUtil.StartCoroutineSafe (RsSingleton<UISupporter>.Instance, APIAgent.Instance.UpdateMasterAndAtlasForAssetBundle ());
			UISupporter.IsAssetBundleInfoRefresh = false;
		}

		// EndAssetBundleDownload is handed over as the completion callback, so the downloaded flag
		// is set when the task reports back.
		RsAssetBundleController.LoadTasks task = RsSingleton<RsAssetManager>.Instance.DownloadLabel(labels, isFrameIcon, EndAssetBundleDownload, true);

		// The cleanup below runs only when the task exists, has at least one task and is not yet
		// done: dialogs are removed, the current screen is hidden and the face is hidden.
		if (task != null && task.MaxTasks > 0 && !task.IsDone)
		{
			// スクリーン切り替え時のセーフティチェック
			RsGUIManager.RemoveDialogAll( true );
			if( RsGUIManager.currentScreen2 != null )
				RsGUIManager.currentScreen2.ReqHide();
			
			//	面が邪魔なので隠しちゃう
			RsGUIManager.HideFace(false);

			long size = task.GetSize();
			LogHelper.LogWarning("@@@ [" + pageName + "] CheckAssetBundleDownLod DownloadSize : " + size + " byte.");

			// Two master-data thresholds split downloads into three UIs. A size at or above
			// GameAssetDownLoadMinSize shows the mole game dialog. A size at or above
			// ShowAssetDownLoadMinSize shows the progress dialog. Anything smaller shows only the
			// connecting indicator. For example, with thresholds of 50 MB and 5 MB, a 10 MB
			// download gets the progress dialog.
			if( size >= masterDataManager.Instance.GameAssetDownLoadMinSize )
			{
				// 大容量ダウンロード出しわけ
				bool alreadyDownLoaded = RsSingleton< SaveDataManager >.Instance.GetAlreadyAssetLoaded(assetIndex);
				bool isDone = false;
				// These static dialog flags are reset before every showing, so state from an
				// earlier use does not carry over.
				UIDialogAssetGameMole.Loading = false;
				UIDialogAssetGameMole.InTutorial = false;
				// The close callback sets isDone, and the loop below polls it once per frame.
				RsGUIManager.ReqDialogIndependent< UIDialogAssetGameMole >( "AssetGame/UIDialogAssetGameMole", true, ( dlg ) => isDone = true ).StartTasks( task );
				while( !isDone )	yield return null;
				// The flag is written and saved only on the first large or medium download for
				// this assetIndex. UIScreenLoginBonus reads the Avatar flag to choose its shorter
				// label list.
				if( !alreadyDownLoaded )
				{
					RsSingleton< SaveDataManager >.Instance.SetAlreadyAssetLoaded(assetIndex, true);
					RsSingleton< SaveDataManager >.Instance.Save();
				}
			}
			else if( size >= masterDataManager.Instance.ShowAssetDownLoadMinSize )
			{
				// 中容量ダウンロード
				bool alreadyDownLoaded = RsSingleton< SaveDataManager >.Instance.GetAlreadyAssetLoaded(assetIndex);
				bool isDone = false;
				// The dialog's close callback ends the wait. The toggle shows whether this
				// assetIndex was downloaded before.
				UIDialogAssetBundleDownload dlg = UIDialogAssetBundleDownload.ShowDialog(true, 0f, ()=> isDone = true );
				dlg.StartTasks(task, "ダウンロード中…");
				dlg.m_PageName = pageName;
				if( dlg.toggleDownloadState != null )
				{
					dlg.toggleDownloadState.SetBooleanValue( alreadyDownLoaded );
				}
				
				while( !isDone )	yield return null;
				if( !alreadyDownLoaded )
				{
					RsSingleton< SaveDataManager >.Instance.SetAlreadyAssetLoaded(assetIndex, true);
					RsSingleton< SaveDataManager >.Instance.Save();
				}
			}
			else
			{
				// 通常ダウンロード
				APIAgent.Instance.ShowConnectingIndicator(0f);
				// Small downloads have no dialog, so the wait is on the task itself, and the
				// indicator is hidden afterwards.
				while (!task.IsDone)
				{
					yield return null;
				}
				APIAgent.Instance.HideConnectingIndicator();
			}
		}
		else
		{
			// Nothing to download, so the flag is set at once. Listed pages still run
			// UpdateAssetBundle and any refresh it requests. yield break then skips the tail
			// below, which only follows a real download.
			EndAssetBundleDownload(true);
			if( dupChk == true )
			{
				yield return UISupporter.UpdateAssetBundle();
				if (UISupporter.IsAssetBundleInfoRefresh)
				{
					LogHelper.Log ("<color=#ffdead> assetbundle info update </color>");
					yield return RsUtil.StartCoroutineSafe (RsSingleton<UISupporter>.Instance, APIAgent.Instance.UpdateMasterAndAtlasForAssetBundle ());
					UISupporter.IsAssetBundleInfoRefresh = false;
				}
			}
			yield break;
		}

		// Reached only after a download that waited, and only for listed pages.
		if( dupChk == true )
		{
			// 同じやり方をしている場合はここでヒモづけ解除を行う
			UISupporter.UpdateAssetBundle();
			if (UISupporter.IsAssetBundleInfoRefresh)
			{
				// すぐに更新しないと失敗するので、ここを通す
				LogHelper.Log ("<color=#ffdead> assetbundle info update </color>");
				yield return RsUtil.StartCoroutineSafe (RsSingleton<UISupporter>.Instance, APIAgent.Instance.UpdateMasterAndAtlasForAssetBundle ());
				UISupporter.IsAssetBundleInfoRefresh = false;
			}
		}
	}

	/// <summary>
	/// The result is ignored, so the flag is set on success and on failure alike.
	/// </summary>
	void EndAssetBundleDownload( bool result = true )
	{
		isAssetBundleDonwloaded = true;
	}

	/// <summary>
	/// WORLD_QUEST and RAID are always included. Each world whose lockingFlg is false then adds its
	/// own label; for example, worldId 2 adds "WORLD_QUEST_2". A null list gives just the two base
	/// labels.
	/// </summary>
	string[] LoadWorldQuest()
	{
		// // スクリーンのアセットを全てLoadする。

		List< string > labeldata = new List< string >();
		labeldata.Add(RsEnumAliasExt.GetAlias(RsAssetManager.ASSET_LABEL.WORLD_QUEST));

		labeldata.Add( RsEnumAliasExt.GetAlias( RsAssetManager.ASSET_LABEL.RAID ) );
		
		if( masterDataManager.Instance.UserWorldQuestList != null )
		{
			foreach( uWorldListData worldListData in masterDataManager.Instance.UserWorldQuestList.worldList )
			{
				if( worldListData.lockingFlg )	continue;

				string label = "WORLD_QUEST_" + worldListData.worldId.ToString("D");
				
				labeldata.Add( label );
			}
		}
		return labeldata.ToArray();
	}

	/// <summary>
	/// GACHA comes first, followed by the DisplayData10 label of each theme whose display window
	/// contains the user's time. Themes without GachaThemeData are skipped.
	/// </summary>
	string[] LoadGachaQuest()
	{
		// // スクリーンのアセットを全てLoadする。

		List< string > labeldata = new List< string >();
		labeldata.Add( RsEnumAliasExt.GetAlias( RsAssetManager.ASSET_LABEL.GACHA ) );

		if( masterDataManager.Instance.GachaThemeList != null )
		{
			foreach( APIResponseGachaTheme gachaTheme in masterDataManager.Instance.GachaThemeList.themeList )
			{
				int themaId = gachaTheme.gachaThemeId;

				DateTime parsedDisplayStratTime = DateTime.MinValue;
				DateTime parsedDisplayEndTime = DateTime.MaxValue;
				DateTime.TryParse(gachaTheme.displayStartTime, out parsedDisplayStratTime);
				DateTime.TryParse(gachaTheme.displayEndTime, out parsedDisplayEndTime);
				// The theme times go through TryParse, but the user time uses DateTime.Parse,
				// which throws a FormatException on text that is not a date.
				DateTime parsed = DateTime.Parse( masterDataManager.Instance.UserTime.dateTime);
				
				// The window is inclusive at both ends: a user time exactly equal to the start or
				// end time still matches.
				if (parsed.CompareTo(parsedDisplayStratTime) >= 0 && parsed.CompareTo(parsedDisplayEndTime) <= 0)
				{
					GachaThemeData gachaThemeData = masterDataManager.Instance.GetGachaThemeData( themaId );
					
					if( gachaThemeData==null )	continue;
					string label = gachaThemeData.DisplayData10;
					
					// Keeps labels unique. For example, two themes with the same DisplayData10 add
					// it only once.
					if( labeldata.Find( (x)=> x==label ) == null )
						labeldata.Add( label );
				}
			}
		}
		return labeldata.ToArray();
	}

	// Atlasもろもろ

	protected override IEnumerator CheckAtlasDownLoad()
	{
		// strange if name OR gameObject.name has <CLONE>
		if (name.StartsWith("<"))
		{
			// A name starting with "<" skips atlas loading and is marked as loaded straight away.
			isAtlasLoaded = true;
			yield break;
		}

		// スクリーンに付属する Atlas の読み込みを行う
		List<string> atlasLists = RsSingleton<RsAssetManager>.Instance.GetAtlasNameListFromLabels(AtlasLists);
		// 全てを対象にして読みに行く
		
		int atlasCount = atlasLists.Count;
		// Each atlas gets up to three attempts. The callback counts every attempt, and a result of
		// 0 or above sets the counter to 9999, which ends the loop. For example, results -1, -1, 0
		// mean three attempts. After three failures the loop moves on to the next atlas, and
		// isAtlasLoaded is still set at the end.
		if (atlasCount > 0)
		{
			foreach (string assetName in atlasLists)
			{
				// リトライを3回でおく
				int retry_count = 0;
				while (retry_count < 3)
				{
					// 全てのAtlasをdic に積む
					yield return RsSingleton<RsAssetManager>.Instance.LoadAtlas(assetName, (result) => 
					{
						retry_count++;
						// 読み込めたら処理を抜ける
						if(result >= 0)	{ retry_count = 9999; }
					});
				}				
			}
		}

		isAtlasLoaded = true;
		yield break;
	}

	private IEnumerator UnloadAtlas()
	{
			// スクリーンに付属する Atlas のushUnload を行う
			if (RsSingleton<RsAssetManager>.Instance != null && AtlasLists != null)
			{
				// Unloads one atlas per frame. If the manager is gone or AtlasLists is null,
				// nothing is unloaded.
				List<string> atlasLists = RsSingleton<RsAssetManager>.Instance.GetAtlasNameListFromLabels(AtlasLists);
				// 全てを対象にしてUnloadしに行く
				foreach (string atlasName in atlasLists)
				{
					RsSingleton<RsAssetManager>.Instance.UnloadAtlas(atlasName, true);
					yield return null;
				}
			}
	}
	
	/// <summary>
	/// These lifecycle hooks are empty on a plain screen. Subclasses override only the ones they
	/// need.
	/// </summary>
	protected override void OnAwake(){}
	protected override void OnStart(){}

	protected override void OnUpdate(){}

	protected override void OnLateUpdate(){}

	protected override void OnShow(){}

	protected override void OnHidden(){}

	protected override void OnShown(){}

	protected override void OnHide(){}

	protected override void OnFocusIn(){}

	/// <summary>
	/// 下に配置されているUIがフォーカスアウトした際に呼ばれます。
	/// （オーバーレイした際に呼ばれます）
	/// このUIがHide時には呼ばれません。
	/// Hideからは OnHideNextShownBefore にて行ってください。
	/// </summary>
	protected override void OnFocusOut(){}
	/// <summary>
	/// 下に配置されているUIが実際にフォーカスアウトした際に呼ばれます。
	/// OnFocusOutは移動終了前なので、こちらで最終的な呼び出しをさせる
	/// 基本的にはOnFocusOut、こちらはOnHideNextShownBeforeにて行ってください。
	/// </summary>
	public override void OnFinishFocusIn(){}

	/// <summary>
	/// このUIが非Show|非Hide状態から他(or自分)の画面が戻ってきた際に親に呼ばれます。
	/// </summary>
	protected override void OnHideNextShownBefore()
	{
		// Logs the screen name in red each time this is called.
		LogHelper.LogWarning("OnHideNextShownBefore " + name, "red");
	}

	protected override void OnReload(){}

	public override void OnReturnFromCache()
	{
		// The screen list is rebuilt first, so that DestackScreenByName then works on current
		// references when it finds this screen by name.
		base.OnReturnFromCache();
		// UIへの参照が壊れるので再作成
		RsGUIManager.UpdateScreenList();
			RsGUIManager.DestackScreenByName(name);
	}

	private void OnShowScreen()
	{
		RsGUIManager.RemoveOtherScreen(true, this);
	}

	private void OnDestroyScreen()
	{
		// Bound to OnChangeE in Awake: any change removes every screen except this one.
		RsGUIManager.RemoveOtherScreen(true, this);
	}

	private void OnShowScreenHideBarrier()
	{
		// On each show, the barrier is hidden and BaseBackground is requested with this screen as
		// its owner.
		RsGUIManager.HideBarrier(false);
		RsGUIManager.ReqBackground(BaseBackground, this);
	}

	private void OnHiddenScreenHideBarrier()
	{
		// On hide, only the barrier is hidden. The background is left as it was.
		RsGUIManager.HideBarrier(false);
	}

	private void OnHiddenUnloadResources()
	{
	}

	public virtual void OnClick_BackButton()
	{
		// Virtual, so a screen can replace the default step back through RsGUIManager.
		RsGUIManager.BackScreen();
	}

	public static UIScreen CreateUIScreenPlain(UIScreenPlain _data, GameObject _parent)
	{
		// Screens built from plain data skip camera fade in and fade out, and take attribute and
		// taaag from the data.
		var screen = CreatePlainUI<UIScreen>(_data, _parent);
		screen.isNoCameraFadeOut = true;
		screen.isNoCameraFadeIn = true;
		screen.attribute = _data.attribute;
		screen.taaag = _data.taaag;

		return screen;
	}

	public override void SetPlainData(UIBasePlain _data)
	{
		base.SetPlainData(_data);

		// Data that is not a UIScreenPlain sets only the base fields, and attribute and taaag keep
		// their current values.
		if (_data is UIScreenPlain)
		{
			UIScreenPlain data = _data as UIScreenPlain;
			attribute = data.attribute;
			taaag = data.taaag;
		}
	}

	/// <summary>
	/// Read on every show by OnShowFaceChanged, so changing it takes effect the next time the
	/// screen is shown.
	/// </summary>
	public SHOW_BASE_HEADER_HOOTER showBaseHeaderFooter;
	protected void OnShowFaceChanged()
	{
		// All and None act on both faces. HeaderOnly and FooterOnly hide the other face and show
		// only their own. Any other value falls to the final branch and shows both.
		if (showBaseHeaderFooter == SHOW_BASE_HEADER_HOOTER.All)
		{
			RsGUIManager.HideFace(false);
			RsGUIManager.ShowFace(true);
		}
		else
		if (showBaseHeaderFooter == SHOW_BASE_HEADER_HOOTER.None)
		{
			RsGUIManager.HideFace(false);
			RsGUIManager.HideFace(true);
		}
		else
		if (showBaseHeaderFooter == SHOW_BASE_HEADER_HOOTER.HeaderOnly)
		{
			RsGUIManager.HideFace(true, UIFace.FACE_TYPE.Footer);
			RsGUIManager.HideFace(false, UIFace.FACE_TYPE.Header);
			RsGUIManager.ShowFace(true, UIFace.FACE_TYPE.Header);
		}
		else
		if (showBaseHeaderFooter == SHOW_BASE_HEADER_HOOTER.FooterOnly)
		{
			RsGUIManager.HideFace(true, UIFace.FACE_TYPE.Header);
			RsGUIManager.HideFace(false, UIFace.FACE_TYPE.Footer);
			RsGUIManager.ShowFace(true, UIFace.FACE_TYPE.Footer);
		}
		else
		{
			RsGUIManager.ShowFace(true);
		}
	}

	static protected bool	IsTutorial()
	{
		// Only the exact string "0" in endFlg counts as still in the tutorial. Every other value
		// counts as finished.
		return (masterDataManager.Instance.UserLogin.tutorialStatus.endFlg == "0") ? true : false;
	}

	/// <summary>
	/// スクリーン選択(Top、チュートリアル)
	/// </summary>
	public static void ReqScreenSelectionTop( System.Action<UIScreen> callback = null )
	{
		// A player still in the tutorial is sent to UIScreenTutorialOp, unless already on
		// UIScreenTutorial or UIScreenTutorialOp. In those two cases, and for a player who has
		// finished, UIScreenTop opens instead. Each typed screen is wrapped so the caller's
		// callback receives it as a UIScreen.
		string nowScreenName = RsGUIManager.CurrentScreenId;
		bool isTutorial = IsTutorial();
		
		
		if (isTutorial && nowScreenName != "UIScreenTutorial" && nowScreenName != "UIScreenTutorialOp" )
		{
			System.Action< UIScreenTutorialOp > action = ( UIScreenTutorialOp screen ) =>
			                                              {
					RsUtil.Call( callback, screen );
			};
			RsGUIManager.ReqScreen< UIScreenTutorialOp >("UIScreenTutorialOp", true, false, false, action);
		}
		else
		{
			System.Action< UIScreenTop > action = ( UIScreenTop screen ) =>
			                                       {
					RsUtil.Call( callback, screen );
			};
			RsGUIManager.ReqScreen< UIScreenTop >("UIScreenTop", true, false, false, action);
		}
	}

	/// <summary>
	/// スクリーン選択(マイページ、チュートリアル)
	/// </summary>
	protected virtual void ReqScreenSelectionMypage(bool _anim = true)
	{
		// Virtual, so a screen can route My Page differently. The default hands off to
		// UISupporter.
		UISupporter.ReqScreenMyPage();
	}

	/// <summary>
	/// お知らせダイアログ: the notice dialogs a screen shows on arrival, each waited for in turn. A
	/// plain screen has none and ends at once.
	/// </summary>
	protected virtual IEnumerator ShowNoticeDialog()
	{
		yield break;
	}

	private void ReqScreenSelectTest(string nowScreenName, string nextScreenName)
	{
		//! 何かやりたい人はこの関数を最初に呼んで切り分けてください
	}
}
