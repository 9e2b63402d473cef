/*
 * Manages the horse models shown by the model camera as a grid of fifteen fixed slots. Start fills
 * in the slot positions and marks them free, and it must run before any model is added.
 * Add3dDModel spawns a horse into the first free slot it finds and returns that slot's key, and
 * Get3DModel and Remove3DModel look up or release a model by that key. For horses with costume
 * data, each part's renderer gets materials loaded from Resources, and the per-renderer material
 * copies are tracked so that removal can destroy them. ModelSkinneds merges a model's active
 * colour skinned meshes into one renderer with a packed texture atlas.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Game;
using UnityEngine.UI;
using Alnotro;

public class HorseCameraManger : MonoBehaviour
{
    /// <summary>
    /// Maps a slot key (1 to 15) to the model's local position under this camera; no slot uses key
    /// 0, which Add3dDModel returns on failure.
    /// </summary>
    Dictionary<int, Vector3> m_Vector3List = new Dictionary<int, Vector3>();
    /// <summary>
    /// Maps a slot key to a free flag, which is true while no model occupies the slot.
    /// </summary>
    Dictionary<int, bool> m_Pos = new Dictionary<int, bool>();
    /// <summary>
    /// Maps a slot key to the transform of the model currently in that slot.
    /// </summary>
    Dictionary<int, Transform> m_Trans = new Dictionary<int, Transform>();
    // The per-renderer material copies of each costumed model, destroyed with it.
    Dictionary<int, List<Material>> m_Materials = new Dictionary<int, List<Material>>();
    /// <summary>
    /// Costume part names in the same order as the numbers in HorseData.costume; the i-th number is
    /// stored under the i-th name.
    /// </summary>
    public string[] Random_horse = GameFunc.Random_horse;


    public static HorseCameraManger Instance
    {
        // Returns null until Start has run, because the object reference is stored in Start rather
        // than in Awake.
        get
        {
            if (gameRuning == null)
            {
                return null;
            }
            return gameRuning.GetComponent<HorseCameraManger>();
        }
    }
    void Awake()
    {
    }
    // Use this for initialization
    void Start()
    {
        gameRuning = gameObject;

        Camera c = this.GetComponent<Camera>();
        // In hot-fix mode the camera renders into the client's horse texture instead of the
        // screen.
        if (c != null && GameRunningManager.Instance.isHotFix)
        {
            c.targetTexture = Client.Inst().horseTexture;
        }

        // The slots form three columns at x -4, 0 and 4 and five rows at y 3.63, 1.25, -1.15,
        // -3.55 and -5.97, all at depth 12, numbered left to right and top to bottom.
        Vector3 v3 = new Vector3(-4, 3.63f, 12);
        m_Vector3List.Add(1, v3);
        m_Pos.Add(1, true);

        v3 = new Vector3(0, 3.63f, 12);
        m_Vector3List.Add(2, v3);
        m_Pos.Add(2, true);

        v3 = new Vector3(4, 3.63f, 12);
        m_Vector3List.Add(3, v3);
        m_Pos.Add(3, true);


        v3 = new Vector3(-4f, 1.25f, 12f);
        m_Vector3List.Add(4, v3);
        m_Pos.Add(4, true);

        v3 = new Vector3(0f, 1.25f, 12f);
        m_Vector3List.Add(5, v3);
        m_Pos.Add(5, true);

        v3 = new Vector3(4f, 1.25f, 12f);
        m_Vector3List.Add(6, v3);
        m_Pos.Add(6, true);

        v3 = new Vector3(-4f, -1.15f, 12f);
        m_Vector3List.Add(7, v3);
        m_Pos.Add(7, true);

        v3 = new Vector3(0f, -1.15f, 12f);
        m_Vector3List.Add(8, v3);
        m_Pos.Add(8, true);

        v3 = new Vector3(4f, -1.15f, 12f);
        m_Vector3List.Add(9, v3);
        m_Pos.Add(9, true);

        v3 = new Vector3(-4f, -3.55f, 12f);
        m_Vector3List.Add(10, v3);
        m_Pos.Add(10, true);

        v3 = new Vector3(0f, -3.55f, 12f);
        m_Vector3List.Add(11, v3);
        m_Pos.Add(11, true);

        v3 = new Vector3(4f, -3.55f, 12f);
        m_Vector3List.Add(12, v3);
        m_Pos.Add(12, true);

        v3 = new Vector3(-4f, -5.97f, 12f);
        m_Vector3List.Add(13, v3);
        m_Pos.Add(13, true);

        v3 = new Vector3(0f, -5.97f, 12f);
        m_Vector3List.Add(14, v3);
        m_Pos.Add(14, true);

        v3 = new Vector3(4f, -5.97f, 12f);
        m_Vector3List.Add(15, v3);
        m_Pos.Add(15, true);
    }

    /// <param name="isyouzai">是给幼崽处理的</param>
    public int Add3dDModel(HorseData horseData, bool isyouzai)
    {
        // Takes the first free slot the enumeration yields and marks it used. Every path returns
        // right after writing to m_Pos, so the enumerator is never advanced after the dictionary
        // has changed. A young horse (isyouzai) always gets the heji_xm model and no costume;
        // other horses use the model keyed by their confid as a string.
        foreach (KeyValuePair<int, bool> kv in m_Pos)
        {
            if (kv.Value)
            {
                Vector3 v3 = m_Vector3List[kv.Key];
                m_Pos[kv.Key] = false;

                uint id = horseData.confid;
                if (isyouzai)
                {
                    GameObject ho = UnityEngine.Object.Instantiate(HorseMarketDataManager.Instance.m_HorseObject["heji_xm"]);
                    ho.SetActive(true);
                    // Models become children of this camera object, placed at the slot's local
                    // position and turned 127 degrees about Y.
                    ho.transform.SetParent(this.transform);
                    ho.transform.localPosition = v3;
                    ho.transform.rotation = Quaternion.Euler(0, 127f, 0);
                    m_Trans.Add(kv.Key, ho.transform);

                    return kv.Key;
                }

                GameObject horse_Model = UnityEngine.Object.Instantiate(HorseMarketDataManager.Instance.m_HorseObject[id + ""]);
                horse_Model.SetActive(true);
                horse_Model.transform.SetParent(this.transform);
                horse_Model.transform.localPosition = v3;
                horse_Model.transform.rotation = Quaternion.Euler(0, 127f, 0);
                m_Trans.Add(kv.Key, horse_Model.transform);

                // 如果是启动游戏直接显示马匹的话，这个字段是没有值的
                if (horseData.costume != string.Empty)
                {
                    // The costume string is a comma-separated list of part numbers. It needs at
                    // least as many numbers as Random_horse has names, and those names must
                    // include colour, figure, left1, left2, right1, right2 and hair for the
                    // lookups below.
                    List<int> count = GameFunc.getIntListWithChar(horseData.costume, ",");
                    Dictionary<string, int> dic = new Dictionary<string, int>();
                    for (int i = 0; i < Random_horse.Length; i++)
                    {
                        string key = Random_horse[i];
                        dic[key] = count[i];
                    }
                    SkinnedMeshRenderer[] items = horse_Model.GetComponentsInChildren<SkinnedMeshRenderer>();
                    m_Materials[kv.Key] = new List<Material>();

                    for (int i = 0; i < items.Length; i++)
                    {
                        SkinnedMeshRenderer item = items[i];
                        // Inactive renderers are skipped, so they get no material copies and are
                        // not recoloured.
                        if (item.gameObject.activeInHierarchy == false)
                        {
                            continue;
                        }
                        // Reading Renderer.materials gives this renderer its own material
                        // instances, which are recorded per slot so that Remove3DModel can destroy
                        // them.
                        Material[] materials = GetMaterial(item);
                        m_Materials[kv.Key].AddRange(materials);
                        if (item.transform.name == "colour")
                        {
                            // The colour renderer needs at least seven materials, filled in order:
                            // 0 body colour, 1 the ds layer, 2 figure, 3 left1, 4 left2, 5 right1
                            // and 6 right2. For example, id 1001005 with colour 8 loads
                            // Model3d/new/shader/1001005_shader/colour/colour8.
                            Material temp = GetMaterial("Model3d/new/shader/" + id + "_shader/colour/colour" + dic["colour"]);
                            materials[0].CopyPropertiesFromMaterial(temp);
                            {
                                // The ds layer is drawn only for generation 0. It uses variant 2
                                // for model 1001008 with colour 2 or model 1001005 with colour 8,
                                // and variant 1 otherwise; later generations get the kong material
                                // in that slot.
                                if (horseData.severalGenerations == 0)
                                {
                                    if ((id == 1001008 && dic["colour"] == 2) || (id == 1001005 && dic["colour"] == 8))
                                    {
                                        temp = GetMaterial("Model3d/new/shader/" + id + "_shader/ds/ds" + 2);
                                        materials[1].CopyPropertiesFromMaterial(temp);
                                    }
                                    else
                                    {
                                        temp = GetMaterial("Model3d/new/shader/" + id + "_shader/ds/ds" + 1);
                                        materials[1].CopyPropertiesFromMaterial(temp);
                                    }
                                }
                                else
                                {
                                    temp = Resources.Load<Material>("Model3d/new/shader/kong");
                                    materials[1].CopyPropertiesFromMaterial(temp);
                                }


                            }
                            {
                                temp = GetMaterial("Model3d/new/shader/" + id + "_shader/figure/figure" + dic["figure"]);
                                materials[2].CopyPropertiesFromMaterial(temp);
                            }
                            {
                                temp = GetMaterial("Model3d/new/shader/" + id + "_shader/left1/left1" + dic["left1"]);
                                materials[3].CopyPropertiesFromMaterial(temp);
                            }
                            {
                                temp = GetMaterial("Model3d/new/shader/" + id + "_shader/left2/left2" + dic["left2"]);
                                materials[4].CopyPropertiesFromMaterial(temp);
                            }
                            {
                                temp = GetMaterial("Model3d/new/shader/" + id + "_shader/right1/right1" + dic["right1"]);
                                materials[5].CopyPropertiesFromMaterial(temp);
                            }
                            {
                                temp = GetMaterial("Model3d/new/shader/" + id + "_shader/right2/right2" + dic["right2"]);
                                materials[6].CopyPropertiesFromMaterial(temp);
                            }

                        }
                        // The eyes take the same colour material as the body's first slot.
                        if (item.transform.name == "eyes")
                        {
                            Material temp = GetMaterial("Model3d/new/shader/" + id + "_shader/colour/colour" + dic["colour"]);
                            materials[0].CopyPropertiesFromMaterial(temp);
                        }
                        if (item.transform.name == "hair" || item.transform.name == "hair_figure")
                        {
                            // The hair path does not include the model id, and the loaded asset is
                            // assigned as the shared material rather than copied into the
                            // renderer's instances.
                            Material temp = GetMaterial("Model3d/new/shader/hair/hair" + dic["hair"]);
                            item.sharedMaterial = temp;
                        }
                    }
                }
                // The returned slot key is what callers pass to Get3DModel and Remove3DModel.
                return kv.Key;
            }
        }
        // Reached only when all fifteen slots are taken; 0 is returned because no slot uses that
        // key.
        Debug.LogError("chao guo mo xing shu liang shang xian!!!");
        return 0;
    }
    Material GetMaterial(string str)
    {
        // Falls back to the kong material when no material exists at the path, so a missing
        // costume variant still gives a copy source.
        Material temp = Resources.Load<Material>(str);
        if (temp == null)
        {
            temp = Resources.Load<Material>("Model3d/new/shader/kong");
        }
        return temp;
    }

    Material[] GetMaterial(Renderer render)
    {
        // Returns the renderer's instanced materials, not its shared ones.
        return render.materials;
    }

    public Transform Get3DModel(int key)
    {
        // Throws KeyNotFoundException for a slot with no model, including the 0 that Add3dDModel
        // returns when it found no slot.
        return m_Trans[key];
    }

    public void Remove3DModel(int key)
    {
        // Uses the same lookup rule as Get3DModel. The slot is marked free before the model is
        // destroyed, and Unity defers the destroy to the end of the frame, so the old model can
        // still exist during that frame. Material copies made for a costume are destroyed
        // explicitly, since destroying the object does not free them.
        Transform temp = m_Trans[key];
        m_Trans.Remove(key);
        m_Pos[key] = true;
        GameObject.Destroy(temp.gameObject);
        if (m_Materials.ContainsKey(key))
        {
            foreach (Material material in m_Materials[key])
                GameObject.Destroy(material);
            m_Materials.Remove(key);
        }
    }

    void ModelSkinneds(GameObject game)
    {
        // Combines every active skinned renderer named colour into one skinned mesh on a new child
        // named clone, and deactivates the source renderers. Bones are matched by name against all
        // transforms of the model, and the first match is taken.
        GameObject horse_Model = game;
        List<CombineInstance> ci_list = new List<CombineInstance>();
        Material meshmaterial = null;
        List<Transform> bones = new List<Transform>();
        List<Texture2D> texList = new List<Texture2D>();
        List<Vector2[]> uvList = new List<Vector2[]>();
        int uvCount = 0;
        SkinnedMeshRenderer[] skins = horse_Model.GetComponentsInChildren<SkinnedMeshRenderer>();
        Transform[] trans = horse_Model.GetComponentsInChildren<Transform>();
        //获取需要合并的网格数据以及材质
        for (int i = 0; i < skins.Length; i++)
        {
            SkinnedMeshRenderer smr = skins[i];
            if (smr.transform.name != "colour")
            {
                continue;
            }
            if (smr.gameObject.activeInHierarchy == false)
            {
                continue;
            }

            if (meshmaterial == null)
            {
                //获取材质
                meshmaterial = smr.sharedMaterial;
            }
            CombineInstance ci = new CombineInstance();
            ci.mesh = smr.sharedMesh;
            ci.transform = smr.transform.localToWorldMatrix;
            ci_list.Add(ci);

            // Marks where this renderer's bones start in the shared list, so that only its own
            // range is repeated below.
            int curBoneIndex = bones.Count;
            //遍历 我要合并的模型骨头数据
            foreach (Transform b in smr.bones)
            {
                //遍历  总的骨头数据
                foreach (Transform temp in trans)
                {
                    if (temp.name != b.name)
                    {
                        continue;
                    }
                    //将骨头数据添加进骨头集合
                    bones.Add(temp);
                    break;
                }

            }

            uvList.Add(smr.sharedMesh.uv);
            uvCount += smr.sharedMesh.uv.Length;

            //很关键，子网格，如果是3行2列，那么行数就是子网格。2列就是骨头数
            //倍增骨头，循环2列，3行去增加骨头
            int endIndex = bones.Count;
            // For example, a renderer with bones a and b and three submeshes first adds [a, b],
            // then two more copies, giving [a, b, a, b, a, b]. endIndex is fixed before the loop,
            // so the copies are not copied again.
            for (int m = 1; m < smr.sharedMesh.subMeshCount; m++)
            {
                for (int j = curBoneIndex; j < endIndex; j++)
                {
                    bones.Add(bones[j]);
                }
            }


            //获取texture2D数据
            for (int n = 0; n < smr.materials.Length; n++)
            {
                // Only materials with a main texture are added to the atlas list.
                if (smr.materials[n].mainTexture != null)
                {
                    Texture2D tx2D = (smr.GetComponent<Renderer>().materials[n].mainTexture) as Texture2D;
                    texList.Add(tx2D);
                }
            }

            //禁用模型
            smr.gameObject.SetActive(false);
        }


        //烘焙贴图
        Texture2D combText = new Texture2D(512, 512);
        // PackTextures places the textures into this texture with no padding and returns one rect
        // per input texture, in normalized 0 to 1 coordinates.
        Rect[] rectList = combText.PackTextures(texList.ToArray(), 0);

        //修改联合的uv数据
        Vector2[] uvs = new Vector2[uvCount];
        int index2 = 0;
        // Mesh i's UVs are mapped into rect i by linear interpolation. For example, a rect
        // spanning x 0.5 to 1.0 turns u 0.4 into 0.5 + 0.4 × 0.5 = 0.7. The UVs are written in the
        // same order the meshes are combined.
        for (int i = 0; i < uvList.Count; i++)
        {
            foreach (Vector2 uv in uvList[i])
            {
                uvs[index2].x = Mathf.Lerp(rectList[i].xMin, rectList[i].xMax, uv.x);
                uvs[index2].y = Mathf.Lerp(rectList[i].yMin, rectList[i].yMax, uv.y);
                index2++;
            }
        }


        //创建父对象
        GameObject mygame = new GameObject();
        mygame.transform.SetParent(horse_Model.transform);
        mygame.name = "clone";
        SkinnedMeshRenderer mr = mygame.AddComponent<SkinnedMeshRenderer>();
        mr.sharedMesh = new Mesh();
        // mergeSubMeshes true joins all parts into one submesh drawn by one material, and
        // useMatrices false ignores the transforms stored in the CombineInstances.
        mr.sharedMesh.CombineMeshes(ci_list.ToArray(), true, false);
        mr.bones = bones.ToArray();
        mr.material = meshmaterial;
        mr.material.mainTexture = combText;
        mr.sharedMesh.uv = uvs;
    }

    /// <summary>
    /// Set in Start and read by Instance.
    /// </summary>
    static GameObject gameRuning = null;
}
