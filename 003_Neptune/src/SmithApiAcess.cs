/*
 * Sends card-related server requests: card list, fusion, skill fusion and divide. Each Command
 * method builds a request and hands it to APIAgent.Instance.Access with a success and an error
 * callback. The last three read the first entry of masterDataManager's user card list. Only the
 * card-list success callback changes state, copying that first card into the SmithWork held by
 * masterDataManager; the other callbacks just log.
 */
using UnityEngine;


public class SmithApiAcess : MonoBehaviour
{
    static private SmithApiAcess instance = null;
    /// <summary>
    /// Searches the scene on first access and caches the result; FindObjectOfType returns null when
    /// no such component exists, so the search repeats on every access until one is found.
    /// </summary>
    static public SmithApiAcess Instance
    {
        get
        {
            if (instance == null)
            {
                instance = ((SmithApiAcess)FindObjectOfType(typeof(SmithApiAcess)));
            }
            return instance;
        }
    }

    // シーンに SmithApiAcess が存在しない場合、
    // instance 静的変数に SmithApiAcess が入り続ける問題の対策
    void OnDestroy()
    {
        instance = null;
    }

    //##########################
    //	武器一覧取得API
    //##########################
    public void CommandWeponList()
    {
        LogHelper.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@ CommandWeponList @@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@");

        // Sends a card list request with no fields set; the reply arrives in CbWeponListSuccess or
        // CbWeponListError.
        APIRequestCardList request = new APIRequestCardList();
        APIAgent.Instance.Access<uUserCardList>(request, CbWeponListSuccess, CbWeponListError);
    }

    /// <summary>
    /// Ignores res and reads the card list held by masterDataManager.Instance instead; if that list
    /// is empty the current card in SmithWork keeps its old value, otherwise it becomes the first
    /// card.
    /// </summary>
    void CbWeponListSuccess(uUserCardList res)
    {
        SmithWork work = masterDataManager.smithWork;

        if (0 < masterDataManager.Instance.UserCardList.userCardList.Count)
        {
            work.CurrentUserCardData = masterDataManager.Instance.UserCardList.userCardList[0];
        }

        LogHelper.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@ WeponListSuccess @@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@");
    }

    /// <summary>
    /// Only logs; nothing is changed on failure.
    /// </summary>
    void CbWeponListError(APIError e)
    {
        LogHelper.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@ WeponListError @@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@");
    }



    // 合成api
    public void CommandEnhance()
    {
        LogHelper.Log("@@@@@@@@@@@@@@@@@@@@@@@@ CommandEnhance @@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@");

        APIRequestCardFusion request = new APIRequestCardFusion();
        // Uses the first card as the base and its current level as selectLevel, so the cached card
        // list must hold at least one entry before this call.
        request.baseCard = masterDataManager.Instance.UserCardList.userCardList[0].userCardId;
        request.selectLevel = masterDataManager.Instance.UserCardList.userCardList[0].level;


        APIAgent.Instance.Access<APIResponseCardFusion>(request, CbEnhanceSuccessFunc, CbEnhanceErrorFunc);
    }

    void CbEnhanceSuccessFunc(APIResponseCardFusion res)
    {
        LogHelper.Log("@@@@@@@@@@@@@@@@@@@@@@@@ CbEnhanceSuccessFunc @@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@");
    }

    void CbEnhanceErrorFunc(APIError e)
    {
        LogHelper.Log("@@@@@@@@@@@@@@@@@@@@@@@@ CbEnhanceErrorFunc @@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@");
    }

    // スキル強化api
    public void CommandSkillEnhance()
    {
        LogHelper.Log("@@@@@@@@@@@@@@@@@@@@@@@@@ CommandSkillEnhance @@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@");

        APIRequestCardSkillFusion request = new APIRequestCardSkillFusion();
        // Only the base card id is set, again taken from the first cached card, so that list must
        // not be empty here.
        request.baseCard = masterDataManager.Instance.UserCardList.userCardList[0].userCardId;

        // The lambdas drop both the response and the error before calling parameterless callbacks,
        // so neither callback can see what the server returned.
        APIAgent.Instance.Access(request,
            (APIResponseCardSkillFusion res) =>
            {
                CbSkillEnhanceSuccessFunc();
            }
        ,
            (APIError e) =>
            {
                CbSkillEnhanceErrorFunc();
            }
        );
    }

    void CbSkillEnhanceSuccessFunc()
    {
        LogHelper.Log("@@@@@@@@@@@@@@@@@@@@@@@@ CbSkillEnhanceSuccessFunc @@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@");
    }

    void CbSkillEnhanceErrorFunc()
    {
        LogHelper.Log("@@@@@@@@@@@@@@@@@@@@@@@@ CbSkillEnhanceErrorFunc @@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@");
    }


    // スキル分解api
    public void CommandDecomposistion()
    {
        LogHelper.Log("@@@@@@@@@@@@@@@@@@@@@@@@@ CommandDecomposistion @@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@");

        // Breaks down the first card in the user's list.
        APIRequestCardDivide request = new APIRequestCardDivide();
        // useCardIds is a list of object holding a single id, so exactly one card is sent per
        // call.
        request.useCardIds = new System.Collections.Generic.List<object> { masterDataManager.Instance.UserCardList.userCardList[0].userCardId };

        APIAgent.Instance.Access(request,
            (uRewardList res) =>
            {
                CbDecomposistionSuccessFunc();
            }
        ,
            (APIError e) =>
            {
                CbDecomposistionErrorFunc();
            }
        );
    }

    void CbDecomposistionSuccessFunc()
    {
        LogHelper.Log("@@@@@@@@@@@@@@@@@@@@@@@@ CbDecomposistionSuccessFunc @@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@");
    }

    void CbDecomposistionErrorFunc()
    {
        LogHelper.Log("@@@@@@@@@@@@@@@@@@@@@@@@ CbDecomposistionErrorFunc @@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@");
    }
}
