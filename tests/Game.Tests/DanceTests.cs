using Game.Logic;
using Game.Logic.Formula;
using GameServer;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Dancing at a party: the duel with a guest and the dance game with one.
/// </summary>
public class DanceTests
{
    const string Main = PartyTests.Main;
    const string Npc = PartyTests.Npc;
    const string Game = Main + "Dance_Animation(Clone)/Dance_Game/";

    /// <summary>
    /// Taps the points of the section now danced (Points/#k is point k+1), once they have lit and
    /// gone out.
    /// </summary>
    static void Tap(params int[] points)
    {
        Assert.True(Play.Until(() => DanceController.Instance.ReadTouch));
        foreach (int point in points)
        {
            Play.Click(Game + "Points/#" + (point - 1), 2);
        }
    }

    /// <summary>
    /// Julian (favour 2) asking for a dance after his hobby won his heart: the dance shown is
    /// skipped, the dance game of his level (the Waltz: Bow 1-8, Turn 2-3-4-5) follows; the Bow
    /// tapped right, the Turn missed at its second point: the results show a perfect Bow, a missed
    /// Turn, a heart; dance_little_game keeps the heart with the party; closing the results his
    /// words after the dance play.
    /// </summary>
    [Fact]
    public void DanceGameWithAGuest()
    {
        PartyTests.ToParty(p => p.npc[4000001] = new NpcFavor { favor_level = 2 });
        Play.Click(Main + "Player_Main_Windows/Stroll");
        Play.Sees("Julian Ashford");
        // He asks for a dance: a chat that wins his heart may end in that at random.
        DanceLogic.Instance.mCurrDanceNpc.NpcDanceDialog.IsDances = true;
        PartyTests.Chat(0, true);
        Assert.True(Play.Shown(Npc + "Dance"));
        Play.Click(Npc + "Dance");
        Play.Sees("Would you dance with me?");
        PartyTests.Words(PartyTests.Talk);
        Play.Click(Main + "Dance_Animation(Clone)/Animation/Dances/Skip");
        Play.Sees("Bow");
        Tap(1, 8);
        Play.Sees("Turn");
        Tap(2, 6);
        Play.Sees("Bow——Turn");
        Play.Sees("+1");
        Assert.True(Play.Shown(Game + "Clearing/DanceResult/ResultToggles/#0/Toggle/Highlighted"));
        Assert.True(Play.Shown(Game + "Clearing/DanceResult/ResultToggles/#1/Toggle/Pressed"));
        Assert.Equal(1, Play.Player.chapter.dance_heart);
        Assert.True(Play.Until(() => Play.Shown(Game + "Clearing/Button")));
        Play.Click(Game + "Clearing/Button");
        Play.Sees("You dance beautifully.");
    }

    /// <summary>
    /// A duel with Lisette (the second guest a stroll meets): her challenge sends fight_with_npc;
    /// in her natures (gorgeous, sexy) the Rose Gown scores 1200 and 0 against her 900 and 700, five
    /// flowers to her seven: the result shows the score and the flowers less one for the loss, which
    /// the party's flowers gain; her words of a loss play, her menu comes back without the duel; the
    /// server counts the duel.
    /// </summary>
    [Fact]
    public void DuelWithAGuest()
    {
        PartyTests.ToParty(p => p.AddCloth(1000131, 1), "Rose Gown", 1000131);
        Play.Click(Main + "Player_Main_Windows/Stroll");
        Play.Sees("Julian Ashford");
        PartyTests.Words(PartyTests.Story);
        Play.Click(Npc + "Leave");
        Play.Click(Main + "Player_Main_Windows/Stroll");
        Play.Sees("Lisette");
        PartyTests.Words(PartyTests.Story);
        Assert.True(Play.Until(() => Play.Shown(Npc + "Duel")));
        int flowers = Play.Player.chapter.party_flower;
        Play.Click(Npc + "Duel");
        Play.Sees("As I thought.");
        Assert.Equal("1200", Play.Find(Main + "Object_Rival_end_plane(Clone)/Frame/Score").GetComponent<Text>().text);
        Assert.Equal(" 4", Play.Find(Main + "Object_Rival_end_plane(Clone)/Frame/Flowers").GetComponent<Text>().text);
        Assert.Equal(flowers + 4, Play.Player.chapter.party_flower);
        Assert.True(Play.Until(() => Play.Find(Main + "Party_Top/Party/Flowers/Number").GetComponent<Text>().text == (flowers + 4).ToString()));
        Assert.Equal(1, Play.Player.chapter.npc[4000050].fight_times);
        PartyTests.Words(PartyTests.Talk);
        Assert.True(Play.Until(() => Play.Shown(Npc + "Leave")));
        Assert.False(Play.Shown(Npc + "Duel"));
        Assert.False(Play.Shown(Main + "Object_Rival_end_plane(Clone)"));
    }
}
