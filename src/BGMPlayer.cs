/*
 * Lazily builds one hidden, scene-persistent game object that carries a BGMPlayer and an
 * AudioSource, and returns either through the static GetInstance and GetAudioSource. Both static
 * fields are set together on the first call, and later calls reuse the same pair. GetAudioSource
 * calls GetInstance first when needed, so it does not hand out a source before the object exists.
 * BgmName only stores text and plays nothing.
 */
using UnityEngine;

//没有组件的场景需要
public class BGMPlayer : MonoBehaviour {

    #region 单例模式
    private static BGMPlayer _instance = null;
    private static AudioSource _source;

    #endregion

    private string bgmName = string.Empty;

    public string BgmName {
        get {
            return bgmName;
        }

        set {
            bgmName = value;
        }
    }

    #region Unity回调
    // Use this for initialization

    public virtual void Awake() {
        
    }

    public virtual void Start() {

    }
    // Update is called once per frame
    public virtual void Update() {

    }

    void OnDestroy() {
    }
    void OnEnable() {

    }

    void OnDisable() {

    }
    #endregion

    #region 非MonoBehaviour的方法

    public static BGMPlayer GetInstance() {
        if (_instance == null) {
            GameObject go = new GameObject();
            DontDestroyOnLoad(go);
            _instance = go.AddComponent<BGMPlayer>();
            _source = go.AddComponent<AudioSource>();
            go.name = _instance.GetType().Name;
            go.hideFlags = HideFlags.HideInHierarchy;
        }

        return _instance;
    }

    public static AudioSource GetAudioSource() {
        if (_instance == null) {
            GetInstance();
        }
        return _source;
    }
     
    #endregion

}
