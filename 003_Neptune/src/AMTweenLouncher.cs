/*
 * Delays the start of tweens by queuing each argument table until its wait runs out. Lounch
 * accepts a table only while isEnable is set and the table has a "delay" key. It moves that delay
 * into a "leftTime" entry and queues the table on the single launcher. Every frame, Update counts
 * each unpaused table down by the frame time. When the count reaches zero it finds a target
 * GameObject, hands the table to AMTween and removes it from the queue after the loop. The Pause,
 * Resume, Stop and StopByName overloads act only on tables still waiting here; they select them by
 * target object, by type plus method, by id or by GameObject name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class AMTweenLouncher : MonoBehaviour
{
    /// <summary>
    /// The one registered launcher; GetInstance fills it and every queue call goes through it.
    /// </summary>
    private static AMTweenLouncher instance = null;

    /// <summary>
    /// Rebuilt on every Update from the queued tables for viewing in the Inspector only. Each entry
    /// is the component's ToString, or "null", "no component key" or "component is null".
    /// </summary>
    [SerializeField]
    private List<string> tweensName = new List<string>();

    /// <summary>
    /// Gates the launch log and the missing-target warning; the missing-leftTime warning in
    /// WaitForLounch is logged regardless.
    /// </summary>
    [SerializeField]
    private bool enableLog = false;

    /// <summary>
    /// Lounch refuses every table while this is false. Nothing in this class sets it, so it keeps
    /// its serialized value, and a launcher made by GetInstance starts false.
    /// </summary>
    [SerializeField]
    private bool isEnable = false;

    /// <summary>
    /// This count and deleteListNum are taken at the start of Update, before that frame's launches
    /// and removals.
    /// </summary>
    [SerializeField]
    private int tweenNum = 0;

    [SerializeField]
    private int deleteListNum = 0;

    // Allows code-free game design by allowing all variables to be accessed by string - no specific script references needed
    private List<Hashtable> tweens = new List<Hashtable>();

    /// <summary>
    /// Tables to drop, collected while Update iterates tweens, because removing from a List inside
    /// its foreach throws InvalidOperationException; emptied at the end of each Update.
    /// </summary>
    private List<Hashtable> deleteList = new List<Hashtable>();

    /// <summary>
    /// Resolved lazily on first access, so reading Instance can create a launcher GameObject if
    /// none exists in the scene.
    /// </summary>
    public static AMTweenLouncher Instance
    {
        get
        {
            if (instance == null)
            {
                instance = GetInstance();
            }

            return instance;
        }
    }

    //애플리케이션 초기
    private void Awake()
    {
        // A second launcher destroys only this component and leaves its GameObject, so the
        // registered one keeps its queue.
        if (instance != null)
        {
            Destroy(this);
            return;
        }

        // GetInstance sets instance, either to this launcher or to another one FindObjectOfType
        // returns first.
        GetInstance();
        // Keeps the launcher's GameObject across scene loads, so waiting tweens are not lost when
        // the scene changes.
        DontDestroyOnLoad(this);
    }

    /// <summary>
    /// Drops every waiting table and every pending removal; tables already handed to AMTween are
    /// not touched.
    /// </summary>
    public void ClearCache()
    {
        tweens = new List<Hashtable>();
        deleteList = new List<Hashtable>();
    }

    /// <summary>
    /// Lookup order is the cached instance, then a scene search, then a new GameObject.
    /// </summary>
    private static AMTweenLouncher GetInstance()
    {
        if (instance != null)
        {
            return instance;
        }

        instance = (AMTweenLouncher)FindObjectOfType(typeof(AMTweenLouncher));

        if (instance != null)
        {
            return instance;
        }

        // AddComponent attaches the only AMTweenLouncher on the new GameObject, and its Awake
        // registers it as instance.
        GameObject go = new GameObject("AMTweenLouncher");
        instance = go.AddComponent<AMTweenLouncher>();

        return instance;
    }

    private void Update()
    {
        tweenNum = tweens.Count;
        deleteListNum = deleteList.Count;

        tweensName = new List<string>();
        foreach (var item in tweens)
        {
            if (item == null)
            {
                tweensName.Add("null");
                continue;
            }

            if (item.ContainsKey("component") == false)
            {
                tweensName.Add("no component key");
                continue;
            }

            if (item["component"] == null)
            {
                tweensName.Add("component is null");
                continue;
            }

            tweensName.Add(item["component"].ToString());
        }

        // WaitForLounch changes only the tables and deleteList, never the tweens list itself, so
        // this foreach stays valid.
        foreach (Hashtable i in tweens)
        {
            WaitForLounch(i);
        }

        // Removal runs after the loop. List.Remove drops one matching entry per deleteList item,
        // matched by reference since Hashtable keeps default equality.
        if (deleteList.Count > 0)
        {
            foreach (Hashtable deleteItem in deleteList)
            {
                if (deleteItem == null)
                {
                    continue;
                }

                tweens.Remove(deleteItem);
            }

            deleteList.Clear();
        }
    }

    private void OnDestroy()
    {
        tweens = null;
        deleteList = null;

        if (instance != null)
        {
            return;
        }

        instance = null;
    }

    /// <summary>
    /// The caller must pass a non-null table with "delay" holding a boxed float. It returns true
    /// only when the table was queued; with no "delay" key nothing is queued and false is returned.
    /// </summary>
    public bool Lounch(Hashtable args)
    {
        if (!isEnable)
        {
            return false;
        }

        if (args.Contains("delay"))
        {
            // This is an unbox, so the value must be exactly a float: an int 1 or a double 1.5
            // throws InvalidCastException.
            float delay = (float)args["delay"];

            // The wait moves to leftTime and is counted down here, and delay is zeroed in the
            // table that AMTween later receives.
            args["delay"] = 0.0f;

            float leftTime = delay;
            // Hashtable.Add throws on a duplicate key, so a table that already holds "leftTime"
            // cannot be passed in again.
            args.Add("leftTime", leftTime);

            // The table goes on the registered instance's list, even when Lounch is called on
            // another launcher.
            Instance.tweens.Add(args);
        }
        else
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Counts tables still waiting, paused ones included.
    /// </summary>
    public int Count()
    {
        return tweens.Count;
    }

    /// <summary>
    /// Runs once per queued table per frame. It counts the table's leftTime down and, when the time
    /// is up, hands the table to AMTween and marks it for removal. Missing leftTime or no
    /// resolvable target also marks it for removal.
    /// </summary>
    private void WaitForLounch(Hashtable args)
    {
        if (args == null)
        {
            return;
        }

        GameObject target = null;

        //일시정지 중
        if (args.Contains("isPaused"))
        {
            // Returning before the decrement freezes the countdown, so Resume continues from the
            // time that was left.
            if ((bool)args["isPaused"])
            {
                return;
            }
        }

        //딜레이 시간 없음
        if (!args.Contains("leftTime"))
        {
            // Logged even when enableLog is off.
            LogHelper.LogWarning("WaitForLounch : leftTime Not Found!! \n" + GetDetail(args));
            deleteList.Add(args);
            return;
        }

        float leftTime = (float)args["leftTime"];
        // Example: delay 0.5 at 0.2 s frames gives 0.3, then 0.1, then -0.1, so the tween starts
        // on the third Update after Lounch.
        leftTime -= Time.deltaTime;

        // A delay of zero or below still waits for one Update, since the check happens only here.
        if (leftTime <= 0.0f)
        {
            //id 없을 시
            if (!args.Contains("id"))
            {
                // An id is made only at launch, so a table waiting in the queue has an id only if
                // the caller supplied one.
                args["id"] = AMTween.GenerateID();
            }

            //target이 있으면 GameObject 캐스팅 시도.
            if (args.Contains("target"))
            {
                // A "target" value that is not a GameObject, such as a Transform, casts to null
                // and falls through to "component".
                target = args["target"] as GameObject;
            }

            //Target이 null 이고 component 가 들어있으면
            if (target == null && args.Contains("component"))
            {
                //component로 gameobject 구하기 시도.
                var component = args["component"] as Component;

                if (component != null)
                {
                    // Resolves the target through the component's GameObject, which covers tables
                    // queued with only "component".
                    target = component.gameObject;
                }
            }

            //타겟이 구해지지 않으면 에러후 리스트 지움
            if (target == null)
            {
                if (enableLog)
                {
                    LogHelper.LogWarning("WaitForLounch : target cant get!!  \n" + GetDetail(args));
                }

                // An unresolvable table is dropped without a log unless enableLog is on.
                deleteList.Add(args);
                return;
            }

            if (enableLog)
            {
                LogHelper.Log("AMTweenLouncher OnLounch!! --- " + target.name + " " + GetDetail(args));
            }

            //remove delay key
            args.Remove("leftTime");

            //유효한 경우 tween 리스트에 넣고 gameobject 에 add component
            //한프레임에 여러 요청이 들어올 수 있으니 Insert 로 맨 앞에 넣음.
            AMTween.tweens.Insert(0, args);
            // The table is inserted into AMTween.tweens before the component is added. Each launch
            // adds another AMTween component to the target.
            target.AddComponent<AMTween>();

            //리스트에서 지우게 요청
            deleteList.Add(args);
        }
        else
        {
            // The Hashtable holds a boxed float, so the decremented value must be stored back or
            // the countdown never advances.
            args["leftTime"] = leftTime;
        }
    }

    /// <summary>
    /// Builds a log text of one line per key, giving the key's type name, the key and its value.
    /// </summary>
    string GetDetail(Hashtable args)
    {
        StringBuilder builder = new StringBuilder();
        builder.Append("Args : ");

        //아규먼트값 로그에 보여줌
        foreach (var key in args.Keys)
        {
            // The value is looked up by the key's string form, which finds it for string keys.
            builder.Append(key.GetType().Name + " "
                + key + " "
                + args[key.ToString()]
                + "\n");
        }

        return builder.ToString();
    }

    /*
		traceback
		AMTween.Resume
		iTween.Resume
	 */
    public void Resume(GameObject target)
    {
        // Matches only tables whose "target" is this GameObject; tables queued with only
        // "component" are not reached. Unity's null check also treats a destroyed target as null.
        tweens.ForEach((Hashtable item) =>
        {
            if (!item.Contains("target"))
            {
                return;
            }

            GameObject go = item["target"] as GameObject;

            if (go == null)
            {
                return;
            }

            if (go == target)
            {
                if (item.Contains("isPaused"))
                {
                    item["isPaused"] = false;
                }
                else
                {
                    item.Add("isPaused", false);
                }
            }
        });
    }

    /*
		traceback
		AMTween.Resume
		iTween.Resume
	 */
    public void Resume(GameObject target, bool includechildren)
    {
        // Walks the whole hierarchy depth first, resuming each descendant with its own target
        // match; target must not be null, since target.transform is read.
        Resume(target);

        if (includechildren)
        {
            foreach (Transform child in target.transform)
            {
                Resume(child.gameObject, true);
            }
        }
    }

    /*
		traceback
		AMTween.Resume
		iTween.Resume
	 */
    public void Resume(GameObject target, string type)
    {
        // The type text is compared with type and method joined, ignoring case, as a full match.
        // Example: type "move" with method "to" matches "MoveTo" but not "move".
        tweens.ForEach((Hashtable item) =>
        {
            GameObject go = item.Contains("target") ? item["target"] as GameObject : null;

            if (go == null || go != target || !item.Contains("type") || !item.Contains("method"))
            {
                return;
            }

            // Both values are cast to string, so a non-string "type" or "method" throws.
            var currentType = (string)item["type"] + (string)item["method"];

            if (currentType.ToLower() == type.ToLower())
            {
                item["isPaused"] = false;
            }
        });
    }

    /*
		traceback
		AMTween.Resume
		iTween.Resume
	 */
    public void Resume(GameObject target, string type, bool includechildren)
    {
        Resume(target, type);

        if (includechildren)
        {
            foreach (Transform child in target.transform)
            {
                // Passes the same type down to every descendant.
                Resume(child.gameObject, type, includechildren);
            }
        }
    }

    /*
		traceback
		AMTween.Resume
		iTween.Resume
	 */
    public void Resume()
    {
        // Reaches every queued table, including those with only a "component" key.
        tweens.ForEach((Hashtable item) =>
        {
            if (item.Contains("isPaused"))
            {
                item["isPaused"] = false;
            }
            else
            {
                item.Add("isPaused", false);
            }
        });
    }

    /*
		traceback
		AMTween.Resume
		iTween.Resume
	 */
    public void Resume(string type)
    {
        // Same full type and method match as the target overload, but across all targets.
        tweens.ForEach((Hashtable item) =>
        {
            if (!item.Contains("type"))
            {
                return;
            }

            if (!item.Contains("method"))
            {
                return;
            }

            var currentType = (string)item["type"] + (string)item["method"];

            if (currentType.ToLower() == type.ToLower())
            {
                if (item.Contains("isPaused"))
                {
                    item["isPaused"] = false;
                }
                else
                {
                    item.Add("isPaused", false);
                }
            }
        });
    }

    /*
		traceback
		AMTween.Pause
		iTween.Pause
	 */
    public void Pause(GameObject target)
    {
        // Pausing freezes a table's remaining delay; once resumed, the countdown picks up where it
        // stopped.
        tweens.ForEach((Hashtable item) =>
        {
            if (!item.Contains("target"))
            {
                return;
            }

            GameObject go = item["target"] as GameObject;

            if (go == null)
            {
                return;
            }

            if (go == target)
            {
                if (item.Contains("isPaused"))
                {
                    item["isPaused"] = true;
                }
                else
                {
                    item.Add("isPaused", true);
                }
            }
        });
    }

    /*
		traceback
		AMTween.Pause
		iTween.Pause
	 */
    public void Pause(GameObject target, bool includechildren)
    {
        // Applies to target and then recursively to each descendant.
        Pause(target);

        if (includechildren)
        {
            foreach (Transform child in target.transform)
            {
                Pause(child.gameObject, includechildren);
            }
        }
    }

    /*
		traceback
		AMTween.Pause
		iTween.Pause
	 */
    public void Pause(GameObject target, string type)
    {
        // Every condition must hold: same target, both keys present and a full, case-insensitive
        // match on type plus method.
        tweens.ForEach((Hashtable item) =>
        {
            if (!item.Contains("target"))
            {
                return;
            }

            GameObject go = item["target"] as GameObject;

            if (go == null)
            {
                return;
            }

            if (go != target)
            {
                return;
            }

            if (!item.Contains("type"))
            {
                return;
            }

            if (!item.Contains("method"))
            {
                return;
            }


            var currentType = (string)item["type"] + (string)item["method"];

            if (currentType.ToLower() != type.ToLower())
            {
                return;
            }

            if (item.Contains("isPaused"))
            {
                item["isPaused"] = true;
            }
            else
            {
                item.Add("isPaused", true);
            }
        });
    }

    /*
		traceback
		AMTween.Pause
		iTween.Pause
	 */
    public void Pause(GameObject target, string type, bool includechildren)
    {
        Pause(target, type);

        if (includechildren)
        {
            foreach (Transform child in target.transform)
            {
                Pause(child.gameObject, type, includechildren);
            }
        }
    }

    /*
		traceback
		AMTween.Pause
		iTween.Pause
	 */
    public void Pause(string id, GameObject target)
    {
        // Ids are generated only when a table leaves the queue, so only ids the caller put in the
        // table can match here. "id" must hold a string, or the cast throws.
        tweens.ForEach((Hashtable item) =>
        {
            if (!item.Contains("target"))
            {
                return;
            }

            GameObject go = item["target"] as GameObject;

            if (go == null)
            {
                return;
            }

            if (go != target)
            {
                return;
            }

            if (!item.Contains("id"))
            {
                return;
            }

            string currentId = (string)item["id"];

            if (currentId != id)
            {
                return;
            }

            if (item.Contains("isPaused"))
            {
                item["isPaused"] = true;
            }
            else
            {
                item.Add("isPaused", true);
            }
        });
    }

    /*
		traceback
		AMTween.Pause
		iTween.Pause
	 */
    public void Pause()
    {
        // Pauses every waiting table, whatever its target.
        tweens.ForEach((Hashtable item) =>
        {
            if (item.Contains("isPaused"))
            {
                item["isPaused"] = true;
            }
            else
            {
                item.Add("isPaused", true);
            }
        });
    }

    /*
		traceback
		AMTween.Pause
		iTween.Pause
	 */
    public void Pause(string type)
    {
        // Full, case-insensitive match on type plus method across all targets.
        tweens.ForEach((Hashtable item) =>
        {
            if (!item.Contains("type"))
            {
                return;
            }

            if (!item.Contains("method"))
            {
                return;
            }

            string currentType = (string)item["type"] + (string)item["method"];

            if (currentType.ToLower() != type.ToLower())
            {
                return;
            }

            if (item.Contains("isPaused"))
            {
                item["isPaused"] = true;
            }
            else
            {
                item.Add("isPaused", true);
            }
        });
    }

    /*
		traceback
		AMTween.Stop
		iTween.Stop
	 */
    public void Stop()
    {
        // Discards only tables still waiting; tweens already started by AMTween keep running.
        tweens.Clear();
    }

    /*
		traceback
		AMTween.Stop
		iTween.Stop
	 */
    public void Stop(string type)
    {
        // Exact match on type plus method, unlike the prefix match of the overload with
        // includechildren.
        tweens.RemoveAll((Hashtable item) =>
        {
            if (!item.Contains("type"))
            {
                return false;
            }

            if (!item.Contains("method"))
            {
                return false;
            }

            var currentType = (string)item["type"] + (string)item["method"];

            if (currentType.ToLower() == type.ToLower())
            {
                return true;
            }

            return false;
        });
    }

    /*
	traceback
	AMTween.StopByName
	iTween.StopByName
	*/
    public void StopByName(string name)
    {
        // Compares the target GameObject's name, so every waiting table on any object with that
        // name is removed.
        tweens.RemoveAll((Hashtable item) =>
        {
            if (!item.Contains("target"))
            {
                return false;
            }

            GameObject go = item["target"] as GameObject;

            if (go == null)
            {
                return false;
            }

            if (go.name == name)
            {
                return true;
            }

            return false;
        });
    }

    /*
		traceback
		AMTween.Stop
		iTween.Stop
	 */
    public void Stop(GameObject target)
    {
        // Removes every waiting table aimed at this exact object; tables queued with only
        // "component" stay.
        tweens.RemoveAll((Hashtable item) =>
        {
            if (!item.Contains("target"))
            {
                return false;
            }

            GameObject go = item["target"] as GameObject;

            if (go == null)
            {
                return false;
            }

            if (go == target)
            {
                return true;
            }

            return false;
        });
    }

    /*
		traceback
		AMTween.Stop
		iTween.Stop
	 */
    public void Stop(GameObject target, bool includechildren)
    {
        // Removes the target's tables, then recurses through every descendant.
        Stop(target);

        if (includechildren)
        {
            foreach (Transform child in target.transform)
            {
                Stop(child.gameObject, true);
            }
        }
    }

    /*
		traceback
		AMTween.Stop
		iTween.Stop
	 */
    public void Stop(GameObject target, string type)
    {
        // Exact, case-insensitive match on type plus method, limited to this target.
        tweens.RemoveAll((Hashtable item) =>
        {
            GameObject go = item.Contains("target") ? item["target"] as GameObject : null;

            if (go == null || go != target || !item.Contains("type") || !item.Contains("method"))
            {
                return false;
            }

            var currentType = (string)item["type"] + (string)item["method"];

            return currentType.ToLower() == type.ToLower();
        });
    }

    /*
		traceback
		AMTween.StopByName
		iTween.StopByName
	 */
    public void StopByName(GameObject target, string name)
    {
        // Removes all of target's waiting tables, but only when target's own name equals name;
        // otherwise nothing is removed.
        tweens.RemoveAll((Hashtable item) =>
        {
            if (!item.Contains("target"))
            {
                return false;
            }

            GameObject go = item["target"] as GameObject;

            if (go == null)
            {
                return false;
            }

            if (go != target)
            {
                return false;
            }

            if (go.name == name)
            {
                return true;
            }

            return false;
        });
    }

    /*
		traceback
		AMTween.Stop
		iTween.Stop
	 */
    public void Stop(GameObject target, string type, bool includechildren)
    {
        tweens.RemoveAll((Hashtable item) =>
        {
            if (!item.Contains("type"))
            {
                return false;
            }

            if (!item.Contains("method"))
            {
                return false;
            }

            GameObject go = item.Contains("target") ? item["target"] as GameObject : null;

            if (go == null || go != target)
            {
                return false;
            }

            string currentType = (string)item["type"] + (string)item["method"];

            // This overload matches by prefix: "move" stops "moveto" and "moveby". A type longer
            // than the stored name has to match in full.
            if (currentType.Length >= type.Length)
            {
                currentType = currentType.Substring(0, type.Length);
            }

            if (currentType.ToLower() == type.ToLower())
            {
                return true;
            }

            return false;
        });

        // Each descendant is handled by this same overload, so the prefix rule applies at every
        // level.
        if (includechildren)
        {
            foreach (Transform child in target.transform)
            {
                Stop(child.gameObject, type, true);
            }
        }
    }

    /*
	traceback
	AMTween.StopByName
	iTween.StopByName
	*/
    public void StopByName(GameObject target, string name, bool includechildren)
    {
        // Each descendant is compared by its own name, so only descendants named name lose their
        // tables.
        tweens.RemoveAll((Hashtable item) =>
        {
            if (!item.Contains("target"))
            {
                return false;
            }

            GameObject go = item["target"] as GameObject;

            if (go == null)
            {
                return false;
            }

            if (go != target)
            {
                return false;
            }

            if (go.name == name)
            {
                return true;
            }

            return false;
        });

        if (includechildren)
        {
            foreach (Transform child in target.transform)
            {
                StopByName(child.gameObject, name, true);
            }
        }
    }
}
