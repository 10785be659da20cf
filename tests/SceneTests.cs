/*
 * Drives the game through scripted console commands such as click, slide, pick and wait. After
 * each path it checks scene visibility, manager singletons, saved memo files and the sound log,
 * covering each feature from the welcome menu to the ending. Each test begins from NewInstall or
 * FirstNight, both brought in through the static Game import, and Restart is used wherever a value
 * must survive a fresh start. UI is reached only through hierarchy path strings, so renaming or
 * moving any scene object breaks the tests that name it.
 */
using AcientSoldier.GenralComponent;
using AcientSoldier.Manager;
using AcientSoldier.Player;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

/// <summary>One test for each thing that the game does, run through the scenes that the console player builds.</summary>
public class SceneTests
{
    /// <summary>
    /// Row prefix for the memo list. The trailing slash lets a slot index be appended directly, as
    /// in Memos + "2/preserveButton". AssertRowFitsItsCell trims the slash to reach the Content
    /// object itself.
    /// </summary>
    const string Memos = "UICanvas/memoDialog/memoList/Viewport/Content/";

    [Fact]
    public void TitleLoadsTheWelcomeScene()
    {
        NewInstall();
        Assert.True(Shown("UICanvas/welcomDialog"));
        Assert.True(Shown("AudioManager"));
        // 0.8 is the BGM volume on a fresh install; the settings test later proves that a stored
        // 0.3 replaces it.
        Assert.Contains("sound: play BGM (loop True, volume 0.8)", Log);
    }

    [Fact]
    public void WelcomePanelHasFourLabelledButtonsAndHidesTheOthers()
    {
        NewInstall();
        // The comparison is order-sensitive, and Label returns null for a hidden button, so a
        // missing or hidden button fails here rather than being skipped.
        Assert.Equal(new[] { "开始", "回忆录", "设置", "成就" },
            new[] { "start", "memo", "setting", "achieve" }.Select(name => Label("UICanvas/welcomDialog/" + name + "Button")));
        Assert.False(Shown("UICanvas/memoDialog") || Shown("UICanvas/settingDialog") || Shown("UICanvas/achieveDialog"));
        // Opening one dialog must leave the two other welcome dialogs hidden, not just show the
        // chosen one.
        Do("click UICanvas/welcomDialog/achieveButton");
        Assert.True(Shown("UICanvas/achieveDialog"));
        Assert.False(Shown("UICanvas/memoDialog") || Shown("UICanvas/settingDialog"));
    }

    [Fact]
    public void StartBeginsANewGameAtTheFirstEvent()
    {
        NewInstall();
        Do("click UICanvas/welcomDialog/startButton");
        // curScene is 1 inside a game, while the welcome screen is 0 (see the leave and restart
        // tests).
        Assert.Equal(1, ValueManager.Instance.curScene);
        Assert.True(ValueManager.Instance.isNewGame);
        Assert.Equal("E01", EventManager.Instance.curEventId);
        // A new game starts with HP at 20; the inventory test builds its HP arithmetic on this
        // value.
        Assert.Equal(20, CurMemo.CurrentPersonInfo.HP);
        Assert.Equal("征召", Get<Text>("UICanvas/eventDialog/eventTitleText").text);
    }

    [Fact]
    public void WelcomeMemoirsListLoadAndDeleteSavesThatOutliveARestart()
    {
        FirstNight();
        // Slots 1 and 2 are filled from the night camp and slot 0 stays empty, so after the
        // restart the test can compare a filled slot with an empty one.
        Do("click UICanvas/nightCanvas/memoButton", "click " + Memos + "1/preserveButton", "click " + Memos + "2/preserveButton");
        Restart();
        Do("click UICanvas/welcomDialog/memoButton");
        // getMemoSummary is indexed by slot, and each entry is a dictionary keyed by short field
        // names such as "rol" and "id".
        Assert.Equal("士卒", PersistenceManager.Instance.getMemoSummary()[2]["rol"]);
        Assert.Contains(Memos + "2/descriptionText: 秦元年正月初一 / 北路军弩兵伍卒", ScreenText);
        Assert.True(Shown(Memos + "2/rightPart/loadButton") && Shown(Memos + "2/rightPart/deleteButton"));
        // From the welcome screen a filled slot offers only load and delete, and even an empty
        // slot offers no preserve button.
        Assert.False(Shown(Memos + "2/rightPart/coverButton") || Shown(Memos + "0/preserveButton"));
        Assert.Equal("空的回忆录", Get<Text>(Memos + "0/descriptionText").text);
        AssertRowFitsItsCell(Memos + "2/");

        Do("click " + Memos + "1/rightPart/deleteButton");
        Assert.Equal("空的回忆录", Get<Text>(Memos + "1/descriptionText").text);
        // Deleting must remove the backing file, not only reset the row text.
        Assert.False(File.Exists(DataFile("memo1.json")));
        Do("click " + Memos + "2/rightPart/loadButton");
        // Loading slot 2 resumes at E02, the event current when it was saved on the first night,
        // and clears isNewGame.
        Assert.Equal("E02", EventManager.Instance.curEventId);
        Assert.Equal("路上的营地", Get<Text>("UICanvas/eventDialog/eventTitleText").text);
        Assert.False(ValueManager.Instance.isNewGame);
    }

    [Fact]
    public void SettingsStoreVolumesAndLanguageForTheNextStart()
    {
        NewInstall();
        Do("click UICanvas/welcomDialog/settingButton");
        Assert.Equal(0.8f, Get<Slider>("UICanvas/settingDialog/bgmSlider").value);
        // Picking dropdown index 1 relabels the UI at once, before the dialog is closed, as the
        // next two asserts check.
        Do("slide UICanvas/settingDialog/bgmSlider 0.3", "slide UICanvas/settingDialog/effectSlider 0.5", "pick UICanvas/settingDialog/languageDropDown 1");
        Assert.Equal("Achievements", Label("UICanvas/welcomDialog/achieveButton"));
        Assert.Equal("Sound effects", Get<Text>("UICanvas/settingDialog/effectText").text);
        Do("click UICanvas/settingDialog/closeButton");
        Assert.True(Shown("UICanvas/welcomDialog/startButton") && Shown("UICanvas/welcomBg"));
        Assert.False(Shown("UICanvas/settingDialog"));
        // The close click is played at the effect volume of 0.5 that was just set, not at the BGM
        // volume.
        Assert.Contains("sound: play CLK1 (loop False, volume 0.5)", Log);

        // After Restart the BGM plays at 0.3, the labels stay English, and the slider and dropdown
        // show the stored values.
        Restart();
        Assert.Equal("Start", Label("UICanvas/welcomDialog/startButton"));
        Assert.Contains("sound: play BGM (loop True, volume 0.3)", Log);
        Do("click UICanvas/welcomDialog/settingButton");
        Assert.Equal(0.5f, Get<Slider>("UICanvas/settingDialog/effectSlider").value);
        Assert.Equal("English", Get<Dropdown>("UICanvas/settingDialog/languageDropDown").options[1].text);
        Assert.Equal(1, Get<Dropdown>("UICanvas/settingDialog/languageDropDown").value);
    }

    [Fact]
    public void AchievementsShowTheHiddenTextUntilUnlocked()
    {
        NewInstall();
        Do("click UICanvas/welcomDialog/achieveButton");
        // A locked achievement shows its title with placeholder text in place of its description.
        Assert.Contains("UICanvas/achieveDialog/achieveList/Viewport/Content/0/descriptionText: 初阵 / ？？？（尚未获得）", ScreenText);
        Assert.Contains("UICanvas/achieveDialog/achieveList/Viewport/Content/1/descriptionText: 解甲归田 / ？？？（尚未获得）", ScreenText);
    }

    [Fact]
    public void EventPanelShowsTheEventAndTheDayOrNight()
    {
        NewInstall();
        Do("click UICanvas/welcomDialog/startButton");
        Assert.Contains("UICanvas/eventDialog/eventDescriptionText: 县里的小吏念到了你的名字。", ScreenText);
        Assert.Contains(Decisions + "1 [先回家向母亲辞行]", ScreenText);
        Assert.True(Shown("BgCanvas/dayBg"));
        // In the day view the night background, the night camp canvas and the fire animation must
        // all be hidden.
        Assert.False(Shown("BgCanvas/nightBg") || Shown("UICanvas/nightCanvas") || Shown("RootGameObject/fireAnimation"));
        Do("click " + Decisions + "0");
        // Five decision slots are scanned, and Label yields null for each hidden one. After
        // decision 0 of E01, only the single sleep choice is left.
        Assert.Equal(new[] { "睡下" }, Enumerable.Range(0, 5).Select(i => Label(Decisions + i)).Where(label => label != null));
        Assert.True(Shown("BgCanvas/nightBg") && Shown("UICanvas/nightCanvas") && Shown("RootGameObject/fireAnimation") && Shown("RootGameObject/fireLight"));
        Assert.False(Shown("BgCanvas/dayBg"));
    }

    /// <summary>
    /// Returns null when the button is hidden, or else the text of its first Text child, so callers
    /// can filter hidden buttons out.
    /// </summary>
    static string Label(string path) => Shown(path) ? Get<Button>(path).GetComponentInChildren<Text>().text : null;

    [Fact]
    public void AChoiceWithAProcessFillsTheSliderThenShowsTheNextEvent()
    {
        NewInstall();
        Do("click UICanvas/welcomDialog/startButton", "click " + Decisions + "1");
        Assert.Equal("你连夜赶回村里，母亲把一封家书塞进你的行囊……", Get<Text>("UICanvas/eventSlider/eventProcessText").text);
        Assert.Contains("sound: play PRK (loop False", Log);
        // While a process runs, the event button cannot be pressed.
        Assert.False(Get<Button>("UICanvas/eventButton").interactable);
        Do("wait 9");
        Assert.True(Shown("UICanvas/eventSlider"));
        Assert.Equal("E02", EventManager.Instance.curEventId);
        // After wait 9 the event id has already moved to E02 but MRL is still 5. The drop to 4
        // lands only once the slider finishes after wait 2 more, together with the stop of the PRK
        // sound.
        Assert.Equal(5, CurMemo.CurrentPersonInfo.MRL);
        Do("wait 2");
        Assert.False(Shown("UICanvas/eventSlider"));
        Assert.Contains("sound: stop PRK", Log);
        Assert.Equal("路上的营地", Get<Text>("UICanvas/eventDialog/eventTitleText").text);
        Assert.Equal(4, CurMemo.CurrentPersonInfo.MRL);
        Assert.Equal("000013", CurMemo.CurrentApplicationInfo.DON);
        Assert.Equal(new[] { "E02" }, CurMemo.CurrentApplicationInfo.EVT);
        // The record pairs the event title with the chosen decision text, joined by " - ".
        Assert.Equal(new[] { "征召 - 先回家向母亲辞行" }, CurMemo.CurrentApplicationInfo.EVR);
    }

    [Fact]
    public void EventButtonPushesThePanelUpAndPullsItDown()
    {
        NewInstall();
        Do("click UICanvas/welcomDialog/startButton");
        RectTransform panel = Get<RectTransform>("UICanvas/eventDialog");
        RectTransform button = Get<RectTransform>("UICanvas/eventButton");
        // Resting positions are panel y 0 and button y -590; one click plus wait 1 moves them to
        // 610 and 590.
        Assert.Equal((0f, -590f), (panel.localPosition.y, button.localPosition.y));
        Do("click UICanvas/eventButton", "wait 1");
        Assert.Equal((610f, 590f), (panel.localPosition.y, button.localPosition.y));
        Do("click UICanvas/eventButton", "wait 1");
        Assert.Equal((0f, -590f), (panel.localPosition.y, button.localPosition.y));
        // Each toggle plays ESK once, so the two toggles above give a count of 2.
        Assert.Equal(2, Logged("sound: play ESK"));
        // Two clicks before any wait must also settle at the resting positions.
        Do("click UICanvas/eventButton", "click UICanvas/eventButton", "wait 1");
        Assert.Equal((0f, -590f), (panel.localPosition.y, button.localPosition.y));
    }

    [Fact]
    public void AnEventThatEarnsAnAchievementShowsItsTipAndUnlocksIt()
    {
        FirstNight();
        // From the first night, three first-choice clicks reach E06. That event grants the 初阵
        // achievement and shows its tip in the popup.
        Do("click " + Decisions + "0", "click " + Decisions + "0", "click " + Decisions + "0");
        Assert.Equal("E06", EventManager.Instance.curEventId);
        Assert.Equal("获得成就：初阵！", Get<Text>("UICanvas/generalPopModal/modalText").text);
        Do("click UICanvas/generalPopModal/otherEnsureButton");
        Assert.False(Shown("UICanvas/generalPopModal"));
        // The unlock persists: after Restart the first row shows its real description, and the
        // second stays locked.
        Restart();
        Do("click UICanvas/welcomDialog/achieveButton");
        Assert.Contains("Content/0/descriptionText: 初阵 / 第一次上阵，活了下来。", ScreenText);
        Assert.Contains("Content/1/descriptionText: 解甲归田 / ？？？（尚未获得）", ScreenText);
    }

    [Fact]
    public void NightCampButtonsOpenTheirDialogsAndAskBeforeLeaving()
    {
        FirstNight();
        // Each button and dialog pair is opened and closed twice, so reopening after a close is
        // covered. Closing must add exactly one CLK1 sound.
        foreach ((string button, string dialog) in new[] { ("person", "personValueDialog"), ("object", "objectValueDialog"), ("filre", "eventRecordValueDialog") })
            for (int time = 0; time < 2; time++)
            {
                Do("click UICanvas/nightCanvas/" + button + "Button");
                Assert.True(Shown("UICanvas/" + dialog));
                int clicks = Logged("sound: play CLK1");
                Do("click UICanvas/" + dialog + "/closeButton");
                Assert.False(Shown("UICanvas/" + dialog));
                Assert.Equal(clicks + 1, Logged("sound: play CLK1"));
            }
        Do("click UICanvas/nightCanvas/newsButton");
        Assert.True(Shown("UICanvas/newsTalkingDialog"));
        Do("click UICanvas/nightCanvas/memoButton");
        Assert.True(Shown("UICanvas/memoDialog") && Shown("UICanvas/memoBg"));
        // The memo dialog replaces the whole night view, including the fire light, and closing it
        // must bring all three back.
        Assert.False(Shown("UICanvas/nightCanvas") || Shown("BgCanvas/nightBg") || Shown("RootGameObject/fireLight"));
        Do("click UICanvas/memoDialog/closeButton");
        Assert.True(Shown("UICanvas/nightCanvas") && Shown("BgCanvas/nightBg") && Shown("RootGameObject/fireLight"));

        Do("click UICanvas/nightCanvas/adverTreasureButton");
        // Leaving for the ad asks for confirmation first; cancelling it must keep the night camp
        // usable.
        Assert.Equal(T("000054"), Get<Text>("UICanvas/generalPopModal/modalText").text);
        Do("click UICanvas/generalPopModal/cancelButton", "click UICanvas/nightCanvas/preSceneButton");
        Assert.Equal(T("000017"), Get<Text>("UICanvas/generalPopModal/modalText").text);
        Do("click UICanvas/generalPopModal/cancelButton");
        // Cancelling the leave question keeps the game scene, with the event dialog still shown.
        Assert.True(Shown("UICanvas/eventDialog"));
        Do("click UICanvas/nightCanvas/preSceneButton", "click UICanvas/generalPopModal/ensureButton");
        Assert.True(Shown("UICanvas/welcomDialog"));
        // Confirming preSceneButton returns to the welcome dialog and sets curScene back to 0.
        Assert.Equal(0, ValueManager.Instance.curScene);
    }

    [Fact]
    public void PersonValuesShowTextsNumbersAndMoney()
    {
        FirstNight();
        Do("click UICanvas/nightCanvas/personButton");
        // The text is read once, since nothing on the dialog changes between the asserts.
        string rows = ScreenText;
        Assert.Contains("personValueDialog/valueList/Viewport/Content/0/leftText: 身份", rows);
        Assert.Contains("personValueDialog/valueList/Viewport/Content/0/rightText: 士卒", rows);
        Assert.Contains("personValueDialog/valueList/Viewport/Content/7/rightText: 4", rows);
        // The last of the nine rows shows money as gold, silver and copper, separated by two
        // spaces.
        Assert.Contains("personValueDialog/valueList/Viewport/Content/8/rightText: 0金  1银  30铜", rows);
        Assert.Equal(9, ConsolePlayer.Find("UICanvas/personValueDialog/valueList/Viewport/Content").transform.childCount);
    }

    [Fact]
    public void InventoryEquipsTakesOffUsesAndSells()
    {
        const string Rows = "UICanvas/objectValueDialog/valueList/Viewport/Content/";
        FirstNight();
        Do("click UICanvas/nightCanvas/objectButton", "click " + Rows + "0/coverButton");
        // Equipping row 0 raises STR to 13 and shows a confirmation tip.
        Assert.Equal((13, "已装备。"), (CurMemo.CurrentPersonInfo.STR, Get<Text>("UICanvas/generalPopModal/modalText").text));
        // An equipped item offers take-off (loadButton) and hides its sell button.
        Assert.True(Shown(Rows + "0/loadButton") && !Shown(Rows + "0/deleteButton"));
        Do("click " + Rows + "1/coverButton");
        Assert.Equal(12, CurMemo.CurrentPersonInfo.STR);
        // Equipping row 1 takes row 0 off: STR becomes 12 and the first two OJS flags read false,
        // true.
        Assert.Equal(new[] { "false", "true" }, CurMemo.CurrentPersonInfo.OJS.Take(2));
        Do("click " + Rows + "2/coverButton", "click " + Rows + "3/coverButton");
        // Rows 2 and 3 work the same way: equipping row 3 replaces row 2 and leaves HP at 25.
        // Taking row 3 off drops HP to 20, and using row 4 raises it to 30.
        Assert.Equal(25, CurMemo.CurrentPersonInfo.HP);
        Assert.Equal(new[] { "false", "true" }, CurMemo.CurrentPersonInfo.OJS.Skip(2).Take(2));
        Do("click " + Rows + "3/loadButton");
        Assert.Equal((20, "已卸下。"), (CurMemo.CurrentPersonInfo.HP, Get<Text>("UICanvas/generalPopModal/modalText").text));
        Do("click " + Rows + "4/coverButton");
        Assert.Equal((30, "已使用。"), (CurMemo.CurrentPersonInfo.HP, Get<Text>("UICanvas/generalPopModal/modalText").text));
        Do("click " + Rows + "0/deleteButton");
        // Selling row 0 takes Silver from the 1 held on the first night to 5, and removes that
        // item from OBJ.
        Assert.Equal((5, "已出售。"), (CurMemo.CurrentPersonInfo.Silver, Get<Text>("UICanvas/generalPopModal/modalText").text));
        Assert.Equal(new[] { "O002", "O003", "O003", "O005" }, CurMemo.CurrentPersonInfo.OBJ);
        // After the sale, row 3 holds an item that can be neither used nor sold; its description
        // gives the reason.
        Assert.False(Shown(Rows + "3/coverButton") || Shown(Rows + "3/deleteButton"));
        Assert.Equal("家书 / 母亲托人写的信，舍不得卖。", Get<Text>(Rows + "3/descriptionText").text.Replace("\n", " / "));
    }

    [Fact]
    public void NewsTellsFourParagraphsThatDependOnTheMarch()
    {
        FirstNight();
        // Opens the news dialog, reads talkingText and presses next four times, then requires the
        // dialog to have closed after the fourth paragraph.
        string[] Paragraphs()
        {
            Do("click UICanvas/nightCanvas/newsButton");
            string[] seen = Enumerable.Range(0, 4).Select(i => { string text = Get<Text>("UICanvas/newsTalkingDialog/talkingText").text; Do("click UICanvas/newsTalkingDialog/nextButton"); return text; }).ToArray();
            Assert.False(Shown("UICanvas/newsTalkingDialog"));
            return seen;
        }
        Assert.Equal(new[] { T("000037"), "今天是 秦 元年 正月 初一", "统领我们的是 李将军", "我们是 北路军 效命于 秦" }, Paragraphs());
        // Setting ISM directly on the current memo changes only the last two paragraphs; the date
        // line stays the same.
        CurMemo.CurrentApplicationInfo.ISM = "true";
        Assert.Equal(new[] { T("000037"), "今天是 秦 元年 正月 初一", T("000032"), T("000034") }, Paragraphs());
    }

    [Fact]
    public void CampfireRecordsListOneRowPerEvent()
    {
        FirstNight();
        // The records list one row per resolved event, in order, including E01 and E02 from before
        // the first night.
        Do("click " + Decisions + "0", "click " + Decisions + "1", "click UICanvas/nightCanvas/filreButton");
        Assert.Contains("eventRecordValueDialog/valueList/Viewport/Content/0/valueText: 征召 - 随队出发", ScreenText);
        Assert.Contains("eventRecordValueDialog/valueList/Viewport/Content/1/valueText: 路上的营地 - 睡下", ScreenText);
        Assert.Contains("eventRecordValueDialog/valueList/Viewport/Content/2/valueText: 操练 - 偷懒", ScreenText);
    }

    [Fact]
    public void NightMemoirsSaveOverwriteLoadAndDelete()
    {
        FirstNight();
        Do("click UICanvas/nightCanvas/memoButton", "click " + Memos + "0/preserveButton");
        // A saved slot in the night view offers cover, which overwrites it with the current state.
        Assert.True(Shown(Memos + "0/rightPart/coverButton"));
        AssertRowFitsItsCell(Memos + "0/");
        Do("click UICanvas/memoDialog/closeButton", "click " + Decisions + "0", "click " + Decisions + "0", "click UICanvas/nightCanvas/memoButton");
        Assert.Contains(Memos + "0/descriptionText: 秦元年正月初一 /", ScreenText);
        Do("click " + Memos + "0/rightPart/coverButton");
        // After two more decisions the overwrite moves the saved date from day one to day two.
        Assert.Contains(Memos + "0/descriptionText: 秦元年正月初二 /", ScreenText);
        Do("click UICanvas/memoDialog/closeButton", "click " + Decisions + "0", "click " + Decisions + "0");
        Assert.Equal("E07", EventManager.Instance.curEventId);
        Do("click UICanvas/nightCanvas/memoButton", "click " + Memos + "0/rightPart/loadButton");
        // Loading slot 0 from E07 returns to E04, the event at the time of the overwrite, not the
        // first save.
        Assert.Equal("E04", EventManager.Instance.curEventId);
        Assert.Equal("受赏", Get<Text>("UICanvas/eventDialog/eventTitleText").text);
        Do("click UICanvas/nightCanvas/memoButton", "click " + Memos + "0/rightPart/deleteButton");
        Assert.True(Shown(Memos + "0/preserveButton"));
        // A deleted slot reports id "-1" in its summary and offers preserve again.
        Assert.Equal("-1", PersistenceManager.Instance.getMemoSummary()[0]["id"]);
    }

    static void AssertRowFitsItsCell(string row)
    {
        // Both parts of a memo row must be no taller than the grid cell height, so that a row
        // cannot spill into its neighbour.
        float cell = Get<GridLayoutGroup>(Memos.TrimEnd('/')).cellSize.y;
        Assert.All(new[] { "rightPart", "descriptionText" }, part => Assert.True(Get<RectTransform>(row + part).rect.height <= cell));
    }

    [Fact]
    public void AdTreasureGivesItsRewardOnceWatched()
    {
        FirstNight();
        Do("click UICanvas/nightCanvas/adverTreasureButton", "click UICanvas/generalPopModal/ensureButton");
        // Silver stays at 1 right after confirming, and the 5 silver arrives only after wait 2,
        // together with the tip.
        Assert.Equal(1, CurMemo.CurrentPersonInfo.Silver);
        Do("wait 2");
        Assert.Equal(6, CurMemo.CurrentPersonInfo.Silver);
        Assert.Equal("你得到了5银", Get<Text>("UICanvas/generalPopModal/modalText").text);
        Do("click UICanvas/generalPopModal/otherEnsureButton", "wait 3");
        // A further wait 3 after dismissing the tip leaves Silver at 6, so the reward is given
        // once.
        Assert.Equal(6, CurMemo.CurrentPersonInfo.Silver);
    }

    [Fact]
    public void TheEndShowsTheAuthorAndRestartsAtTheWelcomeScreen()
    {
        FirstNight();
        // Five more first-choice clicks from the first night reach the ending, which shows the
        // author text.
        Do("click " + Decisions + "0", "click " + Decisions + "0", "click " + Decisions + "0", "click " + Decisions + "0", "click " + Decisions + "0");
        Assert.Equal(T("000049"), Get<Text>("UICanvas/authorText").text);
        Do("click UICanvas/restartButton");
        Assert.Equal(0, ValueManager.Instance.curScene);
        Do("click UICanvas/welcomDialog/startButton");
        // Starting again after the restart button begins a new game at the first event title.
        Assert.Equal("征召", Get<Text>("UICanvas/eventDialog/eventTitleText").text);
    }

    [Fact]
    public void PopupsAskTellAndScale()
    {
        NewInstall();
        Do("click UICanvas/welcomDialog/startButton");
        // Unity's GameObject.Find returns only active objects, and the popup starts hidden, so it
        // is reached with Transform.Find under the active canvas.
        GeneralPopModal popup = GameObject.Find("UICanvas").transform.Find("generalPopModal").GetComponent<GeneralPopModal>();
        int answers = 0;
        // The callback counts only yes answers; cancel must add nothing and close the popup.
        popup.showAskingPopModal("?", yes => answers += yes ? 1 : 0);
        Assert.True(Shown("UICanvas/generalPopModal/ensureButton") && Shown("UICanvas/generalPopModal/cancelButton"));
        Assert.False(Shown("UICanvas/generalPopModal/otherEnsureButton"));
        Do("click UICanvas/generalPopModal/cancelButton");
        Assert.False(answers > 0 || Shown("UICanvas/generalPopModal"));
        popup.showAskingPopModal("?", yes => answers += yes ? 1 : 0);
        Do("click UICanvas/generalPopModal/ensureButton");
        Assert.Equal(1, answers);
        Assert.False(Shown("UICanvas/generalPopModal"));
        popup.showTipsPopModal("!");
        Assert.Equal("!", Get<Text>("UICanvas/generalPopModal/modalText").text);
        // A tips popup hides the ask buttons and is dismissed with otherEnsureButton alone.
        Assert.False(Shown("UICanvas/generalPopModal/ensureButton"));
        Do("click UICanvas/generalPopModal/otherEnsureButton");
        Assert.False(Shown("UICanvas/generalPopModal"));
        RectTransform rect = popup.GetComponent<RectTransform>();
        // The factor scales the current size, not a fixed base: 2 gives 1000 by 600, and 0.5 then
        // halves that to 500 by 300. A fixed base could not give both results.
        popup.magniOrmini(2);
        Assert.Equal((1000f, 600f), (rect.rect.width, rect.rect.height));
        popup.magniOrmini(0.5f);
        Assert.Equal((500f, 300f), (rect.rect.width, rect.rect.height));
    }
}
