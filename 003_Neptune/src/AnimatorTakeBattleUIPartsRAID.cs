/*
 * Keeps one scene-wide reference to the RAID UI parts that the static RAID controller drives. The
 * first instance to wake registers itself, and disabling any instance clears the reference. The
 * getter falls back to a scene search and logs a warning when nothing is found.
 */
using UnityEngine;

public class AnimatorTakeBattleUIPartsRAID : MonoBehaviour
{
    [SerializeField] public GameObject ControllerTopIn;
    [SerializeField] public GameObject ControllerTopOut;
    [SerializeField] public GameObject ControllerAnimation;

    private static AnimatorTakeBattleUIPartsRAID instance;

    public static AnimatorTakeBattleUIPartsRAID Instance
    {
        get
        {
            // FindObjectOfType only returns active objects, and the search repeats on every access
            // while the result stays null.
            if (instance == null)
            {
                instance = (AnimatorTakeBattleUIPartsRAID)GameObject.FindObjectOfType(typeof(AnimatorTakeBattleUIPartsRAID));
                if (instance == null)
                {
                    LogHelper.LogWarning("[anim:y] ---------------- An instance of " + typeof(AnimatorTakeBattleUIPartsRAID) + " is needed in the scene, but there is none.");
                }
            }
            return instance;
        }
    }

    void Awake()
    {
        if (instance == null)
            instance = this;
    }

    /// <summary>
    /// Clears the shared reference whichever instance is disabled; the next access searches the
    /// scene again.
    /// </summary>
    void OnDisable()
    {
        instance = null;
    }

    /// <summary>
    /// Lets ViewAnimation be run from the component's inspector context menu.
    /// </summary>
    [UnityEngine.ContextMenu("_Test_ViewAnimation")]
    public void _Test_ViewAnimation()
    {
        AnimatorTakeBattleUIControllerRAID.ViewAnimation();
    }
}
