using System;
using GameServer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The task screens: the task list and its tabs, the task giver, accepting, handing
/// in, giving up, the counters a dialog moves and the tasks handed in.
/// </summary>
public class TaskTests
{
    const string Plane = HubTests.Panels + "Task_Plane(Clone)/";
    const string List = Plane + "Scroll/Content";
    const string Dialog = HubTests.Panels + "Dialogs_Task_Plane(Clone)/";
    const string Giver = "ForeCanvas/UI_MainMenu_View_Foreground/TaskAccpet/";

    /// <summary>
    /// The hub, then its task button.
    /// </summary>
    static Player Tasks(Action<Player> setup = null)
    {
        Player p = HubTests.ToHub(setup);
        Play.Click(HubTests.Menu + "Task");
        return p;
    }

    /// <summary>
    /// The shown card (folded or not) of a task in the list, as the path a person types.
    /// </summary>
    internal static string Card(string name)
    {
        Transform list = Play.Find(List).transform;
        for (int i = 0; i < list.childCount; i++)
        {
            Transform c = list.GetChild(i);
            if (c.gameObject.activeSelf && c.Find("Title").GetComponent<Text>().text.StartsWith(name))
            {
                return List + "/#" + i + (Play.Find(List + "/#" + i + "/Open") != null ? "/Open/" : "/");
            }
        }
        throw new Xunit.Sdk.XunitException(name + " is not listed:\n" + Play.Screen());
    }

    [Fact]
    public void TheTabsListTheAcceptedAndTheRandomTasks()
    {
        Tasks(p => p.tasks["2020201"] = new[] { 1, 0, 0 });
        Play.Sees("Evening Party");
        Play.Sees("In progress");
        Play.Sees("Tasks: 1/5");
        Play.Click(Plane + "Tabs/Random");
        Play.Sees("Ballroom Gossip");
        Play.Sees("Pretty in Pink");
        Play.Sees("Tasks: 2");
        Assert.DoesNotContain("Tower Climber", Play.Screen());
        Play.Click(Card("Pretty in Pink"));
        Play.Sees("Rose Gown and Pink Blouse are pink.");
        Play.Sees("Wear a pink item: 0/1");
    }

    /// <summary>
    /// The story and friendship tasks on offer: the giver shows on the hub; a click opens the story
    /// book at the offered task.
    /// </summary>
    [Fact]
    public void TheTaskGiverOffersTheNextStoryTask()
    {
        HubTests.ToHub();
        Assert.True(Play.Shown(Giver + "TaskPush"));
        Play.Click(Giver + "TaskPush");
        Play.Sees("A New Face");
        Play.Click("ForeCanvas/ForeLayer/TaskLayer/TaskViewBackGround(Clone)/Story/Scroll/Content/Story(Clone)/Current/Open");
        Play.Sees("Julian wants to see you at the garden party.");
        Play.Click(Giver + "Details/Accept");
        Play.Sees("Ah, the new face everyone whispers about.");
        Assert.True(Play.Until(() => Play.Player.tasks.ContainsKey("2020101")));
        Play.Click(Dialog + "Words/Next");
        Play.Click(Dialog + "Words/Next");
        Assert.True(Play.Until(() => !Play.Shown(Giver + "TaskPush")));
    }

    [Fact]
    public void AcceptingARandomTaskWhileOneIsInProgressIsRefused()
    {
        Tasks();
        Play.Click(Plane + "Tabs/Random");
        Play.Click(Card("Evening Party"));
        Play.Click(Card("Evening Party") + "Task_Finish");
        Assert.True(Play.Until(() => Play.Player.tasks.ContainsKey("2020201")));
        Play.Click(Card("Pretty in Pink"));
        Play.Click(Card("Pretty in Pink") + "Task_Finish");
        Play.Sees("You already have a task in progress.");
        Assert.Single(Play.Player.tasks);
    }

    /// <summary>
    /// The receive dialog of Ballroom Gossip moves its counter on its second line.
    /// </summary>
    [Fact]
    public void ADialogMovesTheTaskCounter()
    {
        Tasks();
        Play.Click(Plane + "Tabs/Random");
        Play.Click(Card("Ballroom Gossip"));
        Play.Click(Card("Ballroom Gossip") + "Task_Finish");
        Play.Sees("Have you heard?");
        Assert.Equal(0, Play.Player.tasks["2020204"][0]);
        Play.Click(Dialog + "Words/Next");
        Play.Sees("They say she dances like a breeze.");
        Assert.True(Play.Until(() => Play.Player.tasks["2020204"][0] == 1));
        Play.Click(Dialog + "Words/Next");
        Play.Click(Plane + "Tabs/Accepted");
        Play.Sees("Ready to hand in");
    }

    [Fact]
    public void HandingInGivesTheRewardsAndTheExpOfTheTask()
    {
        HubTests.ToHub(p => p.tasks["2020204"] = new[] { 1, 0, 0 });
        Assert.True(Play.Until(() => Play.Shown(HubTests.Menu + "Task/RedPoint")));
        Play.Click(HubTests.Menu + "Task");
        Play.Click(Card("Ballroom Gossip"));
        Play.Click(Card("Ballroom Gossip") + "Task_Finish");
        Play.Sees(" + 120");
        Play.Sees(" + 200");
        Play.Sees("Reached Lv.2!");
        Player p = Play.Player;
        Assert.Equal(2, p.level);
        Assert.Equal(5200, p.coin);
        Assert.Equal(120, p.diamond);
        Assert.True(p.complete_tasks.ContainsKey("2020204"));
        Assert.Empty(p.tasks);
        Play.Click(Plane + "Task_Finish(Clone)/Level_Up(Clone)/Close", 100);
        Play.Click(Plane + "Task_Finish(Clone)/Next");
        Play.Sees("x 20");
        Play.Click(Plane + "Loots_Materia(Clone)");
        Play.Sees("x 30");
        Play.Click(Plane + "Loots_Materia(Clone)");
        Play.Sees("Tasks: 0/5");
        Play.Click(Plane + "Close");
        Play.Sees("PlayerInfo/Coin  \"5200\"");
    }

    /// <summary>
    /// A tap on Next while the exp bar still fills skips it: the level-up shows the level reached.
    /// </summary>
    [Fact]
    public void SkippingTheExpBarShowsTheLevelReached()
    {
        Tasks(p => p.tasks["2020204"] = new[] { 1, 0, 0 });
        Play.Click(Card("Ballroom Gossip"));
        Host.Step(1);
        Host.Click(Card("Ballroom Gossip") + "Task_Finish");
        Assert.True(Play.Until(() => Play.Shown(Plane + "Task_Finish(Clone)/Next")));
        Host.Click(Plane + "Task_Finish(Clone)/Next");
        Play.Sees("Reached Lv.2!");
    }

    [Fact]
    public void GivingUpATaskRemovesIt()
    {
        Tasks(p => p.tasks["2020201"] = new[] { 0, 0, 0 });
        Play.Click(Card("Evening Party"));
        Play.Click(Card("Evening Party") + "Abandon");
        Play.Sees("Abandon the task Evening Party?");
        Play.Click(Plane + "Shop_Refresh_Prompt(Clone)/#1/#3");
        Assert.True(Play.Until(() => Play.Player.tasks.Count == 0));
    }

    /// <summary>
    /// The story book counts each NPC's tasks handed in (get_complete_task_list) and shows their text;
    /// a click on it lists the task's dialogs (QuestBook.csv), each replayed on a click.
    /// </summary>
    [Fact]
    public void TheStoryBookShowsTheTasksHandedIn()
    {
        HubTests.ToHub(p => { p.complete_tasks["2020151"] = DateTime.Today; p.tasks["2020101"] = new[] { 0, 0, 0 }; p.level = 3; });
        Play.Click(Giver + "TaskBook");
        string book = "ForeCanvas/ForeLayer/TaskLayer/TaskViewBackGround(Clone)/";
        Play.Sees("Yann");
        Assert.Equal("1", Play.Find(book + "Npcs/List/#0/Done").GetComponent<Text>().text);
        Assert.Equal("0", Play.Find(book + "Npcs/List/#1/Done").GetComponent<Text>().text);
        Play.Click(book + "Npcs/List/#0");
        Play.Sees("You brought Yann his silk.");
        Play.Click(book + "NpcStory/Scroll/Content/Story(Clone)/Text");
        string dialogs = "ForeCanvas/ForeLayer/TaskLayer/DTView(Clone)/";
        Play.Sees("Story 2");
        Play.Click(dialogs + "List/#1/Back/Dialog");
        Play.Sees("Silk thread! You have saved my week.");
        Play.Click(Dialog + "Words/Next");
        Play.Click(dialogs + "Close");
        Assert.False(Play.Shown(dialogs));
        // a story task held and a friendship task on offer: a chapter opens
        Play.Click(book + "Chapters/List/#0");
        Play.Sees("You went to your first tea party.");
    }

    /// <summary>
    /// A friendship task chosen at the giver: the story book still counts the chapter of the story
    /// task held and opens it.
    /// </summary>
    [Fact]
    public void AFriendshipTaskChosenAtTheGiverLeavesTheChapters()
    {
        HubTests.ToHub(p => { p.complete_tasks["2020101"] = DateTime.Today; p.tasks["2020102"] = new[] { 0, 0, 0 }; p.level = 3; });
        string book = "ForeCanvas/ForeLayer/TaskLayer/TaskViewBackGround(Clone)/";
        Play.Click(Giver + "TaskPush");
        Play.Click("ForeCanvas/PartyMainBack/MainMenu_Panle/AcceptThreadBranchLine(Clone)/Friends/#0");
        Play.Sees("Silk for the Artisan");
        Play.Click(book + "Close");
        Play.Click(Giver + "TaskBook");
        Play.Sees("Chapter Two");
        Assert.Equal("1", Play.Find(book + "Chapters/List/#1/Done").GetComponent<Text>().text);
        Play.Click(book + "Chapters/List/#1");
        Play.Sees("You met Julian at the tea party.");
    }
}
