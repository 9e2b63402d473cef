/*
 * Caches the text and image children of one cub row so that UICubList can fill them right after it
 * clones and activates the row.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICubHorseModule : MonoBehaviour
{
    public Image headPortrait_Image;
    public Text race_num;           //谱系
    public Text breedTime_Text;     //繁殖时间
    public Text horseUID;           //马的ID
    public Text hid;                //马的头像id
    public Text horseType;          //马的类型

    // Use this for initialization
    void Awake()
    {
        // This runs in Awake, not Start. UICubList writes to these fields in the same frame the
        // clone becomes active, which is before Start would run.
        Horse_init();
    }


    // Use this for initialization
    void Start()
    {

    }

    private void Horse_init()
    {
        race_num = transform.Find("Race_num").GetComponent<Text>();
        breedTime_Text = transform.Find("BreedTime/BreedTime_Text").GetComponent<Text>();
        horseUID = transform.Find("HorseID").GetComponent<Text>();
        hid = transform.Find("hid").GetComponent<Text>();
        horseType = transform.Find("Horse_HeadPortrait/Type_Image/HorseType").GetComponent<Text>();
        headPortrait_Image = transform.Find("Horse_HeadPortrait/HeadPortrait_Image").GetComponent<Image>();
    }
}
