/*
 * Shows a horse model through a RawImage on this object and lets the user turn it by dragging. The
 * model is rendered by HorseCameraManger. Show3DModel registers the horse, keeps the slot key it
 * gets back and crops the shared texture to that slot. OnDisable gives the slot back, and OnEnable
 * registers the remembered horse again. Pointer down and up events switch m_xz on and off. While
 * m_xz is on, Update rotates the model by horizontal mouse movement and sets the touch type from
 * the total drag distance.
 */
using UnityEngine;
using UnityEngine.UI;
using KBEngine;


using Common;
using LitJson;
using Alnotro;
public class HorseTextureRotate : MonoBehaviour
{

    private HorseData m_horseData;
    private Transform m_Horse;
    private RawImage m_rawImage;
    public bool m_qieHuan;
    public bool m_isyouzai;
    private bool hadInit = false;
    private static HorseTextureRotate instance;
    private bool m_xz;
    private float _chazhi;
    public RaycastHit hit;
    private string m_costume = string.Empty;
    public int m_key = -1;
    Vector3 m_FrontPoint = new Vector3();
    Vector3 m_NewPoint = new Vector3();
    /// <summary>
    /// Reuses the component on tran or adds one, then runs Init. The static field only keeps the
    /// most recently returned component.
    /// </summary>
    public static HorseTextureRotate GetInstance(Transform tran)
    {
        instance = tran.GetComponent<HorseTextureRotate>();
        if (null == instance)
        {
            instance = tran.gameObject.AddComponent<HorseTextureRotate>();
        }
        instance.Init();
        return instance;
    }


    void Start() { Init(); }

    void Init()
    {
        // Start and GetInstance both call Init, so this flag stops the down and up handlers from
        // being registered twice.
        if (hadInit)
        {
            return;
        }
        hadInit = true;

        EventTriggerListener.Get(this.transform).onDown += (GameObject go) => {
            m_xz = true;
            _chazhi = 0;
            m_FrontPoint = Input.mousePosition;
            m_NewPoint = Input.mousePosition;
        };

        EventTriggerListener.Get(this.transform).onUp += (GameObject go) => {

            m_xz = false;
            // The animation is reset to -1 only in switch mode and only when the touch type is UI.
            // Update sets that type while the accumulated drag is 20 or less, so a short drag
            // counts as a tap.
            if (m_qieHuan && GameRunningManager.Instance.m_3DTouchType == (int)GameRunningManager.Touch3DType.UI)
            {
                m_Horse.GetComponent<AniEvent>().SetAnimation(-1);
            }
        };
    }

    /// <summary>
    /// Called through Invoke after the model is set up. It plays animation 3 in switch mode and 0
    /// otherwise.
    /// </summary>
    void DeTime()
    {
        if (m_Horse)
        {
            if (m_qieHuan)
            {
                m_Horse.GetComponent<AniEvent>().SetAnimation(3);
            }
            else
            {
                m_Horse.GetComponent<AniEvent>().SetAnimation(0);
            }
        }
    }

    //加载马匹模型
    public void Show3DModel(HorseData horseData, bool isyouzai = false, bool qieHuan = false)
    {
        // The same costume as the one already shown reloads nothing.
        if (m_costume == horseData.costume)
        {
            return;
        }
        // Gives back the previous slot before registering the new horse, so one component holds at
        // most one slot.
        if (m_costume != string.Empty && m_key != -1)
        {
            HorseCameraManger.Instance.Remove3DModel(m_key);
            m_costume = string.Empty;
            m_key = -1;
            m_horseData = null;
        }
        m_xz = false;
        m_qieHuan = qieHuan;
        m_isyouzai = isyouzai;
        m_horseData = horseData;
        m_costume = horseData.costume;
        m_key = HorseCameraManger.Instance.Add3dDModel(m_horseData, m_isyouzai);
        m_Horse = HorseCameraManger.Instance.Get3DModel(m_key);
        m_Horse.gameObject.AddComponent<AniEvent>().m_qieHuan = m_qieHuan;
        m_rawImage = transform.GetComponent<RawImage>();
        if (GameRunningManager.Instance.isHotFix)
        {
            m_rawImage.texture = Client.Inst().horseTexture;
        }
        // Slots form a grid three columns wide, with rows 0.2 tall counting down from 0.8. (m_key
        // - 1) / 3 is integer division. For m_key 5: row 4/3 = 1 gives up 0.6, and column 4%3 = 1
        // gives left 0.333.
        float up = 0.8f - (m_key - 1) / 3 * 0.2f;
        float left = (m_key - 1) % 3 * 0.333f;
        Rect mrect = new Rect(left, up, 0.333f, 0.2f);
        m_rawImage.uvRect = mrect;
        Invoke("DeTime", 0.1f);
    }

    void OnEnable()
    {
        // A horse is remembered but its slot was given back in OnDisable, so the same horse is
        // registered again.
        if (m_costume != string.Empty && m_key == -1)
        {
            m_xz = false;
            m_key = HorseCameraManger.Instance.Add3dDModel(m_horseData, m_isyouzai);
            m_Horse = HorseCameraManger.Instance.Get3DModel(m_key);
            m_Horse.gameObject.AddComponent<AniEvent>().m_qieHuan = m_qieHuan;
            m_rawImage = transform.GetComponent<RawImage>();
            if (GameRunningManager.Instance.isHotFix)
            {
                m_rawImage.texture = Client.Inst().horseTexture;
            }
            float up = 0.8f - (m_key - 1) / 3 * 0.2f;
            float left = (m_key - 1) % 3 * 0.333f;
            Rect mrect = new Rect(left, up, 0.333f, 0.2f);
            m_rawImage.uvRect = mrect;
            // Random.Range with integers excludes 20, so the start delay is 0.0 to 1.9 seconds in
            // steps of 0.1.
            Invoke("DeTime", Random.Range(0, 20) / 10.0f);
        }
    }

    void OnDisable()
    {
        if (HorseCameraManger.Instance != null && m_key != -1)
        {
            HorseCameraManger.Instance.Remove3DModel(m_key);
            m_key = -1;
        }
    }

    void Update()
    {
        if (m_xz)
        {
            if (Input.GetMouseButton(0))
            {
                // Each frame turns the model by the horizontal mouse change since the last frame.
                // _chazhi adds up absolute changes, so a back-and-forth drag also passes the
                // 20-pixel threshold.
                m_FrontPoint = m_NewPoint;
                m_NewPoint = Input.mousePosition;
                float xiangliang = m_NewPoint.x - m_FrontPoint.x;
                _chazhi += Mathf.Abs(xiangliang);
                m_Horse.Rotate(0, -xiangliang, 0);
                if (_chazhi > 20f)
                {
                    GameRunningManager.Instance.m_3DTouchType = (int)GameRunningManager.Touch3DType.HorseInfo;
                }
                else
                {
                    GameRunningManager.Instance.m_3DTouchType = (int)GameRunningManager.Touch3DType.UI;
                }
            }
        }
    }
}
