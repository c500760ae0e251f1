// The start: a console program that plays the Unity engine player's part for the game's scripts.
// It boots scene 0, creates each scene's scripts when the scene loads, runs frames and takes the
// player's commands on standard input, one a line (see README.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class ConsolePlayer
{
    /// <summary>
    /// The scripts each scene holds from its start, as "object:type", in the order they start (the
    /// engine's script execution order): the screens' scripts sit on the canvases that the code finds
    /// by name ("object:" a screen with no script of its own, "canvas/object" a control on a screen, a
    /// button named after the handler it is wired to); every scene has __mainGame.
    /// </summary>
    static readonly Dictionary<int, string[]> scenes = new Dictionary<int, string[]>
    {
        { 0, new[] { "GameManager:__mainGame" } },
        { 1, new[] { "GameManager:__mainGame", "TitleMenuCanvas:TitleScreenScript", "LoadMainGameCanvas:LoadGameScript", "SettingsCanvas:SettingsCanvasScript" } },
        { 2, new[] { "TutorialCanvas:TutorialScript", "GameManager:__mainGame", "IntroCanvas:IntroGameSystem.IntroCanvasScript", "ActiveTutorialsPanel:ActiveTutorialsScript" } },
        { 4, new[] { "TutorialCanvas:TutorialScript", "GameManager:__mainGame", "TopOverlayCanvas:TopOverlayScript", "BottomOverlayCanvas:BottomOverlayScript",
            "OptionsCanvas:OptionsCanvas", "CombatCanvas:CombatCanvasControls", "EarthCanvas:EarthControls.EarthCanvasScript",
            "ShipManagementCanvas:ShipManagement", "RecruitmentCanvas:recruitmentScript", "SaveGameCanvas:SaveGameScript",
            "LoadGameCanvas:LoadGameScript", "ResearchCanvas:ResearchCanvasScript", "CrewManagementCanvas:CrewManagement",
            "RewardCanvas:RewardScript", "GalaxyTravelCanvas:JumpSelection",
            "BuildRoomsCanvas:BuildRooms", "ChangeNamePanel:ChangeName", "SettingsCanvas:SettingsCanvasScript",
            "mainShipExplosion:MainShipExplosion", "EventManageScripts:EventGameSystem.EventScript", "DemandCanvas:EventGameSystem.DemandScript",
            "EventManagerCanvas:", "EventManagerCanvas/EventMainText:", "EventManagerCanvas/EventButton_0/EventButtonText_0:",
            "EventManagerCanvas/EventButton_1/EventButtonText_1:", "EventManagerCanvas/EventButton_2/EventButtonText_2:",
            "SectorTravelCanvas:SectorSystem.SectorTravelScript", "ActiveTutorialsPanel:ActiveTutorialsScript", "ShipLostPanel:",
            "ShipLostPanel/OptionsCanvas.ConfirmShipConfirmation:UnityEngine.UI.Button", "ShipReturnedPanel:" } },
    };

    /// <summary>
    /// The toggles whose value-changed event the scenes wire to a handler: the toggle's object name and
    /// TYPE.METHOD, run on the scene object holding TYPE as `press` does.
    /// </summary>
    static readonly Dictionary<string, string> toggles = new Dictionary<string, string>
    {
        { "SkipIntroToggle", "TitleScreenScript.SkipIntro" }, { "SkipTutorialToggle", "TitleScreenScript.SkipTutorial" },
        { "AutoSaveToggle", "SettingsCanvasScript.OnAutoSaveToggle" }, { "ScreenShakeToggle", "SettingsCanvasScript.OnScreenShakeToggle" },
        { "FullScreenToggle", "SettingsCanvasScript.OnFullScreenToggle" }, { "PushCameraToggle", "SettingsCanvasScript.OnPushCameraToggle" },
        { "FixNeedsToggle", "CrewManagement.OnCrewFixNeedsToggle" }, { "RemoveAIOrderToggle", "CrewManagement.OnRemoveAIOrderToggle" },
        { "roomLightsRemainOn", "ShipManagement.ChangeRemainLights" },
    };

    public static void Main()
    {
        PlayerLoop.exceptionThrown = e => Console.WriteLine("Exception: " + e);
        Boot();
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            try { Console.Write(Command(line.Trim())); }
            catch (Exception e) { Console.WriteLine("Exception: " + e); }
        }
    }

    /// <summary>Starts scene 0 as the engine does; each later scene gets its scripts when it loads.</summary>
    public static void Boot()
    {
        PlayerLoop.sceneLoaded = CreateScene;
        PlayerLoop.toggleAdded = toggle => toggle.onValueChanged = toggles.TryGetValue(toggle.name, out string handler) ? on => Press(handler) : null;
        CreateScene(0);
    }

    static void CreateScene(int level)
    {
        foreach (string entry in scenes.TryGetValue(level, out string[] scripts) ? scripts : scenes[0])
        {
            string[] parts = entry.Split(':');
            GameObject holder = parts[0].Contains('/') ? GameObject.Find(parts[0]) : new GameObject(parts[0]);
            if (parts[0].EndsWith("Canvas") || parts[0].EndsWith("Panel")) { holder.AddComponent<Canvas>(); }
            if (parts[1] != "") { holder.AddComponent(typeof(__mainGame).Assembly.GetType(parts[1]) ?? typeof(Button).Assembly.GetType(parts[1], true)); }
        }
        // The ship management screen's power-armor rows lie on its power-armor panel, which shows and hides them.
        for (int bay = 0; level == 4 && bay < 7; bay++)
        {
            foreach (string row in new[] { "Type", "CurrentHull", "MaxHull", "WeaponType", "ShieldDamage", "HullDamage" })
            {
                GameObject.Find("ShipManagementCanvas/PowerArmorSystemsManagementPanel/PowerArmor" + row + "_" + bay);
            }
        }
        // The mission map's nodes "map_x_y" (Map.map) are scene objects that take the player's click (gridSelection).
        for (int x = 0; level == 4 && x < Map.map.MapWidth; x++)
        {
            for (int y = 0; y < Map.map.MapHeight; y++) { new GameObject("map_" + x + "_" + y).AddComponent<gridSelection>(); }
        }
    }

    /// <summary>Carries out one command and returns what it prints.</summary>
    public static string Command(string line)
    {
        string[] words = line.Split(' ', 2);
        string argument = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "frames":
                Frames(int.Parse(argument));
                return "";
            case "key":
                Input.keys.Add(Enum.Parse<KeyCode>(argument));
                return "";
            case "press":
                return Press(argument);
            case "set":
                return Set(argument);
            case "click":
                return Click(argument);
            case "drag":
                return Drag(argument);
            case "gui":
                GUI.pressed = argument;
                return "";
            case "type":
                GUI.typed = argument;
                return "";
            case "show":
                return Show();
            case "quit":
                Application.Quit();
                return "";
            case "":
                return "";
            default:
                return "Unknown command: " + line + "\n";
        }
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count && !Application.quitRequested; i++) { PlayerLoop.RunFrame(); }
    }

    /// <summary>A UI control wired to TYPE.METHOD is used: the method runs on the scene object that holds TYPE.</summary>
    static string Press(string argument)
    {
        string[] words = argument.Split(' ', 2);
        int dot = words[0].LastIndexOf('.');
        Type type = typeof(__mainGame).Assembly.GetType(words[0].Substring(0, dot), true);
        var behaviour = (MonoBehaviour)PlayerLoop.All().Select(o => o.FindComponent(type)).FirstOrDefault(c => c != null)
            ?? (MonoBehaviour)new GameObject(type.Name).AddComponent(type);
        MethodInfo method = type.GetMethod(words[0].Substring(dot + 1), BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
        ParameterInfo[] parameters = method.GetParameters();
        object[] args = parameters.Length == 0 ? null : new[] { Convert(words.Length > 1 ? words[1] : "", parameters[0].ParameterType) };
        PlayerLoop.Call(behaviour, method, args);
        return "";
    }

    static object Convert(string value, Type type)
    {
        if (typeof(Component).IsAssignableFrom(type)) { return GameObject.Find(value).GetComponent(type); }
        if (type == typeof(GameObject)) { return GameObject.Find(value); }
        if (type.IsEnum) { return Enum.Parse(type, value); }
        return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
    }

    /// <summary>Sets a control's value as the player's input does: a toggle's event fires with it, another's with `press`.</summary>
    static string Set(string argument)
    {
        string[] words = argument.Split(' ', 2);
        GameObject control = GameObject.Find(words[0]);
        string value = words.Length > 1 ? words[1] : "";
        if (control.FindComponent(typeof(Toggle)) is Toggle toggle) { toggle.isOn = bool.Parse(value); }
        else if (control.FindComponent(typeof(Slider)) is Slider slider) { slider.value = float.Parse(value, CultureInfo.InvariantCulture); }
        else if (control.FindComponent(typeof(Scrollbar)) is Scrollbar scrollbar) { scrollbar.value = float.Parse(value, CultureInfo.InvariantCulture); }
        else if (bool.TryParse(value, out bool on)) { control.GetComponent<Toggle>().isOn = on; }
        else if (float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out float number) && control.FindComponent(typeof(InputField)) == null)
        {
            control.GetComponent<Slider>().value = number;
        }
        else { control.GetComponent<InputField>().text = value; }
        return "";
    }

    /// <summary>
    /// Puts the mouse over a world object and presses a button for one frame, so that the game's own
    /// picking and the engine's mouse messages handle it; the button is up again from the next frame.
    /// A clickable object has a 2D collider in the scene data: one is added if it has none.
    /// </summary>
    static string Click(string argument)
    {
        string[] words = argument.Split(' ');
        Input.mousePosition = Over(words[0]);
        Input.mouseButtons[words.Length > 1 && words[1] == "right" ? 1 : 0] = true;
        Frames(1);
        return "";
    }

    /// <summary>
    /// Presses the left button over one world object, moves the held mouse in a straight line to
    /// another, a few pixels a frame, and releases it there, as a player's drag.
    /// </summary>
    static string Drag(string argument)
    {
        string[] words = argument.Split(' ');
        Vector3 from = Over(words[0]), to = Over(words[1]);
        Input.mousePosition = from;
        Input.mouseButtons[0] = true;
        Input.mouseHeld = true;
        Frames(1);
        int steps = (int)Math.Ceiling(Vector3.Distance(from, to) / 8f);
        for (int i = 1; i <= steps; i++)
        {
            Input.mousePosition = from + (to - from) * ((float)i / steps);
            Frames(1);
        }
        Input.mouseHeld = false;
        Frames(1);
        return "";
    }

    /// <summary>The screen point over the centre of a world object's collider.</summary>
    static Vector3 Over(string name)
    {
        GameObject target = GameObject.Find(name);
        var collider = (Collider2D)(target.FindComponent(typeof(Collider2D)) ?? target.AddComponent<BoxCollider2D>());
        return Camera.main.WorldToScreenPoint(collider.WorldBounds.center);
    }

    /// <summary>The screen: each shown canvas with its active texts, buttons and toggles, then what OnGUI drew in the last frame.</summary>
    public static string Show()
    {
        var screen = new System.Text.StringBuilder();
        foreach (GameObject root in PlayerLoop.roots.ToList())
        {
            if (!root.activeInHierarchy || !(root.FindComponent(typeof(Canvas)) is Canvas canvas) || !canvas.enabled) { continue; }
            screen.AppendLine("[" + root.name + "]");
            foreach (GameObject o in root.SelfAndDescendants().Where(o => o.activeInHierarchy))
            {
                if (o.FindComponent(typeof(Text)) is Text text && text.enabled && text.text != "") { screen.AppendLine("  " + o.name + ": " + text.text); }
                if (o.FindComponent(typeof(Button)) is Button button) { screen.AppendLine("  (" + o.name + ")" + (button.enabled && button.interactable ? "" : " disabled")); }
                if (o.FindComponent(typeof(Toggle)) is Toggle toggle) { screen.AppendLine("  [" + (toggle.isOn ? "x" : " ") + "] " + o.name); }
            }
        }
        if (GUI.drawn.Count > 0) { screen.AppendLine("[GUI]"); }
        foreach (string drawn in GUI.drawn) { screen.AppendLine("  " + drawn); }
        return screen.ToString();
    }
}
