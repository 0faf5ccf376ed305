/*
 * Plays a gacha opening animation as a separate screen, then moves on to the gacha screen that the
 * theme's master data names. OnShown builds the prefab path from the first queued theme and
 * registers EndAnimation as the skip-click handler. It then starts CreateGachaOP, which loads and
 * instantiates the prefab next to this screen and passes the instance to SetObject. SetObject
 * keeps the instance and attaches a UIPartsGachaOP whose callback is also EndAnimation, so a
 * natural finish and a skip click end the same way. EndAnimation tears down the instance, the skip
 * state and the sound effects, then requests the follow-up screen and hands it every queued theme.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using Master;

public class UIScreenGachaOP : UIScreen
{
    /// <summary>
    /// Themes queued for this screen. The first entry drives the opening, and EndAnimation clones
    /// every entry into the next screen.
    /// </summary>
    public List<APIResponseGachaTheme> gachaThemes;
    public int categorySubId;
    /// <summary>
    /// Reading gives the first queued theme, or null when the list is null or empty. Assigning
    /// appends instead of replacing and creates the list on first use, so two assignments leave two
    /// queued themes.
    /// </summary>
    public APIResponseGachaTheme gachaTheme
    {
        get
        {
            if (gachaThemes == null || gachaThemes.Count == 0)
            {
                return null;
            }
            return gachaThemes [0];
        }
        set
        {
            if (gachaThemes == null)
            {
                gachaThemes = new List<APIResponseGachaTheme> ();
            }
            gachaThemes.Add (value);
        }
    }

    /// <summary>
    /// Instance of the opening prefab. SetObject sets it, and EndAnimation or OnDestroy destroys
    /// and clears it.
    /// </summary>
    GameObject opening;

    /// <summary>
    /// Coroutine running UIPartsGachaOP.SetView. EndAnimation stops it when the animation ends
    /// before the coroutine does.
    /// </summary>
    Coroutine coroutine;

    protected override void OnDestroy ()
    {
        base.OnDestroy ();
        // The instance is parented beside this screen rather than under it, so it is not destroyed
        // along with this object and has to be removed here.
        if (opening != null)
        {        
            UnityEngine.Object.Destroy (opening);
            opening = null;
        }
    }

    protected override System.Collections.IEnumerator Init ()
    {    
        // Hides the shared header and footer while the opening plays.
        showBaseHeaderFooter = SHOW_BASE_HEADER_HOOTER.None;
        yield break;
    }

    protected override void OnShown ()
    {
        base.OnShown ();
        // DisplayData5 of the theme's master record is the prefab name under Prefab/Gacha/GachaOP.
        // gachaTheme must be non-null at this point.
        GachaThemeData _data = masterDataManager.Instance.GetGachaThemeData (gachaTheme.gachaThemeId);
        string _op = String.Format ("Prefab/Gacha/GachaOP/{0}", _data.DisplayData5);
        // ガチャOP用に設定
        SkipController.Instance.ResetClickEvent ();
        // Earlier handlers are cleared first, so a skip click calls only EndAnimation on this
        // instance.
        SkipController.Instance.SetClickEvent (new EventDelegate (this, "EndAnimation"));	
        RsUtil.StartCoroutineSafe (this, UIScreenGachaOP.CreateGachaOP (gameObject, SetObject, _op, EndAnimation));
    }

    /// <summary>
    /// ガチャOPを生成
    /// </summary>
    /// <param name="current">呼び出し元のGameObject</param>
    /// <param name="callbackSetObject">アニメーションオブジェクトをセットするコールバック</param>
    /// <param name="filename">Filename.</param>
    /// <param name="callback">Callback.</param>
    public static System.Collections.IEnumerator CreateGachaOP (GameObject current, Action<GameObject> callbackSetObject, string filename, Action callback)
    {
        // Assigned inside the load callback. The coroutine finishes once LoadAsync completes.
        GameObject go = null;
        yield return RsSingleton<RsAssetManager>.Instance.LoadAsync<GameObject> (filename, x => {
            go = UnityEngine.Object.Instantiate (x) as GameObject;
            // Parented to the caller's parent, which makes it a sibling of the calling screen at
            // local origin and scale one.
            go.transform.parent = current.transform.parent;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            go.SetActive (true);
            // Skip input is turned on only once the instance exists.
            SkipController.Instance.SkipOn (SkipController.SkipSizeType.Default);
            callbackSetObject.Invoke (go);
        });
    }

    public void SetObject(GameObject obj){
        opening = obj;
        // Looks for the Animator on the root first and then among the children. The UIPartsGachaOP
        // goes on whichever object holds the Animator.
        UnityEngine.Animator _anim = obj.GetComponent<UnityEngine.Animator>();
        if (_anim == null) {
            _anim = obj.GetComponentInChildren<UnityEngine.Animator>();
        }
        UIPartsGachaOP _op = _anim.GetComponent<UIPartsGachaOP>();
        if (_op == null) {
            _op = _anim.gameObject.AddComponent<UIPartsGachaOP>();
        }
        // Both the natural end and a skip click arrive at EndAnimation.
        _op.callback = EndAnimation;
        _op.SetGachaThemeId (gachaTheme.gachaThemeId);
        coroutine = RsUtil.StartCoroutineSafe (this, _op.SetView ()); 
    }

    /// <summary>
    /// ガチャOPの演出終了時のコールバック
    /// </summary>
    public void EndAnimation ()
    {
        LogHelper.Log (" ################# end op " + opening.name);
        UnityEngine.Animator _anim = opening.GetComponent<UnityEngine.Animator>();
        if (_anim == null) {
            _anim = opening.GetComponentInChildren<UnityEngine.Animator>();
        }
        // The Animator and the SetView coroutine are stopped before the instance is destroyed.
        _anim.Stop ();
        if (coroutine != null) {
            RsUtil.StopCoroutineSafe (this, coroutine);
        }
        UnityEngine.Object.Destroy (opening);

        opening = null;
        SkipController.Instance.SkipOff ();
        SkipController.Instance.ResetClickEvent ();

        SoundManager.SeAllStop (0.5f);

        // DisplayData3 is matched against screenid in the GUI screen list to get the next screen's
        // name. DisplayData4 becomes that screen's categorySubId.
        GachaThemeData _t = masterDataManager.Instance.GetGachaThemeData (gachaTheme.gachaThemeId);
        GuiScreenData _g = masterDataManager.Instance.MasterGuiScreenList.Find (a => {
            return a.screenid == _t.DisplayData3;
        });

        RsGUIManager.ReqScreen<UIScreenGachaBase> (_g.screenname, true, false, false, delegate(UIScreenGachaBase screen) {
            // Each queued theme is passed as a clone, in list order.
            foreach (APIResponseGachaTheme _theme in gachaThemes) {
                screen.gachaTheme = _theme.Clone();
            }
            screen.categorySubId = _t.DisplayData4;
            screen.isFirst = true;
        });
    }
}
