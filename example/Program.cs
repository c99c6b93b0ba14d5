// Does the Unity engine's part for the game on the stand-in: builds the menu and level scenes in code,
// turns typed commands into input, and runs the frames.
using System.Globalization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>What a UI button's onClick, or a slider's onValueChanged, would call.</summary>
public class ClickHandler : MonoBehaviour
{
    /// <summary>
    /// Set by Button and invoked by the click and slide commands; a target without a ClickHandler
    /// is skipped by the null-conditional call there.
    /// </summary>
    public Action handler;
}

/// <summary>
/// Start runs once, then Run runs once per input line, and every accepted command ends with
/// Engine.Frame, so a scene load that a command queues is built before the next line is read.
/// </summary>
public static class Example
{
    /// <summary>
    /// Reading stops at the end of input, or once Application.Quit has set QuitRequested during a
    /// frame.
    /// </summary>
    public static void Main()
    {
        Start();
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null) Run(line);
    }

    /// <summary>Sets the screen, registers the build's scenes (0 the menu, 1 to 6 levels) and loads the menu.</summary>
    public static void Start()
    {
        // Engine.Frame sizes the render textures it passes to OnRenderImage from these values.
        Screen.width = 1600;
        Screen.height = 900;
        Engine.Scenes[0] = Menu;
        for (int i = 1; i <= 6; i++)
        {
            // A fresh local per pass gives each lambda its own index; capturing i directly would
            // leave every scene seeing its final value 7. With the copy, Scenes[3] builds
            // Level(3).
            int index = i;
            Engine.Scenes[index] = () => Level(index);
        }
        // LoadScene only queues the index; the Frame below builds the menu at its end, and the new
        // scripts get Start on the first frame a command runs.
        SceneManager.LoadScene(0);
        Engine.Frame();
    }

    /// <summary>Runs one command; each runs one frame, wait as many as its seconds take.</summary>
    public static void Run(string line)
    {
        // Runs of spaces give no empty arguments, so "down  1 2" parses like "down 1 2"; a blank
        // line runs no frame.
        var a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0) return;
        // Numbers parse with the invariant culture, so "1.5" reads the same in every locale; a
        // missing or non-numeric argument throws out of Run.
        float F(int i) => float.Parse(a[i], CultureInfo.InvariantCulture);
        // Arguments 1 and 2 are a world x and y, projected to screen pixels through the main
        // camera; this local function hides the Screen class inside Run.
        Vector3 Screen() => Camera.main.WorldToScreenPoint(new Vector3(F(1), F(2)));
        GameObject target = null;
        // Commands that act on an object look it up by name among active objects first; when none
        // is found, a message is printed and no frame runs.
        if (a[0] is "click" or "hover" or "leave" or "slide" && (target = Find(a[1])) == null)
        {
            Console.WriteLine("no active object " + a[1]);
            return;
        }
        switch (a[0])
        {
            // SetMouseButton marks a Down edge only when the held state changes, so a second down
            // without an up gives Update no new press.
            case "down": Input.mousePosition = Screen(); Input.SetMouseButton(0, true); break;
            case "move": Input.mousePosition = Screen(); break;
            case "up": Input.mousePosition = Screen(); Input.SetMouseButton(0, false); break;
            // Pressing and releasing in one call leaves button 1 not held but with both its Down
            // and Up edges set for this single frame.
            case "right":
                Input.mousePosition = Screen();
                Input.SetMouseButton(1, true);
                Input.SetMouseButton(1, false);
                break;
            // The touch counts as a double tap; Input.EndFrame removes it after the frame below.
            case "tap": Input.touches.Add(new Touch { phase = TouchPhase.Began, tapCount = 2, position = Screen() }); break;
            // Key names are matched ignoring case, so "key space" gives KeyCode.Space; a name
            // outside the enum throws.
            case "key": Input.PressKey(Enum.Parse<KeyCode>(a[1], true)); break;
            case "click": target.GetComponent<ClickHandler>()?.handler(); break;
            // The handlers are called directly with an empty event, so no raycast decides whether
            // the pointer is over the object.
            case "hover": foreach (var h in target.GetComponents<IPointerEnterHandler>()) h.OnPointerEnter(new PointerEventData()); break;
            case "leave": foreach (var h in target.GetComponents<IPointerExitHandler>()) h.OnPointerExit(new PointerEventData()); break;
            // Argument 1 names the slider and argument 2 is the new value; the handler then runs
            // as onValueChanged would.
            case "slide":
                target.GetComponent<Slider>().value = F(2);
                target.GetComponent<ClickHandler>()?.handler();
                break;
            case "wait":
                // Together with the frame after the switch this runs round(seconds / deltaTime)
                // frames: "wait 1" at 0.02 gives 50, the loop's 49 plus one. "wait 0" still runs
                // that single frame.
                for (int i = 1; i < Math.Round(F(1) / Time.deltaTime); i++) Engine.Frame();
                break;
            case "show": Show(); break;
            default:
                Console.WriteLine("unknown command " + a[0]);
                // An unknown command returns before the frame, so the world does not advance.
                return;
        }
        // Input set by the command is seen by this frame's Update and then cleared by
        // Input.EndFrame.
        Engine.Frame();
    }

    /// <summary>
    /// Objects are searched in creation order, so with duplicate names the earliest active one
    /// wins.
    /// </summary>
    static GameObject Find(string name) => Engine.Objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

    /// <summary>The build index, then each active object: name, position, angle, and what it shows or plays.</summary>
    static void Show()
    {
        Console.WriteLine("scene " + Engine.SceneIndex);
        foreach (var g in Engine.Objects.Where(g => g.activeInHierarchy))
        {
            // z is dropped from the position, and the angle is rounded to whole degrees within 0
            // to 360.
            var s = FormattableString.Invariant($"{g.name} {(Vector2)g.transform.position} {g.transform.eulerAngles.z:0}°");
            // Each component adds its own text, and anything unmatched adds nothing. A plain
            // Transform gives nothing, but a RectTransform that has replaced it shows its width. A
            // LineRenderer shows its first point, its middle point when there are more than two
            // (index 2 of 5), its last point, and the x tiling of its first material.
            foreach (var c in g.GetComponents<Component>())
                s += c switch
                {
                    SpriteRenderer r => r.enabled ? $" sprite {r.color} size {(Vector2)r.bounds.size}" : " sprite hidden",
                    LineRenderer l => $" line {(Vector2)l.GetPosition(0)}"
                        + (l.positionCount > 2 ? $" via {(Vector2)l.GetPosition(l.positionCount / 2)}" : "")
                        + $" to {(Vector2)l.GetPosition(l.positionCount - 1)}"
                        + (l.materials.Length > 0 ? FormattableString.Invariant($" tiling {l.materials[0].GetTextureScale("_MainTex").x:0.00}") : ""),
                    RopeCamera r => FormattableString.Invariant($" effect {r.material.GetFloat("_Glossiness"):0.00}"),
                    Image i => FormattableString.Invariant($" fill {i.fillAmount:0.00}"),
                    RectTransform t => FormattableString.Invariant($" width {t.sizeDelta.x:0}"),
                    AudioSource au => FormattableString.Invariant(
                        $" audio {au.clip?.name ?? "none"}{(au.loop ? " loop" : "")} {(au.isPlaying ? "playing" : "stopped")} volume {au.volume:0.00}"),
                    _ => "",
                };
            Console.WriteLine(s);
        }
    }

    /// <summary>
    /// The position is set before parenting, and the parent setter keeps world position, so x and y
    /// are world coordinates for children too. Awake is not run here; LoadScene wakes the new root
    /// objects once the builder returns.
    /// </summary>
    static GameObject Obj(string name, float x = 0, float y = 0, GameObject parent = null, bool active = true)
    {
        var g = new GameObject(name);
        g.transform.position = new Vector3(x, y);
        if (parent != null) g.transform.parent = parent.transform;
        g.SetActive(active);
        return g;
    }

    static SpriteRenderer Sprite(GameObject g, float width = 1, float height = 1)
    {
        var r = g.AddComponent<SpriteRenderer>();
        r.size = new Vector2(width, height);
        return r;
    }

    /// <summary>
    /// Clicking "name" with the click command runs handler through the ClickHandler added here.
    /// </summary>
    static GameObject Button(string name, float x, float y, Action handler, GameObject parent = null)
    {
        var g = Obj(name, x, y, parent);
        g.AddComponent<ClickHandler>().handler = handler;
        return g;
    }

    /// <summary>
    /// Tagged MainCamera so Camera.main finds it; with orthographicSize 5 the view is 10 units
    /// tall.
    /// </summary>
    static GameObject MainCamera()
    {
        var g = Obj("Main Camera");
        g.transform.position = new Vector3(0, 0, -10);
        g.tag = "MainCamera";
        g.AddComponent<Camera>().orthographicSize = 5;
        return g;
    }

    /// <summary>
    /// Scripts are added and their fields filled while Engine.building is set, so their Awake runs
    /// only after the whole menu exists, with the fields already assigned.
    /// </summary>
    static void Menu()
    {
        MainCamera();
        var manager = Obj("GameManager");
        var scenes = manager.AddComponent<GameSceneManager>();
        scenes.BackgroundMusic = Obj("BackgroundMusic", 0, 0, manager).AddComponent<AudioSource>();
        scenes.EffectMusic = Obj("EffectMusic", 0, 0, manager).AddComponent<AudioSource>();
        scenes.TusiMusic = Obj("TusiMusic", 0, 0, manager).AddComponent<AudioSource>();
        // Created inactive, so its child CloseHelpBtn is inactive in the hierarchy, and "click
        // CloseHelpBtn" reports no active object until the panel is shown.
        scenes.helpPanel = Obj("HelpPanel", 0, 0, manager, false);
        Button("CloseHelpBtn", 3, 3, scenes.OnClose_Help, scenes.helpPanel);

        // Adding a RectTransform replaces the Transform; the three buttons' UpdateSpiderTitle all
        // share this one highlight.
        var highlight = Obj("Highlight").AddComponent<RectTransform>();
        highlight.sizeDelta = new Vector2(200, 80);
        Button("StartBtn", 0, 1, scenes.OnClickStartGame).AddComponent<UpdateSpiderTitle>().spiderSelect = highlight;
        Button("HelpBtn", 0, -0.5f, scenes.OnClick_Help).AddComponent<UpdateSpiderTitle>().spiderSelect = highlight;
        Button("ExitBtn", 0, -2, scenes.OnClickExit).AddComponent<UpdateSpiderTitle>().spiderSelect = highlight;

        var audio = Obj("AudioControl").AddComponent<AudioControl>();
        // The slider object is also a Button whose handler is Volume, so "slide FxSlider 0.5" sets
        // the value and then calls Volume.
        audio.Slider_Fx = Button("FxSlider", 6, -4, audio.Volume).AddComponent<Slider>();
        audio.Slider_Fx.value = 1;
        // These are the same AudioSources the GameSceneManager holds, so the effects volume
        // reaches both.
        audio.Fx1 = scenes.EffectMusic;
        audio.Fx2 = scenes.TusiMusic;

        var background = Obj("Background", 2, 1);
        // 8.89 by 5 is the 16:9 shape of the 1600 by 900 screen.
        Sprite(background, 8.89f, 5);
        Obj("FullScreen").AddComponent<FullScreen>().fullObj = new List<GameObject> { background };
        Obj("RTInit").AddComponent<RTInitScript>().list = new List<RenderTexture> { new RenderTexture { name = "ScreenTexture" } };
        var decoration = Obj("Decoration", -6, 3);
        Sprite(decoration);
        decoration.AddComponent<Yaobai>();
        Obj("HoverSpider", 6, 3).AddComponent<MouseHover>();

        var sling = Obj("Sling");
        sling.AddComponent<LineRenderer>();
        var shot = sling.AddComponent<SlingShotMouse>();
        shot.StartPoint = Obj("SlingStart", -4, 4).transform;
        shot.EndPoint = Obj("SlingEnd", 4, 4).transform;
    }

    /// <summary>The wall on the left, two boxes on the right, the win point between them.</summary>
    static void Level(int index)
    {
        // The Fade sprite is 17.8 by 10, covering the whole view (10 tall, 10 × 16/9 ≈ 17.8 wide),
        // and starts fully transparent. The mask and the effect's end points lie at x ±12, beyond
        // the view's half-width of about 8.9.
        var effect = MainCamera().AddComponent<RopeCamera>();
        effect.material = new Material { name = "RopeEffect" };
        effect.sr = Sprite(Obj("Fade"), 17.8f, 10);
        effect.sr.color = new Color(0, 0, 0, 0);
        effect.maskObj = Obj("Mask", -12, 0);
        effect.startV3 = new Vector3(-12, 0);
        effect.endV3 = new Vector3(12, 0);

        // The tag marks the wall, and the 1 by 10 collider spans the full view height at x -8.
        var wall = Obj("Wall", -8, 0);
        wall.tag = "StartRopeWall";
        wall.AddComponent<BoxCollider2D>().size = new Vector2(1, 10);
        Sprite(wall, 1, 10);
        var boxes = new List<GameObject> { Box("Box1", 5, 2), Box("Box2", 5, -2) };

        // The detector is given the list of both boxes; it sits between the wall and the boxes.
        var winPoint = Obj("WinPoint", -1, 2);
        Sprite(winPoint, 0.5f, 0.5f);
        var detector = winPoint.AddComponent<GameWinPointDetector>();
        detector.objs = boxes;

        // The rope template is inactive, so LoadScene's activation skips it and its children, and
        // their Awake waits until it is activated.
        var rope = Obj("Rope", 0, 0, null, false);
        var line = rope.AddComponent<LineRenderer>();
        line.materials = new[] { new Material { name = "RopeTexture" } };
        var thread = rope.AddComponent<RopeLineObj>();
        thread.lineR = line;
        thread.LineSelectRenderer = Obj("SelectLine", 0, 0, rope, false).AddComponent<LineRenderer>();
        thread.startW = Obj("StartMarker", 0, 0, rope, false);
        Sprite(thread.startW, 0.3f, 0.3f);
        rope.AddComponent<HighLightRope>().lr = line;

        var ropes = Obj("RopeManager").AddComponent<RopeManager>();
        ropes.CurrentSceneIndex = index;
        // Every layer bit is set except the Rope layer's, so queries with this mask ignore ropes.
        ropes.mask = ~(1 << LayerMask.NameToLayer("Rope"));
        ropes.ropeObj = rope;
        ropes.pointDetector = detector;
        // Created inactive, like the X marker below.
        ropes.arrowObj = Obj("Arrow", 0, 0, null, false);
        Sprite(ropes.arrowObj, 0.3f, 1);
        ropes.x = Obj("X", 0, 0, null, false);
        Sprite(ropes.x, 0.5f, 0.5f);

        var ui = Obj("GameUIPanel");
        var panel = ui.AddComponent<GameUIPanel>();
        panel.sliderImage = Obj("Bar", 0, 4.5f, ui).AddComponent<Image>();
        panel.gouImage = Obj("Check", 3, 4.5f, ui).AddComponent<Image>();
        panel.nextImage = Obj("Next", 6, 4.5f, ui).AddComponent<Image>();
        Button("NextBtn", 7, -4.5f, panel.Next_OnClick, ui);
        Button("QuitBtn", 8, -4.5f, panel.Quit_OnClick, ui);
    }

    static GameObject Box(string name, float x, float y)
    {
        var box = Obj(name, x, y);
        var body = box.AddComponent<Rigidbody2D>();
        // With zero gravity and drag 4, a box stays put until pushed and then slows to a stop.
        body.gravityScale = 0;
        body.drag = 4;
        box.AddComponent<BoxCollider2D>();
        Sprite(box);
        var loop = box.AddComponent<LoopBoxer>();
        loop.box = box;
        // The box's starting point is stored as GeneratePosition.
        loop.GeneratePosition = new Vector3(x, y);
        return box;
    }
}
