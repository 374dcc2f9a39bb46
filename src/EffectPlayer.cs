/*
 * Builds a second hidden, scene-persistent object, separate from the BGMPlayer one, with an
 * EffectPlayer and its own AudioSource. It is created on the first GetInstance or GetAudioSource
 * call and reused after that. MicData pairs a file path with a loop flag.
 */
using UnityEngine;
public class EffectPlayer : MonoBehaviour
{

    #region 单例模式
    private static EffectPlayer _instance = null;
    private static AudioSource _source;
    #endregion


    #region Unity回调
    // Use this for initialization

    public virtual void Awake()
    {

    }

    public virtual void Start()
    {

    }
    // Update is called once per frame
    public virtual void Update()
    {

    }

    void OnDestroy()
    {
        
    }
    void OnEnable()
    {

    }

    void OnDisable()
    {

    }
    #endregion

    #region 非MonoBehaviour的方法

    public static EffectPlayer GetInstance()
    {
        if (_instance == null)
        {
            GameObject go = new GameObject();
            DontDestroyOnLoad(go);
            _instance = go.AddComponent<EffectPlayer>();
            _source = go.AddComponent<AudioSource>();
            go.name = _instance.GetType().Name;
            go.hideFlags = HideFlags.HideInHierarchy;
        }

        return _instance;
    }

    public static AudioSource GetAudioSource()
    {
        if (_instance == null)
        {
            GetInstance();
        }
        return _source;
    }
    #endregion

}


public struct MicData
{
    public string path;
    public bool loop;

    /// <summary>
    /// Omitting loop gives true, but default(MicData) or new MicData() leaves path null and loop
    /// false.
    /// </summary>
    public MicData(string filename, bool loop = true)
    {
        path = filename;
        this.loop = loop;
    }
}
