// The start: does Unity's part. Scenes builds each scene's objects as its scene file would; Program runs the frames and
// delivers what a player's touches and the physics would, then prints what the game does.
using UnityEngine;

public static class Scenes
{
    public static GameObject Make(string name, GameObject parent = null, string tag = "Untagged")
    {
        GameObject go = new GameObject(name);
        go.tag = tag;
        if (parent != null)
        {
            go.transform.parent = parent.transform;
        }
        return go;
    }

    public static T With<T>(string name, GameObject parent = null) where T : Component, new()
    {
        return Make(name, parent).AddComponent<T>();
    }

    /// A trigger or touchable object: it has a collider.
    static GameObject Solid(string name, GameObject parent = null, string tag = "Untagged")
    {
        GameObject go = Make(name, parent, tag);
        go.AddComponent<BoxCollider2D>();
        return go;
    }

    static GameObject Body(string name, GameObject parent = null, string tag = "Untagged")
    {
        GameObject go = Solid(name, parent, tag);
        go.AddComponent<Rigidbody2D>();
        return go;
    }

    public static LogoTrainManage Logo()
    {
        LogoTrainManage logo = With<LogoTrainManage>("LogoTrain");
        logo.speed = 3f;
        logo.trainBodyHead = Body("Head", logo.gameObject);
        logo.trainBodyMiddle = Body("Middle", logo.gameObject);
        logo.trainBodyRear = Body("Rear", logo.gameObject);
        logo.COMofHead = Make("COMofHead", logo.trainBodyHead);
        logo.COMofMiddle = Make("COMofMiddle", logo.trainBodyMiddle);
        logo.COMofRear = Make("COMofRear", logo.trainBodyRear);
        logo.Wheels = new[] { Body("Wheel1", logo.gameObject), Body("Wheel2", logo.gameObject) };
        logo.brakeSpark = new[] { With<Animator>("BigBrake"), With<Animator>("SmallBrake1"), With<Animator>("SmallBrake2") };
        logo.trainheadAnim = With<Animator>("Smoke", logo.trainBodyHead);
        logo.catchballAnim = With<Animator>("CatchBall", logo.trainBodyHead);
        logo.stopTrigger = Solid("StopTrigger");
        logo.logoTween = With<TweenPosition>("Logo");
        logo.logoTween.to = new Vector3(0f, 2f, 0f);
        return logo;
    }

    public static HomePageManage Title()
    {
        HomePageManage home = With<HomePageManage>("HomePage");
        home.englishTitle = Make("EnglishTitle");
        home.chineseTitle = Make("ChineseTitle");
        home.Wheels = new[] { Body("Wheel1"), Body("Wheel2") };
        home.button = Solid("Button");
        home.button.AddComponent<TweenScale>().to = new Vector3(1.1f, 1.1f, 1f);
        return home;
    }

    public static MS_Select Select()
    {
        MS_Select select = With<MS_Select>("Select");
        select.m_GroundColor = new GroundColor[3];
        for (int i = 0; i < 3; i++)
        {
            GroundColor floor = With<GroundColor>("Floor" + i);
            floor.lockObject = Make("Lock", floor.gameObject);
            floor.lockObject.SetActive(false);
            With<SpriteRenderer>("Ground", floor.gameObject);
            With<SpriteRenderer>("White", floor.gameObject);
            With<Ferr2DT_PathTerrain>("Terrain", floor.gameObject);
            With<ParticleSystem>("Sparkle", floor.gameObject);
            select.m_GroundColor[i] = floor;
        }
        return select;
    }

    /// A level with the player's train (monsters riding it) and one of each level part along its way.
    public static MS_EXP Level(bool isFree)
    {
        MS_EXP level = With<MS_EXP>("Level");
        level._IsFree = isFree;
        GameObject train = Make("Train");
        GameObject head = Body("HeadBody", train, "Player");
        head.rigidbody2D.mass = 1000f;
        head.AddComponent<TrainMove>();
        Body("TrainBox", train, "TrainBox");
        Solid("PullRing", head, "PullRing").AddComponent<DragPullRing>();
        GameObject riders = Make("Riders", train);
        riders.AddComponent<MonsterOnTrain>();
        for (int i = 1; i <= 3; i++)
        {
            With<Animator>("Monster" + i, riders).gameObject.AddComponent<SmallMonsterManage>();
        }

        FoodStation station = With<FoodStation>("FoodStation");
        station._stationType = FoodStation.StationType.MealStation;
        station.foodMaxNum = 3;
        station.leftButton = Make("LeftButton", station.gameObject);
        station.rightButton = Make("RightButton", station.gameObject);
        station.leftButtonAudio = "button_rice";
        station.rightButtonAudio = "button_soup";
        foreach (GameObject button in new[] { station.leftButton, station.rightButton })
        {
            button.AddComponent<CircleCollider2D>();
            button.AddComponent<Animator>();
        }
        station.Food_1 = Food("Rice");
        station.Food_2 = Food("Soup");
        station.foodSpawn_1 = Make("FoodSpawn1", station.gameObject).transform;
        station.foodSpawn_2 = Make("FoodSpawn2", station.gameObject).transform;
        station.foodTransform_1 = Make("FoodPoint1").transform;
        station.foodTransform_2 = Make("FoodPoint2").transform;
        station._mealExit = new[] { With<BodyRotation>("ExitScreen", station.gameObject) };
        station._candyExit = new BodyMove[0];
        station.exitCollider = new[] { Solid("ExitCollider", station.gameObject) };

        MonsterBoxManage box = With<Animator>("MonsterBox").gameObject.AddComponent<MonsterBoxManage>();
        box.gameObject.AddComponent<BoxCollider2D>();
        box._boxMonsterKind = MonsterBoxManage.BoxMonsterKind.green;
        box.m_Trigger = Solid("MonsterBoxTrigger");

        MoveManage move = With<MoveManage>("MoveManage");
        move.m_MoveRail = Make("MoveRail");
        move.m_MoveRail.AddComponent<BodyMove>().targetPosition = new Vector3(8f, 0f, 0f);
        move.m_leftTrigger = Solid("RailLeftTrigger");
        move.m_rightTrigger = Solid("RailRightTrigger");

        OpenMouseManage mouth = With<OpenMouseManage>("Mouth");
        mouth.target = Make("MouthTop", mouth.gameObject);
        mouth.m_leftTrigger = Solid("MouthLeftTrigger");
        mouth.m_rightTrigger = Solid("MouthRightTrigger");

        OrangeBridgeFenceFall fence = Body("Fence").AddComponent<OrangeBridgeFenceFall>();
        fence.frontFenceAnimtor = With<Animator>("FrontFence", fence.gameObject);
        fence.backFenceAnimtor = With<Animator>("BackFence", fence.gameObject);
        fence.m_Trigger = Solid("FenceTrigger");

        Solid("OriginStation").AddComponent<OriginStation>();
        GameObject bubble = Solid("Bubble");
        bubble.AddComponent<Animator>().enabled = false;
        bubble.AddComponent<POPAnimation>().time = 20;
        return level;
    }

    static GameObject Food(string name)
    {
        GameObject food = Make(name, null, "Food");
        food.AddComponent<CircleCollider2D>();
        food.AddComponent<Rigidbody2D>();
        food.AddComponent<DestoryFood>();
        Engine.Asset(food);
        return food;
    }
}

public static class Program
{
    static void Main()
    {
        Show("== Logo");
        LogoTrainManage logo = Scenes.Logo();
        Engine.Run(1.5f);
        Engine.Trigger(logo.trainBodyHead, logo.stopTrigger, "Enter");
        Until("Title");

        HomePageManage home = Scenes.Title();
        Engine.Run(3f);
        Show("title shown: " + (home.chineseTitle.activeSelf ? "Chinese" : "English"));
        home.ButtonCanClick();
        Engine.Click(home.button);
        Until("Select");

        MS_Select select = Scenes.Select();
        Engine.Step();
        Show("floor locked: " + select.m_GroundColor[0].lockObject.activeSelf);
        Application.LoadLevelAsync("Level_1");
        Until("Level_1");

        Scenes.Level(true);
        GameObject head = GameObject.Find("HeadBody"), box = GameObject.Find("TrainBox"), ring = GameObject.Find("PullRing");
        FoodStation station = GameObject.Find("FoodStation").GetComponent<FoodStation>();
        Engine.Step();
        Engine.Trigger(box, GameObject.Find("OriginStation"), "Enter");
        Engine.Press(ring, true);
        Engine.Drag(ring, new Vector2(1f, 0f));
        Engine.Run(0.5f);
        Show("pulled half way");
        Engine.Trigger(box, GameObject.Find("OriginStation"), "Exit");

        station.StationWarmingUp();
        Engine.Run(3.1f);
        if (Engine.Press(station.leftButton, true))
        {
            station.LeftButtonOnPress();
        }
        Engine.Run(4.1f);
        Engine.Press(station.leftButton, false);
        station.LeftButtonOffPress();
        if (Engine.Click(station.rightButton))
        {
            station.RightButtonOnClick();
        }
        Show("ring let go");
        station.StationFinish();
        Engine.Run(4.1f);
        Show("food left: " + GameObject.FindGameObjectsWithTag("Food").Length);

        Engine.Press(ring, true);
        Engine.Drag(ring, new Vector2(2f, 0f));
        Engine.Step();
        Engine.Trigger(head, GameObject.Find("MonsterBoxTrigger"), "Enter");
        Engine.Run(1f);
        Engine.Click(GameObject.Find("MonsterBox"));
        Engine.Run(1.1f);

        Engine.Trigger(head, GameObject.Find("MouthRightTrigger"), "Enter");
        Engine.Run(1f);
        Engine.Trigger(head, GameObject.Find("Bubble"), "Enter");
        Engine.Trigger(head, GameObject.Find("FenceTrigger"), "Enter");
        Engine.Trigger(head, GameObject.Find("RailRightTrigger"), "Enter");
        Engine.Run(1f);
        Show("on the rail; bubble gone: " + (GameObject.Find("Bubble") == null));
        Engine.Run(1.3f);
        Show("off the rail");
        Engine.Drag(ring, new Vector2(-4f, 0f));
        Engine.Trigger(head, GameObject.Find("MouthLeftTrigger"), "Enter");
        Engine.Trigger(box, GameObject.Find("RailLeftTrigger"), "Enter");
        Engine.Run(2.3f);
        Show("carried back; fence gone: " + (GameObject.Find("Fence") == null));
        Engine.Trigger(box, GameObject.Find("OriginStation"), "Enter");
        Engine.Step();
        Show("in the origin station");

        Application.LoadLevelAsync("Level_2");
        Until("Level_2");
        Scenes.Level(false);
        Engine.Run(3.5f);
        Show("paid level after 3.5 s");
    }

    static void Until(string level)
    {
        while (Application.loadedLevelName != level)
        {
            Engine.Step();
        }
        Show("== " + level);
    }

    static void Show(string what)
    {
        GameObject head = GameObject.Find("HeadBody");
        TrainMove train = head == null ? null : head.GetComponent<TrainMove>();
        Debug.Log(string.Format("{0,6:F2}s {1}", Time.time, what) + (train == null ? "" : " | train " + train._trainControl + ", speed " + train.actualVelocity.x));
    }
}
