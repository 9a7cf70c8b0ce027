// The editor's part: the scenes and prefabs that Unity would have saved, built in code with the
// names, child order and inspector wiring that the scripts ask for. Art and clips are blank
// named placeholders.
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Host
{
    /// <summary>
    /// The position is local to the parent, and a null parent makes a root object. Deactivation
    /// comes after parenting, so the object starts inactive in its place.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true)
    {
        var g = new GameObject(name);
        g.transform.SetParent(parent?.transform);
        g.transform.localPosition = new Vector3(x, y);
        if (!active)
        {
            g.SetActive(false);
        }
        return g;
    }

    /// <summary>
    /// Pads child indexes, because the scripts find children by GetChild(n) rather than by name.
    /// The parent is returned for chaining: at 238, icons gets two blanks, so lock is its child 2.
    /// </summary>
    static GameObject Blank(GameObject parent, int count)
    {
        for (int i = 0; i < count; i++)
        {
            Make("blank", parent);
        }
        return parent;
    }

    static TextMeshProUGUI Text(string name, GameObject parent, string text = "", bool active = true)
    {
        var t = Make(name, parent, active: active).AddComponent<TextMeshProUGUI>();
        t.text = text;
        return t;
    }

    /// <summary>
    /// Returns the GameObject, not the Button. With no click given, a script adds the listener
    /// later, as the mission scripts do for closeBtn in Start.
    /// </summary>
    static GameObject Btn(string name, GameObject parent, UnityAction click = null, bool active = true)
    {
        var b = Make(name, parent, active: active).AddComponent<Button>();
        if (click != null)
        {
            b.onClick.AddListener(click);
        }
        return b.gameObject;
    }

    /// <summary>
    /// Engine.Overlap compares centres against half the summed sizes, so two default 40 boxes touch
    /// once their centres are under 40 apart on both axes.
    /// </summary>
    static GameObject Box(GameObject g, float size = 40)
    {
        g.AddComponent<BoxCollider2D>().size = new Vector2(size, size);
        return g;
    }

    /// <summary>
    /// Four bursts, all hidden, each with an Image.
    /// </summary>
    static GameObject Fireworks(GameObject parent)
    {
        var f = Make("fireworks", parent);
        for (int i = 1; i <= 4; i++)
        {
            Make("burst" + i, f, active: false).AddComponent<Image>();
        }
        return f;
    }

    static void BuildLoad() => Make("load").AddComponent<LoadSc>();

    static void BuildMenu()
    {
        var sd = Make("sound").AddComponent<sound>();
        sd.soundAudio = sd.gameObject.AddComponent<AudioSource>();
        // Each public AudioClip field of sound gets a blank clip named after the field, so every
        // Play call has a clip.
        foreach (FieldInfo f in typeof(sound).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
        {
            f.SetValue(sd, new AudioClip { name = f.Name });
        }
        Make("promoads").AddComponent<promoads>().AdmobInterstitialID = "gameover-interstitial";
        var purchaser = Make("purchaser").AddComponent<Purchaser>();
        var menu = Make("menu").AddComponent<MenuSc>();
        GameObject m = menu.gameObject;
        // The purchaser is linked before the settings buttons bind its methods at 244 and 245.
        menu.purchase = purchaser;
        Make("snow", m).AddComponent<RawImage>().gameObject.AddComponent<snow>();
        Fireworks(m).AddComponent<firewm>();
        // The lambdas pass false to open a panel; the close buttons at 231 and 233 pass true.
        menu.startBtn = Btn("startBtn", m, () => menu.ShowCloseStartUI(false));
        menu.achiveBtn = Btn("achiveBtn", m, () => menu.ShowCloseAchiveUI(false));
        // moreBtn and closeSetBtn at 246 share ShowSettingUI.
        menu.moreBtn = Btn("moreBtn", m, menu.ShowSettingUI);
        menu.startUI = Make("startUI", m, active: false);
        Btn("playBtn", menu.startUI, menu.StartGame);
        Btn("closeStartBtn", menu.startUI, () => menu.ShowCloseStartUI(true));
        menu.achiveUI = Make("achiveUI", m, active: false);
        Btn("closeAchiveBtn", menu.achiveUI, () => menu.ShowCloseAchiveUI(true));
        var list = Make("list", menu.achiveUI);
        // Each achievement row has icons as child 0, holding two blanks and then lock at index 2.
        // Two blanks make children 1 and 2, and marker is child 3.
        foreach (string row in new[] { "fires", "colors", "complete", "count" })
        {
            var r = Make(row, list);
            Make("lock", Blank(Make("icons", r), 2));
            Blank(r, 2);
            Make("marker", r).AddComponent<Image>();
        }
        menu.setUI = Make("setUI", m, active: false);
        menu.adprice = Text("adprice", menu.setUI);
        Btn("noadsBtn", menu.setUI, purchaser.RemoveAds);
        Btn("restoreBtn", menu.setUI, purchaser.RestorePurchases);
        Btn("closeSetBtn", menu.setUI, menu.ShowSettingUI);
        menu.exitUI = Make("exitUI", m, active: false);
        Btn("yesBtn", menu.exitUI, menu.QuitGame);
        Btn("noBtn", menu.exitUI, menu.ShowCloseExitUI);
    }

    static void BuildGame()
    {
        var gm = Make("GameManager").AddComponent<GameManager>();
        // A game of 180 s, which matches the "03:00" at 269. A mission adds dscore / timems to the
        // score, so clearing one in 4 s scores 1000 / 4 = 250.
        gm.gametime = 180;
        gm.dscore = 1000;
        var girl = Make("girl");
        gm.GirlAnimate = girl.AddComponent<girlAni>();
        gm.GirlAnimate.anim = girl.AddComponent<Animator>();
        var mom = Make("mom");
        mom.AddComponent<momsc>();
        // The picture is mom's child 0, which momsc shows when she looks in.
        Make("picture", mom, active: false);
        Make("snow").AddComponent<RawImage>().gameObject.AddComponent<snow>();
        gm.scoreText = Text("scoreText", null, "0");
        gm.soundBtn = Make("soundBtn").AddComponent<Toggle>();
        Btn("pauseBtn", null, gm.PauseGame);
        var clock = Make("timecount").AddComponent<timecount>();
        Make("clock", clock.gameObject);
        Text("timeText", clock.gameObject, "03:00");
        Btn("guideBtn", null, clock.ShowGuide);
        gm.itemPanel = Make("itemPanel");
        string[] items = { "countItem", "bomItem", "fireItem", "blowItem", "pourItem", "makeItem", "fotoItem" };
        // The items and shows arrays pair up by index, so countItem opens ShowCountUI. Each item
        // has icon as child 0 and a hidden tick as child 1.
        UnityAction[] shows = { gm.ShowCountUI, gm.ShowBomUI, gm.ShowFireUI, gm.ShowBlowUI, gm.ShowPourUI, gm.ShowMakeUI, gm.ShowFotoUI };
        for (int i = 0; i < items.Length; i++)
        {
            var item = Btn(items[i], gm.itemPanel, shows[i]);
            Make("icon", item);
            Make("tick", item, active: false);
        }
        // One canvas2 object is shared by GameManager and the clock.
        gm.canvas2 = clock.canvas2 = Make("canvas2");
        gm.pauseUI = Make("pauseUI", active: false);
        Btn("resumeBtn", gm.pauseUI, gm.PauseGame);
        Btn("pauseHomeBtn", gm.pauseUI, gm.QuitPlay);
        gm.exitUI = Make("exitUI", active: false);
        Btn("exitYesBtn", gm.exitUI, gm.QuitPlay);
        Btn("exitNoBtn", gm.exitUI, gm.ExitGame);
        gm.overUI = Make("overUI", active: false);
        gm.overText = Text("overText", gm.overUI);
        gm.ovscoreText = Text("ovscoreText", gm.overUI);
        gm.bestovText = Text("bestovText", gm.overUI);
        Btn("overHomeBtn", gm.overUI, gm.QuitPlay);
        Btn("moreGameBtn", gm.overUI, gm.MoreGame);
        Btn("rateBtn", gm.overUI, gm.RateGame);
        gm.winUI = Make("winUI", active: false);
        gm.winText = Text("winText", gm.winUI);
        gm.winscoreText = Text("winscoreText", gm.winUI);
        gm.bestwinscoreText = Text("bestwinscoreText", gm.winUI);
        Btn("winHomeBtn", gm.winUI, gm.QuitPlay);
        Fireworks(gm.winUI).AddComponent<firewg>();
        // The mission panels are prefabs, so they run only once copied into the scene.
        gm.countUI = CountUI();
        gm.bomUI = BomUI();
        gm.fireUI = FireUI();
        gm.blowUI = BlowUI();
        gm.pourUI = PourUI();
        gm.makeUI = MakeUI();
        gm.fotoUI = FotoUI();
        clock.guide = Prefab("guide");
        // The page gets three blanks, so closeGuideBtn is its child 3, and it has no listener
        // here.
        Btn("closeGuideBtn", Blank(Make("page", clock.guide), 3));
    }

    // A prefab is kept outside the scene, so it gets no messages until Instantiate copies it in.
    static GameObject Prefab(string name)
    {
        var p = Make(name);
        // Taking it out of roots keeps Frame, Triggers and show from reaching it.
        Engine.roots.Remove(p);
        return p;
    }

    // A mission panel: 0 content, 1 background, 2 clearText, 3 closeBtn, then 4 achive where it has one.
    static GameObject Panel<T>(string name, bool achive, out GameObject content) where T : Component
    {
        var p = Prefab(name);
        // The script is added before the children, which it finds by index in Start.
        p.AddComponent<T>();
        content = Make("content", p);
        Make("background", p);
        Text("clearText", p, "Clear!", active: false);
        // The Animator is the one the mission scripts drive with "done".
        Btn("closeBtn", p).AddComponent<Animator>();
        if (achive)
        {
            Make("achive", p, active: false);
        }
        return p;
    }

    static GameObject CountUI()
    {
        var p = Panel<countsc>("countUI", true, out GameObject content);
        Text("countText", content);
        Btn("countBtn", content);
        return p;
    }

    static GameObject BomUI()
    {
        var p = Panel<bomcs>("bomUI", true, out GameObject content);
        // items, slots and placed are content's children 0, 1 and 2, and bomcs reads placed. A
        // placed firework matches a dropped item by name, so all three lists reuse the names fw1
        // to fw3. The slots run in reverse: fw1's item sits at x -100 and its slot at x 100.
        GameObject items = Make("items", content), slots = Make("slots", content), placed = Make("placed", content);
        for (int i = 1; i <= 3; i++)
        {
            Box(Make("fw" + i, items, -200 + 100 * i, 100)).AddComponent<drag>();
            Box(Make("fw" + i, slots, 200 - 100 * i, -100));
            Make("fw" + i, placed, 200 - 100 * i, -100, false);
        }
        return p;
    }

    static GameObject FireUI()
    {
        var p = Panel<firesc>("fireUI", true, out GameObject content);
        for (int i = 1; i <= 5; i++)
        {
            // The five launchers sit at x -200 to 200. Each has rocket, string, pop and effect as
            // children 0 to 3, and only string and pop get 10-wide boxes.
            var launcher = Make("launcher" + i, content, -300 + 100 * i);
            launcher.AddComponent<Animator>();
            Make("rocket", launcher, 0, -50);
            Box(Make("string" + i, launcher, 0, -31), 10).AddComponent<stringpp>();
            Box(Make("pop", launcher, 0, -90), 10);
            Make("effect", launcher, active: false);
        }
        // The arrow comes after achive, so it is the panel's child 5.
        Make("arrow", p);
        return p;
    }

    static GameObject BlowUI()
    {
        var p = Panel<blowsc>("blowUI", false, out GameObject content);
        // The horn is content's child 0, and the men are child 1, as blowsc reads. The men stand
        // at x -150, 0 and 150.
        Box(Make("horn", content, 0, -150)).AddComponent<dragw>();
        var men = Make("men", content);
        for (int i = 1; i <= 3; i++)
        {
            Box(Make("man" + i, men, -300 + 150 * i, 100));
        }
        return p;
    }

    static GameObject PourUI()
    {
        var p = Panel<poursc>("pourUI", false, out GameObject content);
        p.AddComponent<AudioSource>().clip = new AudioClip { name = "poursd" };
        // The spoon images are ordered empty then full.
        p.GetComponent<poursc>().spoonImgs = new[] { new Sprite { name = "empty" }, new Sprite { name = "full" } };
        var table = Make("table", content);
        // The table children are fruit 0, five blanks 1 to 5, glass1 6 and glass2 7.
        Box(Make("fruit", table, -150));
        Blank(table, 5);
        Box(Make("glass1", table, 50)).AddComponent<Animator>();
        var glass2 = Box(Make("glass2", table, 150));
        glass2.AddComponent<Animator>();
        // Triggers skips glass2's disabled box until something enables it.
        glass2.GetComponent<BoxCollider2D>().enabled = false;
        // Content is laid out as table 0, blank 1, spoon 2 and arrow 3.
        Blank(content, 1);
        var spoon = Box(Make("spoon", content, 0, -150));
        spoon.AddComponent<Image>();
        spoon.AddComponent<spoonsc>();
        Make("arrow", content);
        return p;
    }

    static GameObject MakeUI()
    {
        var p = Panel<makesc>("makeUI", false, out GameObject content);
        p.GetComponent<makesc>().powderEF = Prefab("powderEF");
        // Five blanks make cheeks the face's child 5, and four more put cheek1 and cheek2 at
        // indexes 4 and 5.
        var cheeks = Make("cheeks", Blank(Make("face", content), 5));
        Blank(cheeks, 4);
        for (int i = 1; i <= 2; i++)
        {
            // Alpha 0 starts the cheeks invisible; they sit at x -100 and 100.
            Box(Make("cheek" + i, cheeks, -300 + 200 * i)).AddComponent<Image>().color = new Color(1, 0.5f, 0.5f, 0);
        }
        Blank(content, 1);
        // bar sits under barFrame and back. As a filled image with fill 0, show prints it as "fill
        // 0".
        var bar = Make("bar", Make("back", Make("barFrame", content))).AddComponent<Image>();
        bar.type = Image.Type.Filled;
        bar.fillAmount = 0;
        Box(Make("stick", content, 0, -150)).AddComponent<drag>();
        Make("arrow", content);
        return p;
    }

    static GameObject FotoUI()
    {
        var p = Panel<fotosc>("fotoUI", false, out GameObject content);
        // Content is laid out as blank 0, step1 1, step2 2 and step3 3, and only step1 starts
        // active.
        Blank(content, 1);
        // nextBtn1 is step1's child 2, and nextBtn2 at 428 is step2's child 1.
        Btn("nextBtn1", Blank(Make("step1", content), 2));
        Btn("nextBtn2", Blank(Make("step2", content, active: false), 1));
        // In step3 the children are blank 0, input 1, uploading 2, sendBtn 3 and hint 4.
        var step3 = Blank(Make("step3", content, active: false), 1);
        // Under the TMP stub, the type command reaches GetInput only when the text actually
        // changes.
        Make("input", step3).AddComponent<TMP_InputField>().onValueChanged.AddListener(p.GetComponent<fotosc>().GetInput);
        Text("uploading", step3, "Uploading...", false);
        Btn("sendBtn", step3, active: false);
        Make("hint", step3);
        return p;
    }
}
