/*
 * xUnit tests that drive the game scripts through the stub engine. Each test builds its own
 * GameObjects, sets their public fields as a scene would, and moves time on with Player.Frame or
 * Player.Run. The engine keeps static state between tests: the scene list (so objects from earlier
 * tests keep getting frames), the clock, PlayerPrefs, Resources, ResourceController.Instance, the
 * payment flag and the platform. That is why tests run one at a time and why any test that changes
 * a flag sets it back in finally. Log output is checked by capturing Console, which is where
 * Debug.Log writes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using CompleteProject;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// The object is named after the type, for example "Toast", and T is the first component after
    /// the Transform, so GetComponent&lt;T&gt; returns it.
    /// </summary>
    static T Add<T>(params Type[] components) where T : Component
    {
        return new GameObject(typeof(T).Name, [typeof(T), .. components]).GetComponent<T>();
    }

    /// <summary>
    /// Swaps in a StringWriter for the length of the action and restores the real console even when
    /// the action throws, then returns everything written.
    /// </summary>
    static string Log(Action action)
    {
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try { action(); } finally { Console.SetOut(console); }
        return output.ToString();
    }

    /// <summary>
    /// Stores the bundle it was shown with instead of logging, so a test can read what the screen
    /// received.
    /// </summary>
    class RecordingScreen : BaseScreen
    {
        public Bundle bundle;
        public override void OnStartScreen(Bundle bundle) { this.bundle = bundle; }
    }

    [Fact]
    public void StartSetsFrameRateConfigAndMenuScreen()
    {
        var controller = Add<ScreenController>();
        // The frame rate must already be 60 after Awake and OnEnable alone. The config key and the
        // first screen are checked only after a frame has run Start, which also lets screens be
        // set between the two.
        Assert.Equal(60, Application.targetFrameRate);
        controller.screens = new BaseScreen[] { new GameObject("MenuScreen", typeof(BaseScreen)).GetComponent<BaseScreen>() };
        Player.Frame(1f / 60);
        Assert.True(PlayerPrefs.HasKey(PlayerPrefsHelper.CONFIG_KEY));
        Assert.Equal("MenuScreen", controller.GetCurrentScreenName());
    }

    [Fact]
    public void ScreensShowOverAndHideBackWithBundle()
    {
        var controller = Add<ScreenController>();
        var menu = new GameObject("MenuScreen", typeof(RecordingScreen)).GetComponent<RecordingScreen>();
        var game = new GameObject("GameScreen", typeof(RecordingScreen)).GetComponent<RecordingScreen>();
        controller.screens = new BaseScreen[] { menu, game };
        // ShowScreen swaps screens: the menu is deactivated and the game screen receives the
        // bundle, whose level reads back as 3.
        controller.ShowScreen("GameScreen", new Bundle("level", 3));
        Assert.False(menu.gameObject.activeSelf);
        Assert.Equal(3, game.bundle.GetValueInt("level"));

        // With nothing beneath it, hiding the game screen leaves it shown.
        controller.HideCurrentScreen();
        Assert.True(game.gameObject.activeSelf);

        // ShowScreenOver with a null bundle hides the game screen under the menu. Hiding the menu
        // with a bundle brings the game screen back as current and hands it that bundle, as the
        // won flag shows.
        controller.ShowScreenOver("MenuScreen", null);
        Assert.False(game.gameObject.activeSelf);
        Assert.Equal("MenuScreen", controller.GetCurrentScreenName());
        var back = new Bundle();
        back.AddKey("won", true);
        controller.HideCurrentScreen(back);
        Assert.False(menu.gameObject.activeSelf);
        Assert.True(game.gameObject.activeSelf && game.bundle.GetValueBool("won"));
        Assert.Equal("GameScreen", controller.GetCurrentScreenName());
    }

    [Fact]
    public void ToastHidesTwoSecondsAfterTheLastShow()
    {
        var toast = Add<Toast>(typeof(Text));
        toast.notificationMessage = toast.GetComponent<Text>();
        // Shown at 0 s and again at 1.5 s, the toast is still up at 3 s, so the second show
        // restarts its two-second wait. By 3.6 s it is hidden.
        toast.ShowToast("one");
        Player.Run(1.5f);
        toast.ShowToast("two");
        Player.Run(1.5f);
        Assert.True(toast.gameObject.activeSelf);
        Assert.Equal("two", toast.notificationMessage.text);
        Player.Run(0.6f);
        Assert.False(toast.gameObject.activeSelf);
        // Hide takes effect at once, even straight after a show.
        toast.ShowToast("three");
        toast.Hide();
        Assert.False(toast.gameObject.activeSelf);
    }

    [Fact]
    public void BackgroundGradientTakesBothColours()
    {
        var background = Add<BackGroundController>(typeof(Image), typeof(UIGradient));
        background.backgroundImage = background.GetComponent<Image>();
        background.uiGradient = background.GetComponent<UIGradient>();
        // One colour has a '#' and the other does not; both parse, red into m_color1 and green
        // into m_color2, and the stub Color compares field by field.
        background.CreateGradientBackground(new BgGradientColor { fromColor = "#FF0000", toColor = "00FF00" });
        Assert.Equal(new Color(1, 0, 0, 1), background.uiGradient.m_color1);
        Assert.Equal(new Color(0, 1, 0, 1), background.uiGradient.m_color2);
    }

    static List<PrefabIconImage> Icons(IconsPanel panel)
    {
        // Reads the private iconObjects list by reflection, so renaming that field breaks these
        // tests.
        return (List<PrefabIconImage>)typeof(IconsPanel).GetField("iconObjects", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(panel);
    }

    static IconsPanel IconsOnPanel()
    {
        // The sprites and the prefab are registered before the panel, so InstantiateIcons can find
        // them; Resources.Add replaces the prefab an earlier test registered.
        Add<ResourceController>().sprites = new List<Sprite> { new Sprite(), new Sprite(), new Sprite() };
        Resources.Add("prefabs/IconImagePrefab",
            new GameObject("IconImagePrefab", typeof(RectTransform), typeof(Image), typeof(BoxCollider2D), typeof(PrefabIconImage)));
        var panel = Add<IconsPanel>(typeof(RectTransform));
        panel.iconsPanel = panel.gameObject;
        // Three icons with 560 as the last argument; the first has iconType 2 and color 1, which
        // the next test traces.
        panel.InstantiateIcons(new List<IconEntity> { new IconEntity { iconType = 2, color = 1 },
            new IconEntity { iconType = 0, color = 0 }, new IconEntity { iconType = 1, color = 2 } }, 560);
        return panel;
    }

    [Fact]
    public void IconsAreHiddenOnACircle()
    {
        var icon = Icons(IconsOnPanel())[0];
        var transform = (RectTransform)icon.transform;
        Assert.Equal("iconPrefab2", icon.name);
        // With 560, each icon is expected to be 140 wide and to sit 200 from the panel's origin,
        // to three decimals.
        Assert.Equal(140, transform.sizeDelta.x);
        Assert.Equal(200, Math.Sqrt(transform.localPosition.x * transform.localPosition.x + transform.localPosition.y * transform.localPosition.y), 3);
        Assert.Same(ResourceController.Instance.GetSprites()[2], icon.GetComponent<Image>().sprite);
        var colour = ColorHelper.HexToColor(ResourceController.Instance.GetIconColorList()[1]);
        colour.a = 0;
        // The first icon takes sprite 2 and colour entry 1 but starts with alpha 0 and not chosen.
        Assert.Equal(colour, icon.GetComponent<Image>().color);
        Assert.False(icon.IsChosen());
    }

    [Fact]
    public void AbilitiesRevealOneIconAndHintSkipsChosenOnes()
    {
        var panel = IconsOnPanel();
        var icons = Icons(panel);
        // One reveal marks exactly one icon as chosen and shows it at alpha 1.
        panel.ShowNotVisibleIcon();
        var chosen = icons.Single(i => i.IsChosen());
        Assert.Equal(1, chosen.GetComponent<Image>().color.a);
        // A hint puts the other two icons at 0.5, and HideHint returns them to 0 while the chosen
        // icon stays at 1.
        panel.ShowHint();
        Assert.All(icons.Where(i => i != chosen), i => Assert.Equal(0.5f, i.GetComponent<Image>().color.a));
        panel.HideHint();
        Assert.All(icons, i => Assert.Equal(i == chosen ? 1 : 0, i.GetComponent<Image>().color.a));
        // With three icons, the second reveal still leaves one hidden and the third leaves none; a
        // fourth call with all of them shown changes nothing.
        panel.ShowNotVisibleIcon();
        Assert.True(panel.HasNotVisibleIcon());
        panel.ShowNotVisibleIcon();
        Assert.False(panel.HasNotVisibleIcon());
        panel.ShowNotVisibleIcon();
        Assert.All(icons, i => Assert.Equal(1, i.GetComponent<Image>().color.a));
    }

    [Fact]
    public void RotatingLineTurnsItsLoopsThenCallsBack()
    {
        var line = Add<AnimRotate>();
        var ends = new List<bool>();
        // StartAnim is called again at 0.25 s while the first run plays.
        line.SetupAnim(2, 1f, 1);
        line.StartAnim(ends.Add);
        Player.Run(0.25f);
        line.StartAnim(ends.Add);
        Player.Run(0.25f);
        // The angle z is at 180 degrees, to one decimal, 0.5 s after the first start.
        Assert.Equal(180, line.transform.eulerAngles.z, 1);
        Player.Run(1.25f);
        // No callback by 1.75 s, then exactly one, with true, by 2.05 s, and the line is inactive
        // by then; the restart did not add a second callback.
        Assert.Empty(ends);
        Player.Run(0.3f);
        Assert.Equal(new[] { true }, ends);
        Assert.False(line.gameObject.activeSelf);
    }

    [Fact]
    public void LineRevealsAnIconNotChosenThenFadesIt()
    {
        var line = Add<ColliderLine>(typeof(RectTransform), typeof(BoxCollider2D));
        // SetSize(210) is expected to give a 20 by 100 rect, and SetRigidbodySize sets the
        // collider's size as given.
        line.SetSize(210);
        line.SetRigidbodySize(30, 40);
        Assert.Equal(20, ((RectTransform)line.transform).sizeDelta.x);
        Assert.Equal(100, ((RectTransform)line.transform).sizeDelta.y, 3);
        Assert.Equal(new Vector2(30, 40), line.GetComponent<BoxCollider2D>().size);
        var icons = Icons(IconsOnPanel());
        // Scale 2 marks both icons, so the test can see which one the line resets.
        icons[0].transform.localScale = new Vector3(2, 2, 2);
        icons[1].VisualizeClick(true);
        icons[1].transform.localScale = new Vector3(2, 2, 2);
        // Triggers are sent by hand because the stub has no physics. Icon 0 is not chosen and gets
        // revealed; icon 1 is already chosen and is left alone.
        line.gameObject.SendMessage("OnTriggerEnter2D", icons[0].GetComponent<BoxCollider2D>());
        line.gameObject.SendMessage("OnTriggerEnter2D", icons[1].GetComponent<BoxCollider2D>());
        // The revealed icon is reset to scale 1 and alpha 1, is only partly faded after 1 s and
        // fully gone by 2.1 s, while the chosen icon keeps scale 2 and alpha 1.
        Assert.Equal(1, icons[0].transform.localScale.x);
        Assert.Equal(1, icons[0].GetComponent<Image>().color.a);
        Player.Run(1f);
        Assert.InRange(icons[0].GetComponent<Image>().color.a, 0.01f, 0.99f);
        Player.Run(1.1f);
        Assert.Equal(0, icons[0].GetComponent<Image>().color.a);
        Assert.Equal(2, icons[1].transform.localScale.x);
        Assert.Equal(1, icons[1].GetComponent<Image>().color.a);
    }

    [Fact]
    public void PanelLineGoesAndComesBackThenRaisesItsEvent()
    {
        var ends = 0;
        Add<GameScreenEvents>().OnAnimEndPanelAction = () => ends++;
        var line = Add<QuadrImageColliderLine>(typeof(RectTransform));
        // With 400 passed last, the line is expected to reach x = 200 and return.
        line.InitLine(2, 0.5f, 1, 400);
        line.gameObject.SetActive(false);
        // StartAnim reactivates the line that was switched off.
        line.StartAnim();
        Assert.True(line.gameObject.activeSelf);
        // After 0.03 s the line is still at 0; at 0.55 s it is at 200; at 1.1 s it is back at 0
        // and inactive, with the panel event raised once.
        Player.Run(0.03f);
        Assert.Equal(0, line.transform.localPosition.x);
        Player.Run(0.52f);
        Assert.Equal(200, line.transform.localPosition.x, 1);
        Player.Run(0.55f);
        Assert.Equal(0, line.transform.localPosition.x, 1);
        Assert.False(line.gameObject.activeSelf);
        Assert.Equal(1, ends);

        // A second start must move the line again from where the first run left it.
        line.gameObject.SetActive(true);
        line.StartAnim();
        Player.Run(0.03f);
        Assert.True(line.transform.localPosition.x > 0);
        // The last second lets this run finish here rather than during a later test's frames,
        // since the tween runner is static.
        Player.Run(1f);
    }

    [Fact]
    public void GameEventsReachTheirSubscribers()
    {
        var events = Add<GameScreenEvents>();
        var entity = new IconEntity();
        void Raise()
        {
            events.OnAttemptFail();
            events.OnAttemptSuccess(entity);
            events.OnAnimationPanelEnd();
            events.OnAdditionalFail();
            events.OnRestartAbility();
            events.OnAdditionalFailAbility();
            events.OnShowItemlAbility();
        }
        // The first round runs with no subscribers, so each raise must cope with a null action.
        Raise();
        var calls = 0;
        IconEntity success = null;
        // Six actions share one counter, so the seven raises must give 6 calls, and the success
        // action must receive the very entity passed in.
        events.OnAttemptFailAction = events.OnAnimEndPanelAction = events.AdditionalFailAction = events.OnRestartAbilityAction
            = events.OnAdditionalFailAbilityAction = events.OnShowItemlAbilityAction = () => calls++;
        events.OnAttemptSuccessAction = icon => success = icon;
        Raise();
        Assert.Equal(6, calls);
        Assert.Same(entity, success);
    }

    [Fact]
    public void ChoosedPoolComparesEachPairAndStartsOver()
    {
        var pool = Add<ChoosedPool>(typeof(Text));
        pool.text = pool.GetComponent<Text>();
        // One frame runs Start before any value is added.
        Player.Frame(1f / 60);
        // Values are compared in pairs: "a" then "b" loses; the next "b" starts a new pair and the
        // text stays LOSE; the "b" after it completes a matching pair and shows WIN.
        pool.addChoosedValue("a");
        pool.addChoosedValue("b");
        Assert.Equal("LOSE", pool.text.text);
        pool.addChoosedValue("b");
        Assert.Equal("LOSE", pool.text.text);
        pool.addChoosedValue("b");
        Assert.Equal("WIN", pool.text.text);
    }

    [Fact]
    public void FpsShowsFramesPerSecond()
    {
        var fps = Add<FPS>(typeof(Text));
        fps.fpsText = fps.GetComponent<Text>();
        // One frame of 0.5 s gives 1 / 0.5 = 2 frames per second.
        Player.Frame(0.5f);
        Assert.Equal("FPS: 2", fps.fpsText.text);
    }

    static CompletePurchaser Purchaser(List<string> actions)
    {
        // Clears the static store controller left by an earlier test, so this purchaser starts
        // uninitialized.
        typeof(CompletePurchaser).GetField("m_StoreController", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        var purchaser = Add<CompletePurchaser>();
        purchaser.firstPackPurcasedAction = () => actions.Add("pack1");
        purchaser.secondPackPurcasedAction = () => actions.Add("pack2");
        purchaser.thirdPackPurcasedAction = () => actions.Add("pack3");
        purchaser.noAdsPackPurchasedAction = () => actions.Add("noads");
        return purchaser;
    }

    static void BuyAll(CompletePurchaser purchaser)
    {
        purchaser.BuyConsumablePack1();
        purchaser.BuyConsumablePack2();
        purchaser.BuyConsumablePack3();
        purchaser.BuyNonConsumablePackNoAds();
    }

    [Fact]
    public void StoreStartsAndAnswersUnpaid()
    {
        var actions = new List<string>();
        var purchaser = Purchaser(actions);
        // Before the first frame has run Start, each buy only logs that the store is not
        // initialized.
        Assert.Contains("BuyProductID FAIL. Not initialized.", Log(() => BuyAll(purchaser)));
        Assert.Contains("OnInitialized: PASS", Log(() => Player.Frame(1f / 60)));
        var log = Log(() => BuyAll(purchaser));
        // With payment refused, all four buys end in OnPurchaseFailed and no pack action runs.
        Assert.Equal(4, log.Split("OnPurchaseFailed").Length - 1);
        Assert.Empty(actions);
    }

    [Fact]
    public void PaidPacksFireTheirOwnActionAndRestoreOnlyOnApple()
    {
        var actions = new List<string>();
        var purchaser = Purchaser(actions);
        Player.Frame(1f / 60);
        var platform = Application.platform;
        // Both acceptPayment and platform are static, so finally restores them for later tests.
        UnityPurchasing.acceptPayment = true;
        try
        {
            BuyAll(purchaser);
            // Each paid pack fires only its own action, in the order bought.
            Assert.Equal(new[] { "pack1", "pack2", "pack3", "noads" }, actions);
            actions.Clear();
            // On the default desktop platform, restore logs that it is not supported. On iPhone,
            // only the non-consumable no-ads pack comes back.
            Assert.Contains("Not supported", Log(purchaser.RestorePurchases));
            Assert.Empty(actions);
            Application.platform = RuntimePlatform.IPhonePlayer;
            purchaser.RestorePurchases();
            Assert.Equal(new[] { "noads" }, actions);
        }
        finally
        {
            UnityPurchasing.acceptPayment = false;
            Application.platform = platform;
        }
    }

    [Fact]
    public void LevelsReadFromJsonLeaveMissingFieldsAtDefault()
    {
        // Keys with underscores fill the GameData fields, and the key game_level fills
        // game_level_list.
        var data = JsonConvert.DeserializeObject<GameData>(@"{""game_level"": [
            {""panels"": [""round""], ""from_icon_count"": 3, ""to_icon_count"": 5, ""background_id"": ""bg1"",
             ""color_list"": [0, 2], ""repeat_anim_count"": 2, ""anim_speed"": 1.5, ""anim_direction"": -1},
            {""panels"": [""square""]}]}");
        var level = data.game_level_list[0];
        Assert.Equal(new[] { "round" }, level.panels);
        Assert.Equal(new[] { 3, 5, 2, -1 }, new[] { level.from_icon_count, level.to_icon_count, level.repeat_anim_count, level.anim_direction });
        Assert.Equal("bg1", level.background_id);
        Assert.Equal(new[] { 0, 2 }, level.color_list);
        Assert.Equal(1.5f, level.anim_speed);
        // The second level gives only panels, so its other fields keep their defaults: 0 for ints
        // and null for the colour list.
        Assert.Equal(0, data.game_level_list[1].to_icon_count);
        Assert.Null(data.game_level_list[1].color_list);
    }
}
