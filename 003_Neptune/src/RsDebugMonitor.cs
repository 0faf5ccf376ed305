/*
 * Holds the settings and result fields of a debug monitor: inspector toggles choose what is
 * measured, and hidden public fields hold frame rate, particle and memory figures. Its only logic
 * is two properties that keep switches in PlayerPrefs, so they survive restarts and are shared by
 * every instance.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// デバッグ機能クラス
/// SkyMapConsoleを使用せずに既存機能でデバッグを行う為の処理をまとめる 
/// </summary>
[ExecuteInEditMode]
public class RsDebugMonitor:MonoBehaviour
{

    /// <summary>
    /// Totals for one category, summed size and item count; delete resets both to zero.
    /// </summary>
    public class MemoryData {
        public float allSize;
        public int dataCount;

        public void delete() {
            allSize = 0;
            dataCount = 0;
        }
    }


    [SerializeField]
    public GameObject[] RootGameObjects;

    [SerializeField]
    public bool isFps;
    [SerializeField]
    public bool isParticleInfoShow;
    [SerializeField]
    public bool isParticleDetailInfo;

    /// <summary>
    /// HideInInspector keeps these public fields serialized but out of the inspector.
    /// </summary>
    [HideInInspector]
    public List<string> m_particleList = new List<string>();
    private List<GameObject> m_particleSystemGameObjectList = new List<GameObject>();

    private int frameCnt = 0;
    [HideInInspector]
    public int fps = 0;
    public int outFps = 19;
    float nextTime = 0f;

    [HideInInspector]
    public int m_totalPsCount = 0;
    [HideInInspector]
    public int m_activePsCount = 0;
    [HideInInspector]public int m_totalParticleCount = 0;



    /// <summary>
    /// Divisor and label pair: 1024 * 1024 = 1048576 bytes per MB, so a byte count divided by it
    /// reads in megabytes.
    /// </summary>
    [HideInInspector]
    public float BYTE_SIZE = 1024 * 1024;
    [HideInInspector]
    public string BYTE_TYPE = "MB";

    [HideInInspector]
    public System.Collections.Generic.Dictionary<string, int> memDatas = new System.Collections.Generic.Dictionary<string, int>();



    [SerializeField]
    public bool isAllMemorySize;

    [SerializeField]
    public bool isAllMonoSize;
    [SerializeField]
    public bool isAllObjectSize;
    [SerializeField]
    public bool isAllGameObjectSize;
    [SerializeField]
    public bool isAllTextureSize;
    [SerializeField]
    public bool isAllMaterial;
    [SerializeField]
    public bool isAllMesh;
    [SerializeField]
    public bool isAllAudio;

    [SerializeField]
    public bool isDetailObject;
    [SerializeField]
    public bool isDetailGameObject;
    [SerializeField]
    public bool isDetailTextureSize;
    [SerializeField]
    public bool isExMemorySize;

    [HideInInspector]
    public MemoryData objectSize = new MemoryData();
    [HideInInspector]
    public MemoryData gameObjectSize = new MemoryData();
    [HideInInspector]
    public MemoryData textureSize = new MemoryData();
    [HideInInspector]
    public MemoryData materialSize = new MemoryData();
    [HideInInspector]
    public MemoryData meshSize = new MemoryData();
    [HideInInspector]
    public MemoryData audioSize = new MemoryData();

    [HideInInspector]
    public uint allUsedSize ;
    [HideInInspector]
    public uint heepSize;
    [HideInInspector]
    public uint usedSize;


    [SerializeField]
    public bool isLowPerformance;
    [SerializeField]
    public bool isLowResolution;
    public bool isEnableBlueScreen {
        // When the key has never been written, the default 1 makes this read true.
        get {return PlayerPrefs.GetInt("RsDebugMonitor_isEnableBlueScreen",1)==1;}
        set {
            PlayerPrefs.SetInt("RsDebugMonitor_isEnableBlueScreen",value?1:0);
            // Turning it on registers the display controller's log callback with false; turning it
            // off unregisters it. Reading the property never touches the callback.
            if(value){
                NpDebugDisplayController.RegisterLogCallBack(false);
            }else{
                NpDebugDisplayController.UnregisterLogCallBack();
            }
        }
    }

    public bool isWWWTime {
        // Off until first set; the setter only stores the flag.
        get {return PlayerPrefs.GetInt("RsDebugMonitor_isWWWTime",0) ==1;}
        set {
            PlayerPrefs.SetInt("RsDebugMonitor_isWWWTime",value?1:0);
        }
    }


}
