/*
 * Exercises level goal counters: a manager holds an array of hints, each with an id and an amount,
 * and decreaseHints sends the manager's _id and _amount to every hint, and only matching, active
 * hints go down. Tests build hints under a manager and run one frame so the start-up checks
 * happen. They then set fields, call methods directly and advance the host clock to watch the
 * punch tween. A last test checks that the goal spawner places its prefab clone.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Job 27: the level goals (Hint, HintsManager, HintController, ZenlenixDTween).</summary>
public class GoalTests : SceneTest
{
    // Ids no level file uses, so hints left subscribed by other tests' scenes never match.
    static Hint MakeHint(HintsManager manager, int id, int amount)
    {
        var h = Make<Hint>("Hint" + id, manager.transform);
        h.m_id = id;
        h.m_amount = amount;
        h.m_icon = Make<Image>("Icon", h.transform);
        h.m_amountText = Make<Text>("Amount", h.transform);
        h.m_achievedIcon = Make<Image>("Done", h.transform);
        h._punch = new Vector3(0.2f, 0.2f, 0.2f);
        h._vibrato = 3;
        h._elasticity = 1f;
        return h;
    }

    static HintsManager Manager(params (int id, int amount)[] goals)
    {
        var m = Make<HintsManager>("Hints");
        // Each hint becomes a child of the manager in the order of the tuples, so index 0 is the
        // first goal.
        m.m_hintsArray = Array.ConvertAll(goals, g => MakeHint(m, g.id, g.amount));
        return m;
    }

    [Fact]
    public void BroadcastDecreasesTheMatchingHintUntilItIsAchievedWithAPunch()
    {
        var m = Manager((15, 3), (20, 2));
        Host.Frame();
        Hint ball = m.m_hintsArray[0], safe = m.m_hintsArray[1];
        ball.set(15, 3);
        safe.set(20, 2);
        Assert.Equal("GUI_Hints/UI_ball_01", ball.m_icon.sprite.name);
        Assert.False(ball.m_achievedIcon.gameObject.activeSelf);

        m._id = 15;
        m._amount = 1;
        // Only id 15 matches, so ball goes from 3 to 2 while safe keeps its 2.
        m.decreaseHints();
        Assert.Equal("2", ball.m_amountText.text);
        Assert.Equal("2", safe.m_amountText.text);
        Host.Run(0.3f);

        m._amount = 5;
        // Asking for 5 with 2 left stops at 0 instead of going negative, and marks the hint
        // achieved.
        m.decreaseHints();
        Assert.Equal(0, ball.m_amount);
        Assert.True(ball.m_achieved);
        Assert.True(ball.m_achievedIcon.gameObject.activeSelf);
        Assert.False(ball.m_amountText.gameObject.activeSelf);
        Host.Run(0.1f);
        // Part-way through the punch the scale is off one; by 0.35 s it has settled back to
        // exactly one.
        Assert.NotEqual(Vector3.one, ball.transform.localScale);
        Host.Run(0.25f);
        Assert.Equal(Vector3.one, ball.transform.localScale);
        Assert.False(m.allHintsAchieved());

        m._id = 20;
        m._amount = 2;
        m.decreaseHints();
        Assert.True(m.allHintsAchieved());
    }

    [Fact]
    public void HiddenHintsIgnoreBroadcastsAndHintsWithoutAGoalHideThemselves()
    {
        var m = Manager((22, 4), (23, 0));
        var bad = MakeHint(m, 25, 3);
        Host.Frame();
        Hint arrows = m.m_hintsArray[0];
        // A goal with amount 0 hides itself during the first frame.
        Assert.False(m.m_hintsArray[1].gameObject.activeSelf);
        bad.set(999, 3);
        Assert.False(bad.gameObject.activeSelf);

        arrows.gameObject.SetActive(false);
        m._id = 22;
        m._amount = 1;
        m.decreaseHints();
        Assert.Equal(4, arrows.m_amount);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void DuplicateIdsAreRefusedAtStartOnlyAmongActiveHintsAndTheFrameGoesOn(bool bothActive)
    {
        var m = Manager((22, 4), (22, 2));
        m.m_hintsArray[1].gameObject.SetActive(bothActive);
        var next = Set(Make<HintController>("Goal"), "hintPrefab", new GameObject("HintPrefab"));
        Host.Frame();
        // The duplicate id shows up as a logged exception, not a thrown one, which is why the
        // controller below still gets its child.
        Assert.Equal(bothActive ? 1 : 0, Host.Logs.FindAll(l => l.StartsWith("Error: ArgumentException")).Count);
        Assert.Equal(bothActive, !m.idHintsDifferent());
        Assert.Equal(1, next.transform.childCount);
    }

    [Fact]
    public void HintControllerPlacesItsHintAsAChildAtItsPosition()
    {
        var prefab = new GameObject("HintPrefab");
        prefab.SetActive(false);
        var c = Make<HintController>("Goal");
        c.transform.position = new Vector3(3, 4, 0);
        Set(c, "hintPrefab", prefab);
        Host.Frame();
        var hint = c.transform.GetChild(0);
        Assert.Equal(1, c.transform.childCount);
        Assert.Equal("HintPrefab(Clone)", hint.name);
        Assert.Equal(new Vector3(3, 4, 0), hint.position);
    }
}
