// The scenes, built in code as the engine would load them: each holds the objects its scripts find
// by name, reach by index or are handed in a field, with the components they use. There is no art:
// a sprite is an empty SpriteRenderer. Objects shown only at the end wait off-screen.
using System;
using UnityEngine;

public static partial class Player
{
    /// <summary>In build order.</summary>
    static readonly (string name, Action build)[] Scenes =
    {
        ("1MainMenu", MainMenu),
        ("2Selection", Selection),
        ("3Forest", Forest),
        ("4Deliver", Deliver),
        ("5WoodCutting", WoodCutting),
        ("7TimberCutting", TimberCutting),
        ("8Nailed", Nailed),
        ("9ScrewsFit", ScrewsFit),
        ("10SandPaper", SandPaper),
        ("11Painting", Painting),
        ("12Packing", Packing),
        ("13CatchingTools", CatchingTools),
        ("14CashRegister", CashRegister),
        ("FluffMe", FluffMe),
    };

    /// <summary>
    /// The parent is set before the position, so x and y are local to the parent. The scale is
    /// reset to 1.
    /// </summary>
    static GameObject Obj(string name, float x = 0f, float y = 0f, GameObject parent = null)
    {
        var g = new GameObject(name);
        if (parent) g.transform.parent = parent.transform;
        g.transform.localPosition = new Vector3(x, y);
        g.transform.localScale = new Vector3(1f, 1f, 1f);
        return g;
    }

    /// <summary>
    /// Engine.Hit uses sortingOrder to pick among overlapping colliders under the pointer, so a
    /// higher order wins a press.
    /// </summary>
    static GameObject SpriteObj(string name, float x = 0f, float y = 0f, GameObject parent = null, int order = 0)
    {
        var g = Obj(name, x, y, parent);
        g.AddComponent<SpriteRenderer>().sortingOrder = order;
        return g;
    }

    /// <summary>
    /// The BoxCollider makes the button pressable, and the target and message name go to its
    /// tk2dButton. The default order 20 puts buttons above the sprites beneath them.
    /// </summary>
    static GameObject ButtonObj(string name, float x, float y, GameObject target, string message, GameObject parent = null, int order = 20)
    {
        var g = SpriteObj(name, x, y, parent, order);
        g.AddComponent<BoxCollider>();
        var b = g.AddComponent<tk2dButton>();
        b.targetObject = target;
        b.messageName = message;
        return g;
    }

    /// <summary>A UI button in the canvas, wired to its handler, not interactable until the stage begins.</summary>
    static GameObject UiButton(string name, float x, float y, GameObject canvas, Action onClick)
    {
        var g = SpriteObj(name, x, y, canvas, 20);
        g.AddComponent<BoxCollider>();
        var b = g.AddComponent<UnityEngine.UI.Button>();
        b.interactable = false;
        b.onClick = onClick;
        return g;
    }

    /// <summary>A draggable tool or part with its sprite; the drag script adds its collider.</summary>
    static T Draggable<T>(string name, float x, float y, GameObject parent = null, int order = 10) where T : Component =>
        SpriteObj(name, x, y, parent, order).AddComponent<T>();

    /// <summary>
    /// Alpha 0 makes the sprite invisible while it stays active, positioned and findable by name.
    /// </summary>
    static GameObject Clear(GameObject g)
    {
        g.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
        return g;
    }

    static AudioClip Clip(string name) => new AudioClip { name = name };

    static AudioSource Sound(string name) => Obj(name).AddComponent<AudioSource>();

    static GameObject Hidden(GameObject g)
    {
        g.SetActive(false);
        return g;
    }

    /// <summary>
    /// A scale of 0 hides a sprite without deactivating it, so it still runs and active lookups
    /// still find it.
    /// </summary>
    static GameObject Scaled(GameObject g, float scale)
    {
        g.transform.localScale = new Vector3(scale, scale, scale);
        return g;
    }

    static GameObject CameraObj()
    {
        var g = Obj("Camera");
        // Sprites lie at z 0 in front of the camera. The screen mapping uses only the camera's x
        // and y, so world (0,0) is the screen centre.
        g.transform.localPosition = new Vector3(0f, 0f, -10f);
        g.AddComponent<Camera>();
        return g;
    }

    /// <summary>Four items, ThinkNmbr 0 to 3, hidden and alike; parts fills each one.</summary>
    static GameObject Items(string name, float x, float y, Action<GameObject> parts)
    {
        var g = Obj(name, x, y);
        // The children Item0 to Item3 are child indexes 0 to 3, so ShowImage's GetChild(ThinkNmbr)
        // relies on this order. Each item is hidden first and then handed to parts.
        for (int i = 0; i < 4; i++) parts(Hidden(SpriteObj("Item" + i, 0f, 0f, g, 1)));
        return g;
    }

    /// <summary>The camera, and the Controller that carries the stage's script.</summary>
    static T Stage<T>() where T : Component
    {
        CameraObj();
        // Most scenes' buttons target this Controller.
        return Obj("Controller").AddComponent<T>();
    }

    /// <summary>Four particle effects to pick from, and their sound.</summary>
    static void Finale()
    {
        var f = Obj("FinalParticles");
        for (int i = 0; i < 4; i++) Obj("Particles" + i, 0f, 0f, f).AddComponent<ParticleSystem>();
        Sound("ParSound");
    }

    static void MainMenu()
    {
        var cam = CameraObj();
        // All the menu's buttons target the camera, which carries mainmenu and Logo.
        var menu = cam.AddComponent<mainmenu>();
        cam.AddComponent<Logo>();
        Sound("BgSound");
        // The group waits below the screen, whose visible world height runs from -3.84 to 3.84.
        // Play, at local y -5, sits at world y -13.
        var group = Obj("MainMenu", 0f, -8f);
        SpriteObj("Logo", -3.08f, 4f, group);
        ButtonObj("Play", -0.48f, -5f, cam, "OnPlay", group);
        ButtonObj("privacybtn", 5.6f, -3f, cam, "privacyBtn", group);
        ButtonObj("RateUs", 5.6f, 2.9f, cam, "OnRateUs", group);
        ButtonObj("MoreGames", 4.4f, 2.9f, cam, "OnMoreGames", group);
        // Privacy is a root at order 30 and its OK child is at 31, so while shown it wins presses
        // over the menu buttons at 20.
        menu.privacyBtnCheck = Hidden(SpriteObj("Privacy", 0f, 0f, null, 30));
        ButtonObj("OK", 0f, -3f, cam, "okBtn", menu.privacyBtnCheck, 31);
        // Scale 0 keeps these three words invisible though active.
        Scaled(SpriteObj("Kids", -2f, 1f), 0f);
        Scaled(SpriteObj("Fun", 0f, 1f), 0f);
        Scaled(SpriteObj("Studio", 2f, 1f), 0f);
        // A clip of 12 frames at 12 frames a second lasts one second.
        SpriteObj("HatAnim", 0f, -1f).AddComponent<tk2dSpriteAnimator>().DefaultClip = new tk2dSpriteAnimationClip { frames = 12, fps = 12f };
        // At x 20 the dialog is off the screen, whose visible world width runs from -6.8 to 6.8.
        // Its Yes and No buttons move with it as children.
        var exit = Obj("ExitDialog", 20f, 0f);
        exit.AddComponent<ExitDialog>();
        ButtonObj("Yes", -1.5f, -1f, exit, "BtnYes", exit);
        ButtonObj("No", 1.5f, -1f, exit, "BtnNo", exit);
        var loading = Obj("LoadingScreen");
        var screen = loading.AddComponent<loadingSceen>();
        // Order 41 puts the fill and LogoL above everything else built in this scene.
        screen.fill = SpriteObj("fill", 0f, -2f, loading, 41);
        screen.fill.AddComponent<tk2dClippedSprite>();
        SpriteObj("LogoL", 0f, 1f, loading, 41);
        screen.menObj = group;
        screen.exitBox = exit;
        // The loading screen is hidden only after its fields are set, so it is wired but inactive.
        menu.loadingSc = Hidden(loading);
        var sounds = Obj("SoundManager");
        var manager = sounds.AddComponent<SoundManager>();
        // The manager's AudioSource is on its own object. Each clip is only a name, with no audio
        // data.
        manager.ManagerAudio = sounds.AddComponent<AudioSource>();
        manager.CraneSound = Clip("CraneSound");
        manager.ExplosionSound = Clip("ExplosionSound");
        manager.DrillSound = Clip("DrillSound");
        manager.ScrewDriverSound = Clip("ScrewDriverSound");
        manager.MixerSound = Clip("MixerSound");
        manager.idletruck = Clip("idletruck");
        manager.CharSound = new[] { Clip("CharSound0"), Clip("CharSound1") };
    }

    static void Selection()
    {
        var selection = Stage<SelectionObj>();
        var controller = selection.gameObject;
        selection.DoorOpen = new Sprite { name = "DoorOpen" };
        selection.DoorClose = new Sprite { name = "DoorClose" };
        // Customer0 and Customer1 are hidden child indexes 0 and 1, the values
        // GameManager.ChrctrNmbr holds. The group is drawn at half scale.
        var custs = Scaled(Obj("Custs", -5.5f, -0.17f), 0.5f);
        for (int i = 0; i < 2; i++) Hidden(SpriteObj("Customer" + i, 0f, 0f, custs, 3));
        // The door starts with the same DoorClose sprite that SelectionObj holds, and messages the
        // controller's DoorWork.
        ButtonObj("Door", -4.5f, 0f, controller, "DoorWork", null, 2).GetComponent<SpriteRenderer>().sprite = selection.DoorClose;
        Sound("DoorSound");
        // The think items are both hidden and scaled to 0.
        Items("Thinks", 1.5f, 2f, item => Scaled(item, 0f));
        Sound("PlaySound");
        ButtonObj("NextBtn", 10f, -2.47f, controller, "OnNextBtn");
        Finale();
    }

    static void Forest()
    {
        var forest = Stage<ForestObj>();
        var controller = forest.gameObject;
        ButtonObj("StartBtn", 0f, -1f, controller, "StartBtnClick");
        Obj("Hand", 1f, -1.4f).AddComponent<HandRight>();
        forest.canvas = Obj("Canvas");
        // Left and Right call the ForestObj's leftBtnC and RightBtnC, in that order in Btns.
        forest.Btns = new[] { UiButton("Left", -5f, -3f, forest.canvas, forest.leftBtnC), UiButton("Right", 5f, -3f, forest.canvas, forest.RightBtnC) };
        SpriteObj("CutterMan", -1.16f, -2.35f, null, 4).AddComponent<Animator>();
        forest.particleWood = Obj("particleWood", 0f, -1.5f);
        forest.particleWood.AddComponent<ParticleSystem>();
        Sound("AxeHit");
        forest.cutt = Scaled(SpriteObj("cutt", 0f, -1.5f, null, 3), 0f);
        forest.Fill = SpriteObj("Fill", -6f, 0f);
        // Show prints this size because its x is not zero.
        forest.Fill.GetComponent<SpriteRenderer>().size = new Vector2(0.5f, 1.5f);
        var tree = Obj("Tree");
        // Five segments are stacked 1.308 apart, at y -1.5, -0.192, 1.116, 2.424 and 3.732.
        for (int i = 0; i < 5; i++) SpriteObj("Segment" + i, 0f, 1.308f * i - 1.5f, tree, 2);
        var piece = SpriteObj("Piece", 0f, 0f, null, 5);
        piece.AddComponent<Rigidbody2D>();
        // Prefab takes the piece out of the object list, so it never gets Start, Update, presses
        // or triggers. Only clones made by Engine.Clone join the scene.
        forest.PiecePrefab = Engine.Prefab(piece);
        ButtonObj("NextBtn", 10f, -2.47f, controller, "OnNextBtn");
        Finale();
    }

    static void Deliver()
    {
        var controller = Stage<DeliverObj>().gameObject;
        var truck = Obj("Truck");
        truck.AddComponent<Animator>().enabled = false;
        for (int i = 1; i <= 3; i++)
        {
            // PLog1 to PLog3 sit at x 1.2, 1.8 and 2.4 inside the truck and move with it. Log1 to
            // Log3 start at x -4, -2.5 and -1, at order 10 above the slots' 5.
            Clear(SpriteObj("PLog" + i, 0.6f + 0.6f * i, -1f, truck, 5));
            Draggable<DeliverDrag>("Log" + i, -5.5f + 1.5f * i, -2.5f);
        }
        Obj("Hand", -2.5f, -1.8f).AddComponent<HandMove>();
        Sound("TouchSound");
        Sound("EngineSound");
        ButtonObj("NextBtn", 10f, -2.62f, controller, "OnNextBtn");
        Finale();
    }

    static void WoodCutting()
    {
        var controller = Stage<TimberMarkObj>().gameObject;
        Draggable<TimberMarkDrag>("Marker", -3f, -2f);
        // The cut mark exists but is not drawn until its renderer is enabled.
        SpriteObj("ShowCut", 0f, 0f, null, 5).GetComponent<SpriteRenderer>().enabled = false;
        Sound("TouchSound");
        ButtonObj("NextBtn", 3.62f, -2.47f, controller, "OnNextBtn");
    }

    static void TimberCutting()
    {
        var controller = Stage<TimberCuttingObj>().gameObject;
        Draggable<TimberCuttingDrag>("Saw", -4f, -2.5f);
        var work = Obj("SaawWork");
        for (int i = 0; i < 2; i++)
        {
            // Guide0 is at x -1 and Guide1 at x 1, each invisible and with a hidden Cut child.
            var guide = Clear(SpriteObj("Guide" + i, -1f + 2f * i, 0.5f, work, 5));
            // A disabled SawEffect gets neither Start nor Update from Engine.Frame until it is
            // enabled.
            guide.AddComponent<SawEffect>().enabled = false;
            Hidden(SpriteObj("Cut" + i, 0f, 0f, guide, 6));
        }
        Sound("TouchSound");
        ButtonObj("NextBtn", 3.62f, -2.47f, controller, "OnNextBtn");
    }

    static void Nailed()
    {
        var nailed = Stage<NailedObj>();
        string[] parts = { "Top", "Leg1", "Leg2" };
        // Each item gets Top, Leg1 and Leg2 at local y -6. With Thinks at (-6, 0), they sit at
        // world (-6, -6), below the screen.
        Items("Thinks", -6f, 0f, item => { foreach (var p in parts) SpriteObj(p, 0f, -6f, item, 10); });
        // Each PlacedObj item gets the matching invisible slots PTop, PLeg1 and PLeg2 at order 5.
        Items("PlacedObj", 0f, 0f, item =>
        {
            Clear(SpriteObj("PTop", -2.5f, 1.5f, item, 5));
            Clear(SpriteObj("PLeg1", -3.5f, -1f, item, 5));
            Clear(SpriteObj("PLeg2", -1.5f, -1f, item, 5));
        });
        SpriteObj("Gun", -2.07f, -7f, null, 12);
        var glue = Obj("GlueColl");
        // Glue0 to Glue3 stand at x -4 to -1, each hidden and holding a hidden Drop child drawn
        // above it.
        for (int i = 0; i < 4; i++) Hidden(SpriteObj("Drop", 0f, 0f, Hidden(SpriteObj("Glue" + i, -4f + i, 0.5f, glue, 6)), 7));
        Sound("TouchSound");
        nailed.nextButton = ButtonObj("NextBtn", 10f, -2.9f, nailed.gameObject, "OnNextBtn");
        nailed.nextButton.GetComponent<tk2dButton>().enabled = false;
        // The rating box is at order 30 and its two buttons at 31, so they win presses over what
        // lies under them.
        nailed.rateUsBox = Hidden(SpriteObj("RateUsBox", 0f, 0f, null, 30));
        ButtonObj("RateUs", -1.2f, -1.5f, nailed.gameObject, "OnRateUs", nailed.rateUsBox, 31);
        ButtonObj("Later", 1.2f, -1.5f, nailed.gameObject, "OnLater", nailed.rateUsBox, 31);
        Finale();
    }

    /// <summary>A nail or screw: one collider to drag it by, one for the hammer or driver to touch.</summary>
    static GameObject Fastener<T>(string name) where T : Component
    {
        var g = SpriteObj(name, -6f, -5f, null, 15);
        g.tag = name;
        g.AddComponent<BoxCollider>();
        g.AddComponent<BoxCollider>();
        // The Rigidbody lets Engine.Triggers report the fastener's overlaps, since a pair where
        // neither side has one is skipped.
        g.AddComponent<Rigidbody>();
        g.AddComponent<T>();
        Hidden(SpriteObj("Fitted", 0f, 0f, g, 16));
        return Engine.Prefab(g);
    }

    /// <summary>A tool dragged home again, with the child it hits with and its small touching collider.</summary>
    static void Tool(string name, float x, float y, string hitting, string touching)
    {
        var tool = SpriteObj(name, x, y, null, 20);
        tool.AddComponent<ScrewsFitDrag>();
        Hidden(SpriteObj(hitting, 0f, 0f, tool, 21));
        // The touching collider is only 0.5 by 0.5, so only a small area at the tool's origin
        // counts.
        Obj(touching, 0f, 0f, tool).AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 1f);
    }

    static void ScrewsFit()
    {
        var screws = Stage<ScrewsFitObj>();
        Items("PlacedObj", 0f, 0f, item => { });
        screws.NailPrefab = Fastener<NailControl>("Nail");
        screws.ScrewPrefab = Fastener<ScrewControl>("Screw");
        var rotater = SpriteObj("Rotater", 0f, 0f, null, 30);
        rotater.AddComponent<DragRotation>();
        // Clone copies fields, so every cloned screw's ScrewControl holds this same Rotater
        // prefab. It lies outside the screw and is not remapped.
        screws.ScrewPrefab.GetComponent<ScrewControl>().RotaterPrefab = Engine.Prefab(rotater);
        ButtonObj("NailBtn", -6f, 2f, screws.gameObject, "NailClick");
        ButtonObj("ScrewBtn", -6f, 0.5f, screws.gameObject, "ScrewClick");
        Obj("NailLoc", -4.5f, 2f);
        Obj("ScrewLoc", -4.5f, 0.5f);
        var pinned = Obj("Pinned");
        // The pins form a 3-by-2 grid. i % 3 gives x 1.5, 3 or 4.5, and i < 3 gives the upper row
        // at y 2.5, the rest at y 1.
        for (int i = 0; i < 6; i++) SpriteObj("Pin" + i, 1.5f + 1.5f * (i % 3), i < 3 ? 2.5f : 1f, pinned, 5);
        Tool("Hammer", -0.7795f, 0.5799f, "Hitting", "HammerCol");
        Tool("ScrewDriver", 0.7119f, -0.906f, "Turning", "DriverCol");
        Sound("HammerSound");
        Sound("RanchSound");
        Sound("TouchSound");
        screws.grid1 = SpriteObj("grid1", -5f, 1.25f);
        screws.grid2 = SpriteObj("grid2", 3f, 1.75f);
        ButtonObj("NextBtn", 10f, -2.47f, screws.gameObject, "OnNextBtn");
        Finale();
    }

    static void SandPaper()
    {
        var controller = Stage<SandPaperObj>().gameObject;
        Items("PlacedObj", 0f, 0f, item => { });
        Draggable<SandPaperDrag>("Paper", -4f, -2.5f);
        Clear(SpriteObj("PPaper", 0f, 0f, null, 5));
        Sound("TouchSound");
        ButtonObj("NextBtn", 3.62f, -2.47f, controller, "OnNextBtn");
    }

    static void Painting()
    {
        var controller = Stage<PaintingObj>().gameObject;
        Items("PlacedObj", 0f, 0f, item =>
        {
            for (int i = 0; i < 3; i++)
            {
                // Parts sit at x -1.5, 0 and 1.5. The Rigidbody makes Engine.Triggers report a
                // paint's overlap, so Coloring's OnTriggerEnter copies that paint's colour.
                var part = SpriteObj("Part" + i, -1.5f + 1.5f * i, 0.5f, item, 2);
                part.AddComponent<BoxCollider>();
                part.AddComponent<Rigidbody>();
                part.AddComponent<Coloring>();
            }
        });
        // The Canvas items are empty, and ShowImage activates child ThinkNmbr.
        Items("Canvas", 4.5f, 2.5f, item => { }).AddComponent<ShowImage>();
        string[] paints = { "Red", "Green", "Blue" };
        for (int i = 0; i < 3; i++)
        {
            var paint = Draggable<PaintingDrag>(paints[i], -4f + 1.5f * i, -2.8f).gameObject;
            // Only the channel whose index matches i is 1, so Red, Green and Blue get pure red,
            // green and blue.
            paint.GetComponent<SpriteRenderer>().color = new Color(i == 0 ? 1f : 0f, i == 1 ? 1f : 0f, i == 2 ? 1f : 0f);
            // Tip sits at order 11 above the paint's 10, and Shadow at 9 below it.
            SpriteObj("Tip", 0f, 0.4f, paint, 11);
            SpriteObj("Shadow", 0f, -0.4f, paint, 9);
        }
        Sound("TouchSound");
        ButtonObj("NextBtn", 3.62f, -2.47f, controller, "OnNextBtn");
    }

    /// <summary>The painted item (PlacedObj) is carried in from 11Painting.</summary>
    static void Packing()
    {
        var controller = Stage<PackingObj>().gameObject;
        string[] pieces = { "Side", "Lid", "Front" };
        // Carton pieces sit at local (5, -5) under (2, 0), which is world (7, -5), off the screen.
        Items("CartonsObj", 2f, 0f, item => { foreach (var p in pieces) SpriteObj(p, 5f, -5f, item, 10); });
        Items("CartonsPlaced", 0f, 0f, item =>
        {
            // The invisible slots PSide, PLid and PFront sit at x -1, 0.5 and 2, at y 2.
            for (int i = 0; i < 3; i++) Clear(SpriteObj("P" + pieces[i], -1f + 1.5f * i, 2f, item, 5));
        });
        Sound("TouchSound");
        ButtonObj("NextBtn", 10f, -2.27f, controller, "OnNextBtn");
        Finale();
    }

    static void CatchingTools()
    {
        var catching = Stage<CatchingObj>();
        catching.TextCatch = SpriteObj("TextCatch", 0f, 2.5f, null, 5);
        catching.PrefabsTools = new GameObject[14];
        // Fourteen prefabs, Tool0 to Tool13, stay out of the scene until cloned.
        for (int i = 0; i < 14; i++) catching.PrefabsTools[i] = Engine.Prefab(SpriteObj("Tool" + i, 0f, 0f, null, 8));
        Obj("MovingObj", -5.42f, 3f);
        Draggable<CatchingDrag>("Catcher", 0f, -2.92f);
        ButtonObj("NextBtn", 5.5f, 3f, catching.gameObject, "OnNextBtn");
    }

    static void CashRegister()
    {
        var register = Stage<CashRegisterObj>();
        var controller = register.gameObject;
        var custs = Obj("Custs", -4f, 0f);
        for (int i = 0; i < 2; i++) Hidden(SpriteObj("Customer" + i, 0f, 0f, custs, 3));
        Items("CartonsPlaced", 0f, 1.5f, item => { });
        ButtonObj("Cash", 0f, -1f, controller, "CashClick");
        register.notes = Hidden(Obj("Notes", 4f, 0f));
        for (int i = 0; i < 4; i++) SpriteObj("Note" + i, 0f, 0f, register.notes, 6);
        SpriteObj("Drawer", -8.5f, -0.8354f, null, 4);
        // This NextBtn is only a parent waiting below the screen at y -6. The Replay and Home
        // buttons ride inside it.
        var next = Obj("NextBtn", -3.89f, -6f);
        ButtonObj("ReplayBtn", -0.7f, 0f, controller, "OnReplayBtn", next);
        ButtonObj("HomeBtn", 0.7f, 0f, controller, "OnHomeBtn", next);
        ButtonObj("RateUs", 5.8f, 3.2f, controller, "OnRateUs");
        var money = Draggable<CashRegisterDrag>("Money", 3f, -2.5f).gameObject;
        // The money's Bill child starts hidden.
        Hidden(SpriteObj("Bill", 0f, 0.5f, money, 11));
        Sound("TouchSound");
        Finale();
    }

    static void FluffMe()
    {
        var controller = Stage<FluffMeObj>().gameObject;
        Draggable<FluffMeDrag>("Brush", -5f, -2.5f);
        // PBrush is present but not drawn.
        SpriteObj("PBrush", 0f, -1.2f, null, 10).GetComponent<SpriteRenderer>().enabled = false;
        Sound("BrushSound");
        Sound("BlowerSound");
        ButtonObj("NextBtn", 10f, -2.47f, controller, "OnNextBtn");
    }
}
