/*
 * Provides a lazily created shared map from UI object names to script names. Inst creates the
 * single instance on its first call. The constructor fills a fixed table and exposes it through
 * mdicScripts, which callers can read or change.
 */
using System.Collections.Generic;

public class SavePanelScript
{
    public Dictionary<string, string> mdicScripts;

    private static SavePanelScript instance;

    public static SavePanelScript Inst()
    {
        if (instance == null)
        {
            instance = new SavePanelScript();
           
        }
        return instance;
    }

      /// <summary>
      /// Dictionary.Add throws on a repeated key, so each name may appear only once; HorsePoint and
      /// HorseImage both map to the same script name.
      /// </summary>
      public SavePanelScript()
      {
          Dictionary<string,string> dic = new Dictionary<string,string>();
          dic.Add("HorsePoint","HorseTextureRotate");
          dic.Add("HorseImage", "HorseTextureRotate");
          dic.Add("DailyTasks", "UIDailyTask");
          dic.Add("UIAccountEnter", "UIAccountEnterInterface");
          dic.Add("UICodeEnter", "UICodeEnterInterface");
          dic.Add("UIEnter", "UIEnterInterface");
          dic.Add("UIForgetPassword", "UIForgetPasswordInterface");
          dic.Add("UIRegisterAcconut", "UIRegisterInterface");
          dic.Add("HorseMessageModule", "UIHorseMessageModule");
          dic.Add("HorseAttribute", "HorseAttributeWindows");
          dic.Add("HorseBreedingDetermine", "HorseBreedingDetermineWindows");
          dic.Add("HorseBreedingSelection", "HorseBreedingSelectionWindows");
          dic.Add("HorseBuy", "HorseBuyWindows");
          dic.Add("HorseInfo", "HorseInfoWindows");
          dic.Add("Horseselect", "HorseselectWindows");
          dic.Add("HorseSell", "HorseSellWindows");
          dic.Add("UIBreedSearchInterface", "UIBreedSearch");
          dic.Add("UIOneselfSearchInterface", "UIOneselfSearch");
          dic.Add("UISearchInterface", "UISearch");
          dic.Add("UIWindows", "WindowsManager");
          dic.Add("Market", "MarketWindows");
          dic.Add("OneselfHorseModule", "UIOneselfHorseModule");
          dic.Add("UIStable", "UIStableMessage");
          dic.Add("UITopUp", "UITopUpInterface");
          dic.Add("UIHorseCityMain", "UIHorseCityMain");
          // The public constructor builds a separate table each time it runs; only the instance
          // returned by Inst is shared.
          mdicScripts = dic;
      }
   

  
  

}
