// The host program: plays Unity's part for the game. It builds the root objects of each scene
// (as placeholders, since scenes are not written) with the scripts the scene carries, runs the
// player loop and reads the commands of the README, one a line, from standard input or a file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    static string serverHost = "127.0.0.1";
    static int serverPort = 20013;
    static bool hotFix;
    static bool quit;
    static readonly Assembly game = typeof(UILoading).Assembly;
    static KBEngineServer.GameServer server;

    public static int Main(string[] args)
    {
        Console.OutputEncoding = Encoding.UTF8;
        string script = null, data = Path.Combine(Path.GetTempPath(), "horsegame-data");
        for (int i = 0; i < args.Length; i++)
        {
            switch (args[i])
            {
                case "--server":
                    string[] hp = args[++i].Split(':');
                    serverHost = hp[0];
                    serverPort = int.Parse(hp[1]);
                    break;
                case "--hotfix": hotFix = true; break;
                case "--data": data = args[++i]; break;
                case "--files": GlobleConfig.m_fileServerPath = args[++i]; break;
                default: script = args[i]; break;
            }
        }
        Application.persistentDataPath = Path.GetFullPath(data);
        Engine.SceneBuilder = BuildScene;
        Engine.PlaceholderParts = PlaceholderParts;
        Engine.QuitHandler = () => quit = true;

        server = new KBEngineServer.GameServer(serverHost, serverPort);
        server.Start();
        BuildLogoScene();
        Run(0.5f);
        TextReader input = script == null ? Console.In : new StreamReader(script);
        string line;
        while (!quit && (line = input.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            try { Command(line); }
            catch (Exception e) { Console.WriteLine("error: " + e.Message); }
            if (!quit) Run(0.5f);
        }
        server.Stop();
        Console.WriteLine("player stopped");
        return 0;
    }

    static void Run(float seconds)
    {
        bool settle = true;
        for (int n = (int)Math.Round(seconds / Engine.FrameTime); n > 0 && !quit; n--)
        {
            if (settle) settle = Settle();
            Engine.RunFrame();
        }
    }

    // Frames run faster than real time, so before each frame the host lets what is on the wire
    // arrive and running downloads finish, as they would during the real time a frame takes (at
    // most 3 s, then it stops waiting for this command).
    static bool Settle()
    {
        DateTime end = DateTime.UtcNow.AddSeconds(3);
        while (true)
        {
            KBEngine.KBEngineApp app = KBEngine.KBEngineApp.app;
            if (WWW.Pending == 0 && (app == null || (!app.isConnecting && !app.isConnected) ||
                (!app.isConnecting && app.framesReceived == server.FramesSent && app.framesSent == server.FramesHandled)))
                return true;
            if (DateTime.UtcNow > end) return false;
            System.Threading.Thread.Sleep(1);
        }
    }

    // ---- scenes ----
    static GameObject Root(string name) { return Engine.Placeholder(name); }

    static void BuildLogoScene()
    {
        Engine.ActiveScene = "Logo";
        Root("Logo").AddComponent<UILoading>();
    }

    static void BuildScene(string name)
    {
        if (name != "Start") { Debug.LogError("Scene '" + name + "' couldn't be loaded: not in the build"); return; }
        // The scene's objects, in its order; a script that is not in the build yet is reported.
        Type grm = game.GetType("GameRunningManager"), app = game.GetType("clientapp"), kbe = game.GetType("IEnterKbeManger");
        if (grm != null)
        {
            GameObject g = Root("GameRunningManager");
            g.transform.Find("ModelCamera").GetComponent<Camera>();
            Component c = g.AddComponent(grm);
            grm.GetField("isHotFix").SetValue(c, hotFix);
        }
        if (app != null)
        {
            GameObject a = Root("clientapp");
            Component c = a.AddComponent(app);
            app.GetField("clientIp").SetValue(c, Enum.Parse(app.GetNestedType("ClientIp"), "Null"));
            app.GetField("ip").SetValue(c, serverHost);
            app.GetField("port").SetValue(c, serverPort);
        }
        if (kbe != null) Root("IEnterKbeManger").AddComponent(kbe);
        // Hot fix: the panel the resource loading reports its progress to, and its dialog.
        if (hotFix)
        {
            Root("res_init").AddComponent<UIPanelResInit>();
            Root("res_init_dialog").AddComponent<UIPanelResInitDialog>();
        }
        MethodInfo start = game.GetType("SetStart")?.GetMethod("SetGameStart");
        if (start != null) start.Invoke(null, null);
        if (grm == null || app == null || kbe == null || start == null)
            Debug.LogWarning("Start scene: GameRunningManager, clientapp, IEnterKbeManger or SetStart is not in the build yet");
    }

    // Parts of unwritten prefabs that the code finds by type, and the first values their scripts
    // read before setting them: the UI root's parts (its windows are loaded by WindowsManager), the
    // sprite atlas's map, the city tabs' sprites (the deal tab and the card pattern chosen), the
    // searches' "any" values and templates, the horse info tabs, the breeding selection's model
    // view, and the parts hidden at first.
    static void PlaceholderParts(GameObject part)
    {
        string parent = part.transform.parent == null ? "" : part.transform.parent.name;
        if (part.name == "AtlasMaker") part.AddComponent<AtlasMap>();
        if (part.name == "UIWindows" && part.transform.parent == null)
        {
            // The UI root holds the camera and the common parts; its windows come through WindowsManager's own load.
            part.transform.Find("Camera");
            part.transform.Find("Common");
            Engine.KeepParts(part);
        }
        string first = null;
        if (parent == "CutInterface")
            first = part.name == "Deal_Button" ? "ui_st_anniu" : part.name == "Breed_Button" ? "ui_st_anniu1" : part.name == "Pattern_Button" ? "ui_co_hb" : null;
        if (first != null) part.AddComponent<Image>().sprite = Resources.Load<Sprite>("Texture2D/" + first);
        if (part.name == "Genera_Num" || (part.name == "Label" && parent == "StateChoose")) part.AddComponent<Text>().text = "全部";
        if (part.name == "Toggle1" && parent == "Content") part.AddComponent<Toggle>();   // the search's race template
        if (part.name == "StateChoose" && Under(part, "UIOneselfSearchInterface"))
        {
            Dropdown states = part.AddComponent<Dropdown>();
            foreach (string state in new[] { "全部", "交易", "繁殖", "休息", "赛马" })
                states.options.Add(new Dropdown.OptionData(state));
        }
        if (part.name == "toggleAll" && parent == "info")
        {
            ToggleGroup tabs = part.AddComponent<ToggleGroup>();
            foreach (string tab in new[] { "Xin_Toggle", "Sai_Toggle", "Xue_Toggle" })
            {
                Toggle t = part.transform.Find(tab).gameObject.AddComponent<Toggle>();
                t.isOn = tab == "Xin_Toggle";   // the info tab is chosen first
                t.group = tabs;
            }
        }
        if (part.name == "HorseImage" && parent == "bg" && Under(part, "HorseBreedingSelection"))
            part.AddComponent(typeof(HorseTextureRotate));
        if ((part.name == "miaoshutip" && Under(part, "HorseBreedingDetermine")) ||
            (part.name == "tanchuang" && parent == "HorseBreedingDetermine") ||
            (part.name == "HorseList" && parent == "StableSystem") || (part.name == "CubSystem" && parent == "UIStable") ||
            part.name == "CubHorseList" || (part.name == "Shortcut" && Under(part, "Horse_Content")) ||
            (part.name == "jiying" && (parent == "HorseSell" || Under(part, "HorseAttribute"))))
            part.SetActive(false);
    }

    static bool Under(GameObject part, string window)
    {
        for (Transform t = part.transform; t != null; t = t.parent) if (t.name == window) return true;
        return false;
    }

    // ---- commands ----
    // Looks the path up among the active objects without creating any; "Name[2]" is the second
    // active child called Name.
    static GameObject Target(string path)
    {
        Transform t = null;
        foreach (string part in path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
        {
            int n = 1, b = part.LastIndexOf('[');
            string name = part;
            if (b > 0 && part.EndsWith("]") && int.TryParse(part.Substring(b + 1, part.Length - b - 2), out int k)) { name = part.Substring(0, b); n = k; }
            Transform next = null;
            foreach (Transform c in t == null ? Engine.Roots().Select(r => r.transform) : t.Cast<Transform>())
                if (c.name == name && c.gameObject.activeInHierarchy && --n == 0) { next = c; break; }
            if (next == null) throw new Exception("no active object at " + path);
            t = next;
        }
        return t.gameObject;
    }

    static GameObject hovered;

    static void Command(string line)
    {
        string[] w = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        var data = new PointerEventData(EventSystem.current);
        switch (w[0])
        {
            case "tree":
                if (w.Length > 1) Print(Target(w[1]).transform, 0);
                else foreach (GameObject r in Engine.Roots()) if (r.activeInHierarchy) Print(r.transform, 0);
                break;
            case "click":
                // A tap: the button is held over the object for a frame between pointer down and up.
                GameObject t = Target(line.Substring(6).Trim());
                Input.SetMouseButton(true);
                foreach (IPointerDownHandler h in t.GetComponents<IPointerDownHandler>()) h.OnPointerDown(data);
                Engine.RunFrame();
                Input.SetMouseButton(false);
                foreach (IPointerUpHandler h in t.GetComponents<IPointerUpHandler>()) h.OnPointerUp(data);
                foreach (IPointerClickHandler h in t.GetComponents<IPointerClickHandler>()) h.OnPointerClick(data);
                break;
            case "hover":
                // The mouse moves onto the object: the last one it was over gets pointer exit.
                GameObject over = Target(line.Substring(6).Trim());
                if (hovered != null) foreach (IPointerExitHandler h in hovered.GetComponents<IPointerExitHandler>()) h.OnPointerExit(data);
                hovered = over;
                foreach (IPointerEnterHandler h in over.GetComponents<IPointerEnterHandler>()) h.OnPointerEnter(data);
                break;
            case "type":
                Target(w[1]).GetComponent<InputField>().Type(w.Length > 2 ? w[2] : "");
                break;
            case "drag":
                // The finger goes down on the object, moves by dx, dy (or dy alone) held for a frame, and lifts.
                GameObject d = Target(w[1]);
                float[] by = w[2].Split(' ').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
                data.delta = by.Length > 1 ? new Vector2(by[0], by[1]) : new Vector2(0, by[0]);
                Input.SetMouseButton(true);
                foreach (IPointerDownHandler h in d.GetComponents<IPointerDownHandler>()) h.OnPointerDown(data);
                foreach (IBeginDragHandler h in d.GetComponents<IBeginDragHandler>()) h.OnBeginDrag(data);
                Input.mousePosition += (Vector3)data.delta;
                foreach (IDragHandler h in d.GetComponents<IDragHandler>()) h.OnDrag(data);
                Engine.RunFrame();
                Input.SetMouseButton(false);
                foreach (IPointerUpHandler h in d.GetComponents<IPointerUpHandler>()) h.OnPointerUp(data);
                foreach (IEndDragHandler h in d.GetComponents<IEndDragHandler>()) h.OnEndDrag(data);
                break;
            case "pick":
                Target(w[1]).GetComponent<Dropdown>().value = int.Parse(w[2]);
                break;
            case "key":
                Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1]));
                Engine.RunFrame();
                break;
            case "wait":
                Run(float.Parse(w[1], CultureInfo.InvariantCulture));
                break;
            case "server":
                server.Command(line.Substring(6).Trim());
                break;
            case "quit":
                quit = true;
                break;
            default:
                throw new Exception("unknown command " + w[0]);
        }
    }

    static void Print(Transform t, int depth)
    {
        var parts = new List<string>();
        foreach (Component c in t.gameObject.GetComponents<Component>())
        {
            if (c is Text tx) parts.Add("Text \"" + (tx.enabled ? tx.text : "") + "\"");   // a disabled Text shows nothing
            else if (c is InputField f) parts.Add("InputField \"" + f.text + "\"");
            else if (c is Toggle tg) parts.Add("Toggle " + (tg.isOn ? "on" : "off"));
            else if (c is Button) parts.Add("Button");
            else if (c is Image im && (im.sprite != null || im.fillAmount < 1f))
                parts.Add("Image" + (im.sprite != null ? " " + im.sprite.name : "") + (im.fillAmount < 1f ? " fill " + im.fillAmount.ToString("0.##", CultureInfo.InvariantCulture) : ""));
            else if (c is RawImage ri && ri.texture != null) parts.Add("RawImage " + ri.texture.name);
            else if (c is CanvasGroup g) parts.Add("alpha " + g.alpha.ToString("0.##", CultureInfo.InvariantCulture));
            else if (c is Slider s) parts.Add("Slider " + s.value.ToString("0.##", CultureInfo.InvariantCulture));
        }
        int turn = (int)Math.Round(t.localEulerAngles.y) % 360;   // a model turned about the vertical axis
        if (turn != 0) parts.Add("turned " + turn);
        Console.WriteLine(new string(' ', depth * 2) + t.name + (parts.Count > 0 ? " [" + string.Join(", ", parts) + "]" : ""));
        foreach (Transform c in t) if (c.gameObject.activeSelf) Print(c, depth + 1);
    }
}
