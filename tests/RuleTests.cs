/*
 * Checks the story rules by calling the managers directly instead of clicking. Each test starts on
 * a fresh data folder through Game, and the event tests set the current event by hand. The last
 * test reads the StreamingAssets language, config and event files themselves.
 */
using AcientSoldier.Manager;
using AcientSoldier.Utils;
using LitJson;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using static Game;

/// <summary>The rules of the story that the jobs rest on, through the managers that the scripts call.</summary>
public class RuleTests
{
    /// <summary>
    /// The memo is set up before initEvent, and only then is the event moved to eventId; the
    /// returned manager is the shared instance, reset for each test by NewInstall's restart.
    /// </summary>
    static EventManager NewGameAt(string eventId)
    {
        NewInstall();
        ValueManager.Instance.newGameInitGameValue();
        EventManager.Instance.initEvent();
        EventManager.Instance.curEventId = eventId;
        return EventManager.Instance;
    }

    [Fact]
    public void TheNextEventIsTheChoicesOrWithoutChoicesTheEventsOwn()
    {
        EventManager events = NewGameAt("E03");
        events.curSelectedDecisionId = "D04";
        Assert.False(events.isHasProcess());
        // D04 names E05 as the next event. E05 has no choices, so the following step falls back to
        // the event's own next event, E06.
        events.getNextEvent();
        Assert.Equal("E05", events.curEventId);
        Assert.False(events.isHasDecision());
        events.getNextEvent();
        Assert.Equal("E06", events.curEventId);
        events.curSelectedDecisionId = "D02";
        Assert.True(events.isHasProcess());
    }

    [Fact]
    public void NightTurnsToTheNextDayAndTheDateRollsOverByTheTables()
    {
        EventManager events = NewGameAt("E01");
        Memo.ApplicationInfo application = CurMemo.CurrentApplicationInfo;
        (string, string, string, string) DayAfterNight(string year, string month, string day)
        {
            application.DAT = new DateInGame("000100", year, month, day);
            // The first call sets DON to 000013 and leaves the day as it was; only the second
            // call, which sets it to 000012, moves the date on.
            events.computeDayOrNightAndComputeDate();
            Assert.Equal(("000013", day), (application.DON, application.DAT.dayName));
            events.computeDayOrNightAndComputeDate();
            return (application.DON, application.DAT.yearName, application.DAT.monthName, application.DAT.dayName);
        }
        // Year, month and day count from 0: day 29 ends month 3, month 11 ends the year, and after
        // year 2 the year wraps back to 0.
        Assert.Equal(("000012", "0", "0", "1"), DayAfterNight("0", "0", "0"));
        Assert.Equal(("000012", "0", "4", "0"), DayAfterNight("0", "3", "29"));
        Assert.Equal(("000012", "2", "0", "0"), DayAfterNight("1", "11", "29"));
        Assert.Equal(("000012", "0", "0", "0"), DayAfterNight("2", "11", "29"));
    }

    [Fact]
    public void AnAchievementIsEarnedOnlyOnceEvenAfterARestart()
    {
        EventManager events = NewGameAt("E05");
        // When nothing is earned, the answer is the text null rather than a null reference.
        Assert.Equal("null", events.judgeAchievement());
        events.curEventId = "E06";
        Assert.Equal("初阵", events.judgeAchievement());
        Assert.Equal("null", events.judgeAchievement());
        Restart();
        ValueManager.Instance.newGameInitGameValue();
        EventManager.Instance.curEventId = "E06";
        // The achievement counts as already earned because that record outlives a restart on the
        // same data folder.
        Assert.Equal("null", EventManager.Instance.judgeAchievement());
    }

    [Fact]
    public void EffectsAddToAndTakeFromTheNamedValues()
    {
        NewGameAt("E01");
        StringToOperation operation = new StringToOperation(ValueManager.Instance);
        // The start memo gives STR 10, HP 20 and Copper 30, so these effects leave 13, 8 and 125,
        // with both Copper changes applied in turn.
        operation.executeEffectStringList(new List<string> { "STR+3", "HP-12", "Copper+100", "Copper-5" });
        Assert.Equal(("13", "8", "125"), (operation.getStringPropertyValue("STR"), operation.getStringPropertyValue("HP"), operation.getStringPropertyValue("Copper")));
        Assert.Equal("000214", operation.getStringPropertyValue("HRT"));
    }

    [Fact]
    public void BothLanguagesHaveTheSameIdsAndATextForEveryIdThatTheDataNames()
    {
        string[] Ids(string language) => JsonMapper.ToObject(File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "Language", language + ".json"))).Keys.ToArray();
        // The key arrays are compared in order, so both files must list the same ids in the same
        // sequence.
        Assert.Equal(Ids("简体中文"), Ids("English"));
        IEnumerable<string> named = new[] { "config.json", "events.json" }
            .SelectMany(file => Regex.Matches(File.ReadAllText(Path.Combine(Application.streamingAssetsPath, file)), "\"(\\d{6,7})\"").Select(match => match.Groups[1].Value));
        Assert.Empty(named.Except(Ids("English")));
    }
}
