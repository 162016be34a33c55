/*
 * Builds the bike selection screen in memory and drives it from typed lines. The constructor
 * creates a GameObject for every public GameObject, Image, Text or Transform field that
 * carSelectionScript declares, gives AnimationClip fields a half-second clip, fills the sprite and
 * glow arrays, and sends Awake only once all of that is wired. Run turns one line into an Escape
 * press, a PlayerPrefs write or a call of a script method by name, and then plays fifty frames.
 * Describe reads the script's fields and PlayerPrefs back as text. The objects map holds every
 * created name, so any lookup by name needs that object's Add to have run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part for the bike selection screen: lays out the scene's objects, sends Awake, runs
/// frames and turns typed lines into button presses.
/// </summary>
public class ScreenHost
{
    /// <summary>
    /// Run plays this many frames per line, so each line moves game time by one second (50 × 0.02
    /// s) while timeScale is 1.
    /// </summary>
    const int FramesPerSecond = 50;
    /// <summary>
    /// DeclaredOnly keeps inherited MonoBehaviour members such as Invoke or RunDueInvokes out of
    /// both field wiring and pressable handlers, and Public leaves private methods out.
    /// </summary>
    const BindingFlags Declared = BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;
    /// <summary>
    /// Add attaches an Animation to objects with these names, so the clip the script plays on them
    /// can be read back.
    /// </summary>
    static readonly string[] Animated = { "specs", "carImage", "oneWayPanel", "modeAnimPanel", "envTracks", "bgCareer" };
    /// <summary>
    /// Add creates objects with these names inactive and every other object active; Glow hides each
    /// glow separately.
    /// </summary>
    static readonly string[] StartHidden = { "insufficientCashPanel", "envSelectionPanel", "loadingBarPanel",
        "loadingBarCareerPanel", "gameModePanel", "oneWayPanel", "levelSelectionPanel", "bundlePanel", "quitPanel",
        "lockBtn", "bares", "watchVideoBtn" };

    public readonly carSelectionScript script;
    /// <summary>
    /// A later Add under the same name replaces the entry, so a name always looks up the newest
    /// object.
    /// </summary>
    public readonly Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();

    public ScreenHost()
    {
        // This is set before anything else, because opening the screen already prints an
        // interstitial ad.
        AdsManager.Instance = new AdsManager();
        // Press writes the selected object into EventSystem.current, so it has to exist before any
        // press.
        EventSystem.current = Add("EventSystem").AddComponent<EventSystem>();
        script = Add("carSelection").AddComponent<carSelectionScript>();
        // None of these fields gets a parent. The later Adds look up carShopPanel,
        // levelSelectionPanel, envTracks, modeAnimPanel and oneWayPanel as parents, so those have
        // to be created here first.
        foreach (var field in typeof(carSelectionScript).GetFields(Declared))
        {
            if (field.FieldType == typeof(GameObject))
                field.SetValue(script, Add(field.Name));
            else if (field.FieldType == typeof(Image))
                field.SetValue(script, Add(field.Name).AddComponent<Image>());
            else if (field.FieldType == typeof(Text))
                field.SetValue(script, Add(field.Name).AddComponent<Text>());
            else if (field.FieldType == typeof(Transform))
                field.SetValue(script, Add(field.Name).transform);
            else if (field.FieldType == typeof(AnimationClip))
                field.SetValue(script, new AnimationClip { name = field.Name, length = 0.5f });
        }
        // Both bars start empty here, because a new Image starts with fillAmount 1.
        script.LoadingBar.fillAmount = script.loadingBarCareer.fillAmount = 0;
        // The five bikes go under carShopPanel in this order, so the index is the bike number that
        // changeCarFtn takes; for example, 1 is blueCar.
        script.cars = new[] { "orangeCar", "blueCar", "yellowCar", "whiteCar", "redCar" }
            .Select(name => Add(name, "carShopPanel")).ToArray();
        // This gives sprites named "carImage 0" to "carImage 4", one for each bike index.
        script.carImages = Sprites("carImage", 5);
        script.carSpecs = Sprites("carSpecs", 5);
        script.levelNames = Sprites("levelName", 8);
        script.levelDescription = Sprites("levelDescription", 8);
        script.musicprite = Sprites("music", 2);
        script.soundsprite = Sprites("sound", 2);
        // glowBarCareer[i] is the glow of button level(i+1), so index 1 is "level2 glow". Glow
        // returns the glow, not the button.
        script.glowBarCareer = Enumerable.Range(1, 8).Select(i => Glow("level" + i, "levelSelectionPanel")).ToArray();
        // The track glows are index 0 chowk, 1 desert and 2 hill, matching the saved tracks value.
        script.glowBarEnv = new[] { "chowk", "desert", "hill" }.Select(name => Glow(name, "envTracks")).ToArray();
        // Only the two paid tracks get a trackPreference with separate locked and unlocked
        // sprites; chowk has neither.
        foreach (var track in new[] { "desert", "hill" })
        {
            // checkTexture sets the sprite of this Image, so the Image has to sit next to the
            // preference.
            objects[track].AddComponent<Image>();
            var preference = objects[track].AddComponent<trackPreference>();
            preference.lockedSprite = new Sprite { name = track + " locked" };
            preference.unlockedSprite = new Sprite { name = track + " unlocked" };
        }
        // Mode and way buttons have no script fields and are reached only through objects, by
        // names such as "endless glow".
        foreach (var mode in new[] { "career", "endless", "time trail" })
            Glow(mode, "modeAnimPanel");
        foreach (var way in new[] { "One Way", "two Way" })
            Glow(way, "oneWayPanel");
        // Awake is sent last, after every field and array has been assigned.
        script.gameObject.SendMessage("Awake");
    }

    /// <summary>
    /// Registers the object by name, parents it, sets its starting state and attaches an Animation
    /// where one is listed. A parent name missing from objects makes the lookup throw.
    /// </summary>
    GameObject Add(string name, string parent = null)
    {
        var gameObject = new GameObject(name);
        if (parent != null)
            gameObject.transform.parent = objects[parent].transform;
        gameObject.SetActive(!StartHidden.Contains(name));
        if (Animated.Contains(name))
            gameObject.AddComponent<Animation>();
        objects[name] = gameObject;
        return gameObject;
    }

    /// <summary>Adds a button and its glow, child 0, hidden.</summary>
    GameObject Glow(string button, string parent)
    {
        // The inner Add creates the button under parent and returns it. The glow is the button's
        // first child, which makes it child 0.
        var glow = Add(button + " glow", Add(button, parent).name);
        // Add would leave the glow active, because glow names are not in StartHidden.
        glow.SetActive(false);
        return glow;
    }

    static Sprite[] Sprites(string name, int count) =>
        Enumerable.Range(0, count).Select(i => new Sprite { name = name + " " + i }).ToArray();

    /// <summary>Runs one typed line, then one second of frames.</summary>
    public void Run(string line)
    {
        // The line is split only at its first space, so "waySelectedFtn two Way" passes "two Way"
        // whole. An empty line does nothing and only plays frames.
        var words = line.Trim().Split(' ', 2);
        try
        {
            // Frame clears the key after the first Update, so only that one frame sees Escape.
            if (words[0] == "escape")
                Input.pressedKey = KeyCode.Escape;
            else if (words[0] == "pref")
            {
                // "pref cash 12345" stores the int 12345, and a value such as "true" is stored as
                // a string. A pref line without a value makes pref[1] throw, and the catch below
                // reports it.
                var pref = words[1].Split(' ', 2);
                if (int.TryParse(pref[1], out var number))
                    PlayerPrefs.SetInt(pref[0], number);
                else
                    PlayerPrefs.SetString(pref[0], pref[1]);
            }
            else if (words[0] != "")
                Press(words[0], words.Length > 1 ? words[1] : null);
        }
        catch (Exception error)
        {
            // Unity logs what a handler throws and goes on with the next frame.
            Console.WriteLine("Error: " + (error.InnerException ?? error).Message);
        }
        // The frames run even after an error, so pending Invokes and loading still move on.
        for (int frame = 0; frame < FramesPerSecond; frame++)
            Frame();
    }

    /// <summary>
    /// Looks up a public method that carSelectionScript declares. With no parameters, the word
    /// names the object to mark as selected before the call. Otherwise the word is converted to the
    /// first parameter's type, as with "changeCarFtn 1". Exceptions thrown by the handler arrive
    /// wrapped, and Run unwraps them for the message.
    /// </summary>
    void Press(string handler, string word)
    {
        var method = typeof(carSelectionScript).GetMethod(handler, Declared)
            ?? throw new ArgumentException("no handler " + handler);
        var parameters = method.GetParameters();
        if (parameters.Length == 0)
        {
            // Without a word, the previous selection stays.
            if (word != null)
                EventSystem.current.currentSelectedGameObject = objects[word];
            method.Invoke(script, null);
        }
        else
            method.Invoke(script, new[] { Convert.ChangeType(word, parameters[0].ParameterType) });
    }

    /// <summary>The clock advances, FixedUpdate, due Invokes, then Update. Time.timeScale 0 stops the clock.</summary>
    void Frame()
    {
        // With timeScale at 0 (the quit panel), the clock and FixedUpdate stop, but Invokes that
        // are already due and Update still run, so Escape can close the panel.
        if (Time.timeScale > 0)
        {
            Time.Advance(1f / FramesPerSecond);
            script.gameObject.SendMessage("FixedUpdate");
        }
        script.RunDueInvokes();
        script.gameObject.SendMessage("Update");
        // Clearing the key after Update makes one press last exactly one frame.
        Input.pressedKey = KeyCode.None;
    }

    public string Describe()
    {
        // activeSelf reads only each object's own flag, whatever its parents' state.
        var shown = typeof(carSelectionScript).GetFields(Declared)
            .Where(field => field.FieldType == typeof(GameObject) && ((GameObject)field.GetValue(script)).activeSelf)
            .Select(field => field.Name);
        // The price gets "(hidden)" when its label is inactive. Mode and Way read as empty, and
        // levels and tracks as 0, while unset.
        return "Shown: " + string.Join(", ", shown)
            + "\nCash: " + script.cashText.text
            + "  Price: " + script.priceText.text + (script.priceText.gameObject.activeSelf ? "" : " (hidden)")
            + "  Bike: " + string.Join(", ", script.cars.Where(car => car.activeSelf).Select(car => car.name))
            + "\nMode: " + PlayerPrefs.GetString("Mode") + "  Way: " + PlayerPrefs.GetString("Way")
            + "  levels: " + PlayerPrefs.GetInt("levels") + "  tracks: " + PlayerPrefs.GetInt("tracks")
            + "  selectedCar: " + PlayerPrefs.GetString("selectedCar")
            + "\nLoading bars: " + script.LoadingBar.fillAmount.ToString("0.00")
            + ", career " + script.loadingBarCareer.fillAmount.ToString("0.00");
    }
}
