/*
 * Drives the game's scenes through the stub engine and checks their behaviour by advancing
 * simulated time and reading back state, animator flags and the sounds written to the console. The
 * constructor calls Engine.Reset, sets the store back to unpaid and captures the console into a
 * fresh log, which Sounds filters for sound cues. Time advances through Engine.Step and
 * Engine.Run. Many checks sit on both sides of a short run, which pins the moment a timed effect
 * happens to that window. Console.SetOut is process-wide, so the assembly attribute turns off
 * parallel tests to stop one test's log from mixing with another's.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Control = TrainMove.TrainControl;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// One test a job of the game, on the scenes as the start builds them, then the rules they rest on.
public class GameTests
{
    /// <summary>
    /// Holds the console output of the current test only, because the constructor points Console at
    /// a new writer for each test instance.
    /// </summary>
    readonly StringWriter log = new StringWriter();
    /// <summary>
    /// Grey is the half-bright tint expected on locked floor parts; White is their tint once
    /// unlocked.
    /// </summary>
    static readonly Color Grey = new Color(0.5f, 0.5f, 0.5f, 1f), White = new Color(1f, 1f, 1f, 1f);

    /// <summary>
    /// xUnit builds a new instance for each test, so this reset and console redirect run before
    /// every test.
    /// </summary>
    public GameTests()
    {
        Engine.Reset();
        Store.answersPaid = false;
        Console.SetOut(log);
    }

    /// <summary>
    /// Keeps the lines that start with "[sound] ", drops those 8 characters and trims, so "[sound]
    /// play index_1\r" becomes "play index_1". The result keeps the order in which the sounds
    /// played.
    /// </summary>
    string[] Sounds()
    {
        return log.ToString().Split('\n').Where(l => l.StartsWith("[sound] ")).Select(l => l.Substring(8).Trim()).ToArray();
    }

    /// <summary>
    /// GameObject.Find matches only objects that are active in the hierarchy, so an inactive or
    /// missing name throws NullReferenceException here rather than returning null.
    /// </summary>
    static T Find<T>(string name) where T : Component
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    static TrainMove Train()
    {
        return Find<TrainMove>("HeadBody");
    }

    /// <summary>
    /// Presses the ring, drags it x along the x axis and advances one step, so the train's velocity
    /// already reflects the pull when this returns.
    /// </summary>
    static void Pull(float x)
    {
        Engine.Press(GameObject.Find("PullRing"), true);
        Engine.Drag(GameObject.Find("PullRing"), new Vector2(x, 0f));
        Engine.Step();
    }

    [Fact]
    public void LogoIntroLoadsTitleAfterTheStopTrigger()
    {
        // The stop trigger fires at 1 s. The wheels are fixed at 3 s and free again at 5 s. Title
        // is not loaded at 9.1 s but is loaded by 9.3 s. The sound list is compared whole and in
        // order.
        LogoTrainManage logo = Scenes.Logo();
        Engine.Run(1f);
        Engine.Trigger(logo.trainBodyHead, logo.stopTrigger, "Enter");
        Engine.Run(2f);
        Assert.True(logo.Wheels[0].rigidbody2D.fixedAngle);
        Engine.Run(2f);
        Assert.False(logo.Wheels[0].rigidbody2D.fixedAngle);
        Engine.Run(4.1f);
        Assert.Equal("", Application.loadedLevelName);
        Engine.Run(0.2f);
        Assert.Equal("Title", Application.loadedLevelName);
        Assert.Equal(new[] { "play train_come", "play brake-squeel", "play train_get-coin", "play cartoon_train-horn", "play train_come", "stop train_come", "play fenrivex_brand" }, Sounds());
    }

    [Fact]
    public void AnyKeySkipsTheLogoToTitle()
    {
        // The key is down on two frames. The Single check on "Load Title" lines shows that the
        // second press starts no second load.
        Scenes.Logo();
        Engine.Step();
        Input.anyKeyDown = true;
        Engine.Step();
        Input.anyKeyDown = true;
        Engine.Run(0.04f);
        Assert.Equal("Title", Application.loadedLevelName);
        Assert.Single(log.ToString().Split('\n'), l => l.StartsWith("Load Title"));
    }

    [Theory]
    [InlineData("zh-TW", true)]
    [InlineData("en-US", false)]
    public void TitleFollowsTheSystemLanguageAndLoopsItsMusic(string culture, bool chinese)
    {
        // The stub's systemLanguage parses the first word of the culture's English name: "Chinese"
        // for zh-TW and "English" for en-US. By 11 s only index_1 has played, and index_2_loop
        // starts within the next 0.1 s.
        CultureInfo.CurrentUICulture = new CultureInfo(culture);
        HomePageManage home = Scenes.Title();
        Engine.Run(11f);
        Assert.Equal(chinese, home.chineseTitle.activeSelf);
        Assert.Equal(!chinese, home.englishTitle.activeSelf);
        Assert.Equal(4f, home.Wheels[1].rigidbody2D.velocity.x);
        Assert.Equal(new[] { "play index_1" }, Sounds());
        Engine.Run(0.1f);
        Assert.Equal("play index_2_loop (loop)", Sounds().Last());
    }

    [Fact]
    public void TitleButtonLoadsSelectOnceItCanBeClicked()
    {
        HomePageManage home = Scenes.Title();
        // Clicks are refused until ButtonCanClick and again after the first accepted click, which
        // also disables TweenScale. The shake leaves z off zero at 0.1 s and returns it to 0 by
        // 1.2 s. Select loads between 1.2 s and 1.3 s.
        Engine.Step();
        Assert.False(Engine.Click(home.button));
        home.ButtonCanClick();
        Assert.True(Engine.Click(home.button));
        Assert.False(home.button.GetComponent<TweenScale>().enabled);
        Assert.False(Engine.Click(home.button));
        Engine.Run(0.1f);
        Assert.NotEqual(0f, home.button.transform.localRotation.eulerAngles.z);
        Engine.Run(1.1f);
        Assert.Equal(0f, home.button.transform.localRotation.eulerAngles.z);
        Assert.Equal("", Application.loadedLevelName);
        Engine.Run(0.1f);
        Assert.Equal("Select", Application.loadedLevelName);
        Assert.Equal("play index_toy_steam_train", Sounds().Last());
    }

    [Fact]
    public void SelectIsLockedUntilTheStoreSellsTheUnlock()
    {
        // Floor 2 starts locked, with grey parts. Setting answersPaid does not change CheckUnlock
        // at once. Only after the next 0.1 s run does the lock hide, the parts turn white and
        // CheckUnlock return true.
        GroundColor floor = Scenes.Select().m_GroundColor[2];
        Engine.Step();
        Assert.True(floor.lockObject.activeSelf);
        Assert.Equal(new[] { Grey, White }, floor.childSpriteRenderer.Select(s => s.color));
        Assert.Equal(Grey, floor.childFerr2DT_PathTerrain[0].vertexColor);
        Assert.Equal(Grey, floor.trainParticleSystem[0].startColor);
        Assert.False(App.MgrUnlock.CheckUnlock(null));
        Engine.Run(0.1f);
        Assert.True(floor.lockObject.activeSelf);
        Store.answersPaid = true;
        Assert.False(App.MgrUnlock.CheckUnlock(null));
        Engine.Run(0.1f);
        Assert.False(floor.lockObject.activeSelf);
        Assert.Equal(new[] { White, White }, floor.childSpriteRenderer.Select(s => s.color));
        Assert.Equal(White, floor.childFerr2DT_PathTerrain[0].vertexColor);
        Assert.Equal(White, floor.trainParticleSystem[0].startColor);
        Assert.True(App.MgrUnlock.CheckUnlock(null));
    }

    [Theory]
    [InlineData(true, false, Control.PlayerControl)]
    [InlineData(false, false, Control.NobodyControl)]
    [InlineData(false, true, Control.PlayerControl)]
    public void LockedLevelGateFreezesAPaidLevelUntilBought(bool isFree, bool paid, Control after)
    {
        // In all three cases the player still drives at 2.9 s. By 3.9 s, a paid level that was not
        // bought hands control to nobody and sets stopMove, while a free or bought level leaves
        // the player in control.
        Scenes.Level(isFree);
        Store.answersPaid = paid;
        Engine.Run(2.9f);
        Assert.Equal(Control.PlayerControl, Train()._trainControl);
        Engine.Run(1f);
        Assert.Equal(after, Train()._trainControl);
        Assert.Equal(after == Control.NobodyControl, Train().stopMove);
    }

    [Fact]
    public void PullRingDrivesTheTrain()
    {
        Scenes.Level(true);
        TrainMove train = Train();
        Engine.Step();
        // Setting stopMove here does not stop the first pull. A pull of 1 gives a velocity of 2.5,
        // and a pull of -9 is held at -5.
        train.stopMove = true;
        Pull(1f);
        Assert.Equal(2.5f, train.actualVelocity.x);
        Pull(-9f);
        Assert.Equal(-5f, train.actualVelocity.x);
        // With canBack false, the backward velocity of -5 falls to 0 on the next step. Setting
        // stopMove likewise halts forward motion after a pull of 3.
        train.canBack = false;
        Engine.Step();
        Assert.Equal(0f, train.actualVelocity.x);
        Pull(3f);
        train.stopMove = true;
        Engine.Step();
        Assert.Equal(0f, train.actualVelocity.x);
        train.stopMove = false;
        // After PullRingJoin, a drag with no new press leaves the train still.
        Find<DragPullRing>("PullRing").PullRingJoin();
        Engine.Drag(GameObject.Find("PullRing"), new Vector2(1f, 0f));
        Engine.Step();
        Assert.Equal(0f, train.actualVelocity.x);

        // With nobody in control, a pull changes neither stopMove nor velocity.
        // TrainAddRelativeForce still moves the train, reaching a velocity of 1 after one step.
        train._trainControl = Control.NobodyControl;
        train.stopMove = true;
        Pull(2f);
        Assert.True(train.stopMove);
        Assert.Equal(0f, train.actualVelocity.x);
        train.TrainAddRelativeForce(Vector2.right * 1000, 1);
        Engine.Step();
        Assert.Equal(1f, train.actualVelocity.x);
    }

    [Fact]
    public void FoodStationServesFoodWhileWarmedUp()
    {
        Scenes.Level(true);
        FoodStation station = Find<FoodStation>("FoodStation");
        GameObject exit = station.exitCollider[0];
        Engine.Step();
        // After StationWarmingUp the exit appears between 1.9 s and 2.1 s. The left button still
        // refuses clicks at that point, and the meal exit has turned to 90 degrees by 3.1 s.
        station.StationWarmingUp();
        Engine.Run(1.9f);
        Assert.False(exit.activeSelf);
        Engine.Run(0.2f);
        Assert.True(exit.activeSelf);
        Assert.False(Engine.Click(station.leftButton));
        Engine.Run(1f);
        Assert.Equal(90f, station._mealExit[0].transform.localRotation.eulerAngles.z);

        // The accepted click and two immediate calls make only one food. A call 0.5 s later adds
        // the second.
        Assert.True(Engine.Click(station.leftButton));
        station.LeftButtonOnClick();
        station.LeftButtonOnClick();
        Assert.Equal(1, station.foodTransform_1.childCount);
        Engine.Run(0.5f);
        station.LeftButtonOnClick();
        Assert.Equal(2, station.foodTransform_1.childCount);

        // Pressing the right button zeroes the ring's pull. After it is held for 4.1 s and
        // released, three second foods appear within 1.5 s, listed in child order as 2, 3, 1.
        Pull(2f);
        station.RightButtonOnPress();
        Assert.Equal(0f, Find<DragPullRing>("PullRing").pull);
        Assert.Equal("play button_soup", Sounds().Last());
        Engine.Run(4.1f);
        station.RightButtonOffPress();
        Engine.Run(1.5f);
        Assert.Equal(new[] { "SecondFood_2", "SecondFood_3", "SecondFood_1" }, station.foodTransform_2.GetComponentsInChildren<DestoryFood>().Select(f => f.gameObject.name));

        // StationFinish hides the exit and makes the right button refuse clicks. The meal exit is
        // back at 0 by 3.9 s. Food loses its Rigidbody2D between 3.9 s and 4.1 s and regains it
        // within 3.1 s of warming up again.
        station.StationFinish();
        Assert.False(exit.activeSelf);
        Assert.False(Engine.Click(station.rightButton));
        Engine.Run(3.9f);
        Assert.Equal(0f, station._mealExit[0].transform.localRotation.eulerAngles.z);
        Assert.All(GameObject.FindGameObjectsWithTag("Food"), f => Assert.NotNull(f.rigidbody2D));
        Engine.Run(0.2f);
        Assert.All(GameObject.FindGameObjectsWithTag("Food"), f => Assert.Null(f.rigidbody2D));
        station.StationWarmingUp();
        Engine.Run(3.1f);
        Assert.All(GameObject.FindGameObjectsWithTag("Food"), f => Assert.NotNull(f.rigidbody2D));
    }

    [Fact]
    public void MonsterBoxPopsUpForAFastTrainAndHidesOnClick()
    {
        Scenes.Level(true);
        GameObject head = GameObject.Find("HeadBody"), box = GameObject.Find("MonsterBox");
        MonsterBoxManage monster = box.GetComponent<MonsterBoxManage>();
        Animator anim = box.GetComponent<Animator>();
        // A trigger from a slow train does nothing, and the box ignores clicks. After a pull of 2,
        // the same trigger brings the monster and hides the trigger. monster_2 plays between 0.5 s
        // and 0.7 s, a click sends the monster away, and the trigger returns 0.9 s to 1.1 s later.
        Engine.Step();
        Engine.Trigger(head, monster.m_Trigger, "Enter");
        Assert.False(anim.GetBool("isCome"));
        Assert.False(Engine.Click(box));
        Pull(2f);
        Engine.Trigger(head, monster.m_Trigger, "Enter");
        Assert.True(anim.GetBool("isCome"));
        Assert.False(monster.m_Trigger.activeSelf);
        Engine.Run(0.5f);
        Assert.Empty(Sounds());
        Engine.Run(0.2f);
        Assert.Equal(new[] { "play monster_2" }, Sounds());
        Assert.True(Engine.Click(box));
        Assert.False(anim.GetBool("isCome"));
        Assert.Equal(new[] { "play monster_2", "stop monster_2", "play mst_oh2" }, Sounds());
        Engine.Run(0.9f);
        Assert.False(monster.m_Trigger.activeSelf);
        Engine.Run(0.2f);
        Assert.True(monster.m_Trigger.activeSelf);
        Assert.False(Engine.Click(box));
    }

    [Fact]
    public void OnlyTheLastMonsterOnTheTrainStandsUp()
    {
        Scenes.Level(true);
        // The stub's GetComponentsInChildren lists riders depth-first in child order, so index 2
        // is the last rider. After the last two are deactivated, one step moves isUp to the first.
        Engine.Step();
        Animator[] monsters = GameObject.Find("Riders").GetComponentsInChildren<Animator>();
        Assert.Equal(new[] { false, false, true }, monsters.Select(m => m.GetBool("isUp")));
        monsters[2].gameObject.SetActive(false);
        monsters[1].gameObject.SetActive(false);
        Engine.Step();
        Assert.True(monsters[0].GetBool("isUp"));
    }

    [Fact]
    public void MovingRailCarriesTheTrainThereAndBack()
    {
        Scenes.Level(true);
        MoveManage move = Find<MoveManage>("MoveManage");
        GameObject head = GameObject.Find("HeadBody"), train = GameObject.Find("Train");
        // TrainBox entering the right trigger changes nothing. HeadBody entering it hands control
        // to nobody, sets the head's velocity to -5 and parents Train to the rail. At 2.1 s the
        // rail is at local x 8 and the ride is still running. By 2.3 s the player drives again and
        // Train is unparented.
        Engine.Step();
        Engine.Trigger(GameObject.Find("TrainBox"), move.m_rightTrigger, "Enter");
        Assert.Equal(Control.PlayerControl, Train()._trainControl);
        Engine.Trigger(head, move.m_rightTrigger, "Enter");
        Assert.Equal(Control.NobodyControl, Train()._trainControl);
        Assert.Equal(-5f, head.rigidbody2D.velocity.x);
        Assert.Same(move.m_MoveRail.transform, train.transform.parent);
        Engine.Run(2.1f);
        Assert.Equal(new Vector3(8f, 0f, 0f), move.m_MoveRail.transform.localPosition);
        Assert.Equal(Control.NobodyControl, Train()._trainControl);
        Engine.Run(0.2f);
        Assert.Equal(Control.PlayerControl, Train()._trainControl);
        Assert.Null(train.transform.parent);
        Assert.Equal(new[] { "play machine_move (loop)", "stop machine_move" }, Sounds());
        // The left trigger reacts to TrainBox, and the rail is back at 0 with the player in
        // control within 2.3 s.
        Engine.Trigger(GameObject.Find("TrainBox"), move.m_leftTrigger, "Enter");
        Assert.Equal(Control.NobodyControl, Train()._trainControl);
        Engine.Run(2.3f);
        Assert.Equal(new Vector3(0f, 0f, 0f), move.m_MoveRail.transform.localPosition);
        Assert.Equal(Control.PlayerControl, Train()._trainControl);
    }

    [Fact]
    public void MouthOpensOneWayAndClosesTheOther()
    {
        Scenes.Level(true);
        OpenMouseManage mouth = Find<OpenMouseManage>("Mouth");
        GameObject head = GameObject.Find("HeadBody");
        Engine.Step();
        // Angles are read after Quaternion's wrap into [0, 360), which maps -30 to 330. The final
        // argument 3 is the number of decimal places compared.
        Engine.Trigger(head, mouth.m_rightTrigger, "Enter");
        Engine.Run(1.1f);
        Assert.Equal(330f, mouth.target.transform.localRotation.eulerAngles.z, 3);
        Engine.Trigger(head, mouth.m_leftTrigger, "Enter");
        Engine.Run(1.1f);
        Assert.Equal(359.9f, mouth.target.transform.localRotation.eulerAngles.z, 3);
        Assert.Equal(new[] { "play mouth_open", "play mouth_close" }, Sounds());
    }

    [Fact]
    public void FenceFallsAndIsGone()
    {
        Scenes.Level(true);
        OrangeBridgeFenceFall fence = Find<OrangeBridgeFenceFall>("Fence");
        // After the trigger, the fence's rigidbody is still kinematic at 0.7 s and is not by 0.9
        // s. The fence still exists at 2.7 s and is gone by 2.9 s.
        Engine.Step();
        Engine.Trigger(GameObject.Find("HeadBody"), fence.m_Trigger, "Enter");
        Assert.True(fence.frontFenceAnimtor.enabled && fence.backFenceAnimtor.enabled);
        Assert.Equal(new[] { "play over rusty_handle_turn" }, Sounds());
        Engine.Run(0.7f);
        Assert.True(fence.rigidbody2D.isKinematic);
        Engine.Run(0.2f);
        Assert.False(fence.rigidbody2D.isKinematic);
        Engine.Run(1.8f);
        Assert.NotNull(GameObject.Find("Fence"));
        Engine.Run(0.2f);
        Assert.Null(GameObject.Find("Fence"));
    }

    [Fact]
    public void OriginStationStopsTheTrainAndForbidsBacking()
    {
        Scenes.Level(true);
        GameObject station = GameObject.Find("OriginStation"), box = GameObject.Find("TrainBox");
        // HeadBody entering leaves canBack alone. TrainBox entering clears canBack and sets
        // stopMove. TrainBox leaving restores canBack but leaves stopMove set.
        Engine.Step();
        Engine.Trigger(GameObject.Find("HeadBody"), station, "Enter");
        Assert.True(Train().canBack);
        Engine.Trigger(box, station, "Enter");
        Assert.False(Train().canBack);
        Assert.True(Train().stopMove);
        Engine.Trigger(box, station, "Exit");
        Assert.True(Train().canBack);
        Assert.True(Train().stopMove);
    }

    [Fact]
    public void BubblePopsAfterItsTime()
    {
        Scenes.Level(true);
        // With time set to 2, the Animator is still off at 1.9 s and on by 2.1 s, and the bubble
        // is gone by 3.1 s. No sound plays when nothing touches it.
        GameObject.Find("Bubble").GetComponent<POPAnimation>().time = 2;
        Engine.Run(1.9f);
        Assert.False(Find<Animator>("Bubble").enabled);
        Engine.Run(0.2f);
        Assert.True(Find<Animator>("Bubble").enabled);
        Engine.Run(1f);
        Assert.Null(GameObject.Find("Bubble"));
        Assert.Empty(Sounds());
    }

    [Fact]
    public void BubblePopsAtOnceOnATouchWithOneSound()
    {
        Scenes.Level(true);
        GameObject bubble = GameObject.Find("Bubble");
        // TrainBox entering starts the pop at once. The later Stay and Enter from HeadBody add no
        // second pop sound, and the bubble is gone within 1 s.
        Engine.Step();
        Engine.Trigger(GameObject.Find("TrainBox"), bubble, "Enter");
        Assert.True(bubble.GetComponent<Animator>().enabled);
        Engine.Trigger(GameObject.Find("HeadBody"), bubble, "Stay");
        Engine.Trigger(GameObject.Find("HeadBody"), bubble, "Enter");
        Assert.Equal(new[] { "play over big_bubble_pop" }, Sounds());
        Engine.Run(1f);
        Assert.Null(GameObject.Find("Bubble"));
    }
}
