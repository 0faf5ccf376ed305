/*
 * Shows incoming guild chat as a short pop-up. Start subscribes OnReceiveChatData to the
 * UIAPISocketGvG chat callback, and OnDestroy removes it. Each message refreshes the unread badges
 * and is queued. Update releases one queued message when more than a second has passed since the
 * last one shown. DisplayComment restarts DisplayCommentAnim, which slides the box in, holds it
 * for 3 seconds, then fades it out. InitialCheck waits for the GvG status before showing or hiding
 * the reward mark.
 */
using Neptune.OAuth;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIPartsChatNotify : MonoBehaviour
{
    [SerializeField]
    UIWidget widgetCommentBg = null;
    [SerializeField]
    UITexture Texture_Avatar = null;
    [SerializeField]
    UILabel labelUsername = null;
    [SerializeField]
    UILabel labelComment = null;

    // GBA報酬受取可能なときに表示する
    [SerializeField]
    UISprite spriteGbat;
    Coroutine AnimCoroutine = null;

    float interval;
    Queue<APISocketCallbackGuildChat> _playQueue = new Queue<APISocketCallbackGuildChat>();

    [SerializeField]
    UIBadgeHome UnreadBadge;
    void Start()
    {
        RsSingleton<UIAPISocketGvG>.Instance.OnReceiveChatCallback += OnReceiveChatData;
        SetUnreadCnt();
        HideComment();
        RsUtil.StartCoroutineSafe(this, InitialCheck());
    }

    // GVGステータスAPIの応答を待ってGvG報酬表示/非表示を切り替える
    IEnumerator InitialCheck()
    {
        while (UIScreenGuildBattle.GvgStatus == null)
        {
            yield return null;
        }

        if (spriteGbat)
        {
            spriteGbat.gameObject.SetActive(UIScreenGuildBattle.GvgStatus.BbsReward);
        }
    }

    void OnDestroy()
    {
        if (RsSingleton<UIAPISocketGvG>.Instance != null)
        {
            RsSingleton<UIAPISocketGvG>.Instance.OnReceiveChatCallback -= OnReceiveChatData;
        }
    }

    void OnReceiveChatData(APISocketCallbackGuildChat chatData)
    {
        SetUnreadCnt();

        if (chatData != null)
        {
            // While 10 messages are pending, further ones are not shown, though the badge still
            // updates.
            if (_playQueue.Count < 10)
            {
                _playQueue.Enqueue(chatData);
            }

            if (chatData.userId == NpOAuth.Instance.UserId && chatData.isReward)
            {
                if (spriteGbat)
                {
                    spriteGbat.gameObject.SetActive(false);
                }
            }
        }
    }

    void SetUnreadCnt()
    {
        UnreadBadge.Boot(RsSingleton<ChatManager>.Instance.ChatUnreadCnt);

        // ポコシステム側の未読数も更新する
        UIPartsPocoSystem.PocoInstanceInit();
    }

    void HideComment()
    {
        widgetCommentBg.gameObject.SetActive(false);
    }

    void DisplayComment(APISocketCallbackGuildChat chatData)
    {
        // An inactive object cannot run coroutines, so a message dequeued at that point is not
        // shown.
        if (!this.gameObject.activeSelf)
        {
            return;
        }

        // Messages can arrive one second apart while an animation lasts about 3.4 s, so the
        // running one is stopped and replaced.
        if(AnimCoroutine != null)
        {
            StopCoroutine(AnimCoroutine);
        }
        AnimCoroutine = RsUtil.StartCoroutineSafe(this, DisplayCommentAnim(chatData));
    }


    IEnumerator DisplayCommentAnim(APISocketCallbackGuildChat chatData)
    {
        // すでに走っているTweenを止める(次の表示処理まで被る場合があったのでVisibleより前に持ってきてみる)
        UITweener[] tween = widgetCommentBg.transform.GetComponents<UITweener>();
        if (tween != null)
        {
            for (int i = 0; i < tween.Length; ++i)
            {
                Object.Destroy(tween[i]);
            }
        }


        // Object.Destroy takes effect at the end of the frame. Waiting one frame lets the old
        // tweeners go before new ones start on the same object.
        yield return null;

        widgetCommentBg.gameObject.SetActive(true);
        widgetCommentBg.alpha = 0f;
        // The box starts 500 units to the right and transparent, then tweens to x = 0 and full
        // alpha.
        RsUtil.SetLocalX(widgetCommentBg.transform, 500);


        // アニメ時のデータ変更
        labelUsername.text = chatData.nickname;
        // Only messageType 1 shows its comment text; any other type shows the fixed stamp notice.
        labelComment.text = chatData.messageType == 1 ? chatData.comment : "スタンプを送信しました";

        RsSingleton<RsAssetManager>.Instance.LoadAvatarIconAsync((int)chatData.jobAvatarId, delegate (Texture2D texture)
        {
            Texture_Avatar.mainTexture = texture;
        }
        );



        TweenAlpha.Begin(widgetCommentBg.gameObject, 0.2f, 1);
        TweenPosition.Begin(widgetCommentBg.gameObject, 0.2f, new Vector3(0, widgetCommentBg.transform.localPosition.y, 0));

        yield return new WaitForSeconds(3f);

        TweenAlpha.Begin(widgetCommentBg.gameObject, 0.2f, 0);

        yield return new WaitForSeconds(0.2f);
        widgetCommentBg.gameObject.SetActive(false);
        AnimCoroutine = null;
    }

    // ※使われてないけどついでにFixしておきました。TweenAlphaを使うのでCouroutine化
    public void HideSelf()
    {
        RsUtil.StartCoroutineSafe(this, _HideSelf());
    }

    IEnumerator _HideSelf()
    {
        TweenAlpha.Begin(this.gameObject, 0.1f, 0);
        TweenPosition.Begin(widgetCommentBg.gameObject, 0.2f, new Vector3(0, widgetCommentBg.transform.localPosition.y, 500f));

        yield return new WaitForSeconds(0.2f);

        this.gameObject.SetActive(false);
        // Alpha is restored after deactivation so the object is visible when it is next enabled.
        this.GetComponent<UIWidget>().alpha = 1f;
    }


    void Update()
    {
        interval += Time.deltaTime;

        // The interval is reset only when a message is shown. After a quiet spell, the next
        // message appears on the first frame it is queued.
        if (interval > 1f)
        {
            if (_playQueue.Count > 0)
            {
                DisplayComment(_playQueue.Dequeue());
                interval = 0f;
            }
        }
    }
}
