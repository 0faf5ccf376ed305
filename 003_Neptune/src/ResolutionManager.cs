using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Lowers or restores the render resolution and refresh rate as the performance level changes.
/// While enabled, it listens to PerformanceManager and picks the first usable entry from its list
/// for the new level. It applies that entry through the static SetResolutionScale, which scales the
/// resolution captured at startup and does nothing when neither value has changed.
/// </summary>
public class ResolutionManager : RsSingleton<ResolutionManager>
{
    [Serializable]
    public class ResolutionData
    {
        [Tooltip("設定を使用するか.無効化されている場合、設定は無視されます.")]
        public bool enabled = true;

        [Tooltip("スクリーン解像度スケール.元のスクリーン解像度に対して、倍率を設定できます. [0.1~1.0]")]
        public float scale = 1.0f;

        [Tooltip("リフレッシュレート.デバイスで定義されている場合、リフレッシュレートをその値に変更します. [0(デフォルト)~60]")]
        public int refreshRate = 0;

        [Tooltip("要求パフォーマンスレベル.現在のパフォーマンスレベルがこの値以上の場合、設定を反映します.")]
        public int requiredPerformanceLevel = 1;
    }



    public static float currentScale = 1.0f;                                                                          // 現在のスケール
    public static float currentRefreshRate = 0.0f;                                                                    // 現在のリフレッシュレート
    /// <summary>
    /// Captured once when the type is first initialized. Every scale is therefore applied to these
    /// values, not to the current, already-scaled screen size.
    /// </summary>
    public static int originalWidth = Screen.width;                                                                   // 初期の横解像度
    public static int originalHeight = Screen.height;                                                                 // 初期の縦解像度
    public static void SetResolutionScale(float _scale = 1.0f, int _refreshRate = 0)                                  // 解像度を設定
    {
        _scale = Mathf.Clamp(_scale, 0.1f, 1.0f);                                                                     // スケールの制約
        _refreshRate = Mathf.Clamp(_refreshRate, 0, 60);                                                              // リフレッシュレートの制約
        // The current values start at scale 1 and rate 0, so a first call with the defaults
        // changes nothing. Example: scale 0.5 on a 1920x1080 start gives 960x540, fullscreen.
        if (currentScale != _scale || currentRefreshRate != _refreshRate)                                             // どちらかの値が変更されている場合
        {
            currentScale = _scale;                                                                                    // スケール更新
            currentRefreshRate = _refreshRate;                                                                        // リフレッシュレート更新
            Screen.SetResolution((int)(originalWidth * _scale), (int)(originalHeight * _scale), true, _refreshRate);  // 解像度の設定
        }
    }

    [HideInInspector][SerializeField] private List<ResolutionData> resolutionDataList = new List<ResolutionData>();  // 解像度のデータリスト
    private ResolutionData currentData;                                                                               // 現在の解像度のデータ

    /** パフォーマンスレベルが変更された(PerformanceManager内で呼び出される) **/
    private void OnPerformanceLevelChanged(int _level)
    {
        if (!enabled ) return;                                                                                        // 非アクティブ時は以下の処理を行わない
        // Takes the first entry in list order that is enabled and whose required level is at most
        // the new level, so list order decides priority. With entries requiring 3, 2 and 1 and a
        // new level of 2, the second entry wins. If no entry matches, the resolution stays as it
        // is.
        var data = resolutionDataList.Find(x => x.enabled && !(x.requiredPerformanceLevel > _level));                 // 有効かつ要求パフォーマンスレベルがLevel以下のデータ
        // Comparing with currentData avoids reapplying the same entry when the level changes but
        // the chosen entry stays the same.
        if (data != null && currentData != data)                                                                      // データが存在し、かつ現在のデータと異なっている場合
        {
            currentData = data;                                                                                       // 現在のデータを更新
            SetResolutionScale(data.scale, data.refreshRate);                                                         // 描画を変更
        }
    }
    void OnEnable() { PerformanceManager.OnPerformanceLevelChanged += OnPerformanceLevelChanged; }                    // 登録
    void OnDisable() { PerformanceManager.OnPerformanceLevelChanged -= OnPerformanceLevelChanged; }                   // 解除
}
