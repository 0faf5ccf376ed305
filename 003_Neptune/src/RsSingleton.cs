/*
 * Gives each MonoBehaviour type T one static, lazily found instance. The first access with no
 * cached object searches the scene, and OnDestroy clears the cache so the next access searches
 * again.
 */
using UnityEngine;

/// <summary>
/// シングルトンクラス
/// </summary>
/// <typeparam name="T"></typeparam>
public class RsSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    /// <summary>
    /// インスタンス参照
    /// </summary>
    public static T Instance
    {
        get
        {
            if(instance == null)
            {
                // T型のインスタンスがなかった場合、シーン上に取得してみる。
                instance = (T)FindObjectOfType(typeof(T));

                // それでもない場合は警告をログに残す。
                if (instance == null)
                {
                    // RsGUIManager is exempt from the warning, but Instance still returns null for
                    // it.
                    if (typeof(T) != typeof(RsGUIManager))
                    {
                        LogHelper.LogWarning("An instance of " + typeof(T) + 
                            " is needed in the scene, but there is none.");
                    }
                }
            }

            return instance;
        }
    }

    /// <summary>
    /// Instanceを破棄する
    /// </summary>
    protected virtual void OnDestroy()
    {
        // Any destroyed RsSingleton<T> clears the field, whether or not it was the cached one.
        instance = null;
    }

    /// <summary>
    /// インスタンス
    /// </summary>
    private static T instance;
}
