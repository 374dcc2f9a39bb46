/*
 * Builds one skinned mesh for the hero at runtime. The hero prefab (the shop index in shop mode,
 * otherwise the equipped hero) and the equipped bow prefab are read into a dictionary of mesh,
 * copied materials and bone names, keyed by renderer name. Generate merges these into a
 * SkinnedMeshRenderer added to this GameObject and resolves bones by name among its children. The
 * equipped arrow is then mounted under each child named by arrowParentName, and Msg_CombineHero is
 * raised for each arrow placed.
 */
using System.Collections.Generic;
using UnityEngine;

public class CombineHero : MonoBehaviour
{

    public bool ShopMode = false;

    /// <summary>
    /// Set to true by MountEquip when an arrow is attached.
    /// </summary>
    bool combined = false;

    public bool Combined
    {
        get
        {
            return combined;
        }

        set
        {
            combined = value;
        }
    }
    public bool EquipArrow = true;

    Transform myTransform = null;

    /// <summary>
    /// Set only by MountEquip; GetHandArrowPos, EnbaleArrow and GetHandArowTransform need an
    /// earlier match for the hand transform.
    /// </summary>
    GameObject arrow;
    Animator Anim;

    public int ShopIndex = 1;
    public void Awake()
    {
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Register("Msg_ChangeArrow", ChangeArrow);
    }

    public void OnDestroy()
    {
        BaseAllSceneSingleton<MSGCenter>.GetInstance().Remove("Msg_ChangeArrow", ChangeArrow);
    }

    //手部箭的位置
    public Vector3 GetHandArrowPos()
    {
        return arrow.transform.position;
    }

    void Start()
    {
       
        myTransform = this.transform;

        CombineBody();
    }

    void Update()
    {
        
    }


    /// <summary>
    /// 合并身体
    /// </summary>
    private void CombineBody()
    {
        string path = string.Empty;

        if (ShopMode)
            path = "prefab/hero/Ren_" + ShopIndex;
        else
            path = "prefab/hero/Ren_" + UserData.GetInstance().GetEquipHero();
       

        CombineHero.AvtarInstanceInfo info = new CombineHero.AvtarInstanceInfo();
        // AvtarInfo is a struct passed by value, but its dictionary is a shared reference, so
        // entries added inside _GetSkinMeshInfo are visible here.
        info.info = default(CombineHero.AvtarInfo);
        info.info.skmr = new Dictionary<string, CombineHero.SkinMeshInfo>();
        // Generate reads this component back with GetComponent, so it must exist before the merge.
        gameObject.AddComponent<SkinnedMeshRenderer>();
        // Hero first, bow second; both fill the same dictionary keyed by renderer name, so a bow
        // renderer with a hero renderer's name makes Add throw.
        this._GetSkinMeshInfo(Resources.Load(path) as GameObject, info.info);

        path = "prefab/bow/gong" + UserData.GetInstance().GetEquipBow().ToString();
        this._GetSkinMeshInfo(Resources.Load(path) as GameObject, info.info);
        info.go = this.Generate(this.gameObject, info.info.skmr);
        info.go.name += "_";

        //合并弓和手里的箭
        EquipBowArrow();
       
    }

    private void _GetSkinMeshInfo(GameObject prefab, CombineHero.AvtarInfo avtarinfo)
    {
        
        // Passing true includes inactive renderers.
        SkinnedMeshRenderer[] skmrArr = prefab.GetComponentsInChildren<SkinnedMeshRenderer>(true);

        
        foreach (SkinnedMeshRenderer skmr in skmrArr)
        {
            List<string> bonesName = new List<string>();
            for (int i = 0; i < skmr.bones.Length; i++)
            {
                bonesName.Add(skmr.bones[i].name);
            }

            CombineHero.SkinMeshInfo skminfo = default(CombineHero.SkinMeshInfo);
            skminfo.mesh = skmr.sharedMesh;
            skminfo.materials = new List<Material>();
            skminfo.bonesName = bonesName;
            for (int j = 0; j < skmr.sharedMaterials.Length; j++)
            {
                // Material copies let Generate change shader and color without altering the
                // prefab's assets.
                skminfo.materials.Add(Instantiate(skmr.sharedMaterials[j]));
            }
            avtarinfo.skmr.Add(skmr.name, skminfo);

        }
    }

  
    public GameObject Generate( GameObject root, Dictionary<string, CombineHero.SkinMeshInfo> _skmr)
    {
        List<CombineInstance> combineInstanceList = new List<CombineInstance>();
        List<Material> materialList = new List<Material>();
        List<Transform> boneList = new List<Transform>();
        // Bones are looked up by name among this object's active transforms, so the prefab's bone
        // names must exist under root.
        Transform[] transforms = root.GetComponentsInChildren<Transform>();
        foreach (var item in _skmr)
        {
            // One CombineInstance per submesh: a hero mesh with 2 submeshes plus a bow with 1
            // gives 3 entries, matching 3 materials when each renderer has one material per
            // submesh.
            for (int submeshIndex = 0; submeshIndex < item.Value.mesh.subMeshCount; ++submeshIndex)
            {
                var combine = new CombineInstance();
                combine.mesh = item.Value.mesh;
                combine.subMeshIndex = submeshIndex;
                combineInstanceList.Add(combine);
            }
          
            foreach (string boneName in item.Value.bonesName)
            {
                foreach (Transform bone in transforms)
                {
                    if (bone.name != boneName)
                    {
                        continue;
                    }
                    // The first transform with the name wins; a name with no match adds nothing,
                    // so bone order matches the mesh only when every name is found.
                    boneList.Add(bone);
                    break;
                }
            }
            materialList.AddRange(item.Value.materials);

             
           // materialList holds every material gathered so far, so each pass resets earlier ones
           // too; all end up with the same custom shader and a white color.
           foreach (var material in materialList)
            {
                material.shader = Shader.Find("自定义/贴图+颜色");
                material.color = Color.white;
            }
        }
        SkinnedMeshRenderer skmtemp = root.GetComponent<SkinnedMeshRenderer>();
        skmtemp.sharedMesh = new Mesh();
        // With both flags false, submeshes stay separate so each keeps its own material slot, and
        // vertices are used without transform matrices.
        skmtemp.sharedMesh.CombineMeshes(combineInstanceList.ToArray(), false, false);
        skmtemp.bones = boneList.ToArray();
        skmtemp.materials = materialList.ToArray();

        return root;
        
    }


    public void EquipBowArrow()
    {
        // Arrows are mounted only when EquipArrow is set, under child transforms named "L1".
        if (EquipArrow)
            MountEquip(this.myTransform.gameObject, this.arrowParentName);
    }
    /// <summary>
    /// Every transform named parentName gets its own arrow and its own Msg_CombineHero message.
    /// arrow keeps the last one.
    /// </summary>
    public void MountEquip(GameObject root, string parentName)
    {
        Transform[] transformArr = root.GetComponentsInChildren<Transform>(true);
        string path = "prefab/arrow/jian" + UserData.GetInstance().GetEquipArrow();
        for (int i = 0; i < transformArr.Length; i++)
        {
            if (transformArr[i].name == parentName)
            {
                Transform hand = transformArr[i];
                arrow = Instantiate(LoadingManager.GetInstance().GetObject(path)) as GameObject;
                arrow.transform.parent = hand;

                arrow.transform.localPosition = Vector3.zero;
                arrow.transform.localRotation = Quaternion.identity;
                arrow.transform.localScale = Vector3.one;

                this.combined = true;
                BaseAllSceneSingleton<MSGCenter>.GetInstance().RunListener("Msg_CombineHero", null);
            }
        }
    }

    public void ChangeArrow(object data)
    {
       
    }


    public void EnbaleArrow(bool b)
    {
        arrow.SetActive(b);
    }

    public void ResetHeroToSetupPos()
    {

        // Returns early if called before Start has cached the transform.
        if (!myTransform) return;

    }

    public Transform GetHandArowTransform()
    {
        return arrow.transform;
    }

    private string arrowParentName = "L1";

    public struct AvtarInfo
    {
        public Dictionary<string, CombineHero.SkinMeshInfo> skmr;
    }


    public struct AvtarInstanceInfo
    {
        public GameObject go;

        public CombineHero.AvtarInfo info;
    }

    public struct SkinMeshInfo
    {
        public List<Material> materials;

        public Mesh mesh;

        public List<string> bonesName;
    }
}
