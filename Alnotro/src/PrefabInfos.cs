/*
 * Holds string constants, each equal to its field name without the "pref_" prefix, such as
 * pref_UIPay holding "UIPay".
 */
using UnityEngine;

/// <summary>
/// The members are const and therefore static, so they are read as PrefabInfos.pref_UIPay without
/// adding this component to any object. Derives from MonoBehaviour yet has no instance state or
/// Unity callbacks.
/// </summary>
public class PrefabInfos : MonoBehaviour
{

    /// <summary>
    /// Changing a string value changes what anything looking up by that constant receives. Renaming
    /// a field changes only the source, not the string.
    /// </summary>
    public const string pref_game = "game";
    public const string pref_GameRunningManager = "GameRunningManager";
    public const string pref_clientapp = "clientapp";
    public const string pref_Android_IOS_Interface = "Android_IOS_Interface";
    public const string pref_HorseImage = "HorseImage";
    public const string pref_DailyTasks = "DailyTasks";
    public const string pref_UIAccountEnter = "UIAccountEnter";
    public const string pref_UIRegisterAcconut = "UIRegisterAcconut";
    public const string pref_HorseMessageModule = "HorseMessageModule";
    public const string pref_HorseAttribute = "HorseAttribute";
    public const string pref_HorseBreedingDetermine = "HorseBreedingDetermine";
    public const string pref_HorseBreedingSelection = "HorseBreedingSelection";
    public const string pref_HorseBuy = "HorseBuy";
    public const string pref_HorseBuyNot = "HorseBuyNot";
    public const string pref_HorseInfo = "HorseInfo";
    public const string pref_Horseselect = "Horseselect";
    public const string pref_HorseSell = "HorseSell";
    public const string pref_UIOneselfSearchInterface = "UIOneselfSearchInterface";
    public const string pref_UISearchInterface = "UISearchInterface";
    public const string pref_UIWindows = "UIWindows";
    public const string pref_Market = "Market";
    public const string pref_OneselfHorseModule = "OneselfHorseModule";
    public const string pref_UINoticeInterface = "UINoticeInterface";
    public const string pref_UIRaceCourseInterface = "UIRaceCourseInterface";
    public const string pref_UIShareInterface = "UIShareInterface";
    public const string pref_Oneself = "Oneself";
    public const string pref_UIHeadPortrait = "UIHeadPortrait";
    public const string pref_UIStable = "UIStable";
    public const string pref_UIPay = "UIPay";
    public const string pref_UITopUp = "UITopUp";
    public const string pref_UIHorseCityMain = "UIHorseCityMain";

}
