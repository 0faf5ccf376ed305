using System;
using System.Collections;
using UnityEngine;

public partial class BattleManager : RsSingleton<BattleManager>
{
    private partial class ProcInit
    {
        Coroutine StartCoroutineSafe (IEnumerator enumerator)
        {
            return RsUtil.StartCoroutineSafe (manager, enumerator);
        }

        /// <summary>
        /// Pools the dialogs that the end of the quest releases again.
        /// </summary>
        public void PoolDialog () {
            RsGUIManager.PoolPrefabDialog<UIDialogQuestRankUp> ("QuestUI/UIDialogQuestRankUp");
            RsGUIManager.PoolPrefabDialog<UIDialogStatusRecovery> ("QuestUI/UIDialogStatusRecovery");
            if (manager.questType == QUEST_TYPE.MINE_BEFORE) {
                RsGUIManager.PoolPrefabDialog<UIDialogMineFound> ("Mine/UIDialogMineFound");
            }
            if (manager.questType == QUEST_TYPE.MINE) {
                RsGUIManager.PoolPrefabDialog<UIDialogMineTimeOver> ("Mine/UIDialogMineTimeOver");
            }
        }

        /// <summary>
        /// Pools the raid appearance animations and the exclamation mark that the end of the quest
        /// releases again.
        /// </summary>
        public void CreateRaidCache () {
            foreach (string appearsCode in new string[] { "normal", "rare", "Bahamut", "MetalRush", "MonkeyJoe", "MonkeyJoeJr" }) {
                RsGUIManager.PoolPrefabUI<UIAnimationRaidAppearBase> ("Animation/UIAnimationRaidAppear_" + appearsCode);
            }
            RsGUIManager.PoolPrefabUI<MonoBehaviour> ("Animation/UIAnimationExclamation");
        }

        public IEnumerator CreateAvatar (Action callback) {
            manager.MyCharacter.gameObject.SetActive (true);
            yield return StartCoroutineSafe (manager.MyCharacter.Init (GetJobAvatarId (), manager.CameraObject.Cam, callback));
        }

        /// <summary>
        /// PopEnemy makes each enemy when its turn first comes and pools it then; the new API's enemy
        /// ids are only drawn at that turn (SearchEnemyId picks at random), so none is made ahead.
        /// </summary>
        public IEnumerator CreateEnemyCache (Action callback) {
            yield return null;
            RsUtil.Call (callback);
        }

        public void CreateCardSelectCache () {
            if (manager._cardSelect == null) {
                GameObject go = RsGUIManager.CreateUI ("Quest/UIPartsQuestCardSelect", manager.uiQuest.transform.parent);
                manager._cardSelect = go.GetComponent<UIPartsQuestCardSelect> ();
                manager._cardSelect.gameObject.SetActive (false);
            }
        }

        /// <summary>
        /// Pools the Avalon war card select, which the end of the quest releases under the same id.
        /// </summary>
        public void CreatePool () {
            if (manager.questType == QUEST_TYPE.AVALON_WAR) {
                RsGUIManager.PoolPrefabUI<UIPartsAvalonWarCardSelect> ("AvalonWar/UIPartsAvalonWarCardSelect");
            }
        }

        public IEnumerator Setup () {
            manager.uiQuest.BgZoomOut (0.5f, iTween.EaseType.spring);
            manager.uiQuest.ShowUI ();

            yield return StartCoroutineSafe (manager.PopNextTurnObject ());

            if (null != manager.EnemyCurrent) {
                yield return null;
                manager.EnemyCurrent.SetStopPoint ();
                yield return null;
                manager.EnemyCurrent.SetIdle ();
            }
        }
    }
}
