/*
 * These tests drive the hub's mailbox through the shared Play helpers, which click and read UI
 * objects by hierarchy path, and then check the results on the server's player record. The first
 * test claims a mail's attachments and then proves a second claim is refused, both in the UI and
 * by calling the server directly. The second test deletes one mail from its detail view and the
 * other with a tick and the batch delete button.
 */
using System.Text.Json.Nodes;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The mailbox: reading a mail and claiming its attachments, deleting mail.
/// </summary>
public class MailTests
{
    const string Box = HubTests.Panels + "MailBoxPlane(Clone)/";
    const string Mails = Box + "Panel/Scroll/Content/";

    [Fact]
    public void TheWelcomeMailsAttachmentsAreClaimedOnce()
    {
        HubTests.ToHub();
        // The red dot is waited for before the mailbox opens, so the test knows the hub's unread
        // check has finished.
        Assert.True(Play.Until(() => Play.Shown(HubTests.Menu + "Mail/RedPoint")));
        Play.Click(HubTests.Menu + "Mail");
        Play.Sees("Welcome to the season");
        Assert.True(Play.Shown(Mails + "#0/Unclaimed"));
        Play.Click(Mails + "#0/Check");
        Play.Sees("The ballrooms are open.");
        Play.Sees("X1000");
        Play.Sees("X50");
        Play.Click(Mails + "#0/Detail/Claim");
        GameServer.Player p = Play.Player;
        // The claim grants the 1000 coins and 50 diamonds shown above, so the starting 5000 and
        // 100 become 6000 and 150.
        Assert.True(Play.Until(() => p.coin == 6000 && p.diamond == 150));
        // The unclaimed badge must still exist but be hidden, so this fails if the row is only
        // rebuilt late or removed.
        Assert.True(Play.Until(() => Play.Find(Mails + "#0/Unclaimed") != null && !Play.Shown(Mails + "#0/Unclaimed")));
        Assert.False(Play.Find(Mails + "#0/Detail/Claim").GetComponent<Button>().interactable);
        // The server is called directly with the same mail id, so the refusal does not depend on
        // the disabled button; it answers 62001, and the coins stay at 6000.
        JsonNode again = JsonNode.Parse(Play.Server.Handle("read_mail", "{\"uid\":\"" + p.uid + "\",\"mail_id\":\"1\"}", p.token));
        Assert.Equal(62001, (int)again["result"]);
        Assert.Equal(6000, p.coin);
        // another window opens: the hub asks for its red dots again
        Play.Click(HubTests.Menu + "Task");
        Assert.True(Play.Until(() => !Play.Shown(HubTests.Menu + "Mail/RedPoint")));
    }

    [Fact]
    public void MailIsDeletedOneByOneOrTicked()
    {
        HubTests.ToHub();
        Play.Click(HubTests.Menu + "Mail");
        Play.Sees("A note from Mira");
        // A mail without attachments puts a Delete label on the same Claim button, and deleting
        // asks for confirmation first.
        Play.Click(Mails + "#1/Check");
        Play.Sees("Visit the wardrobe before your first party.");
        Play.Sees("Delete");
        Play.Click(Mails + "#1/Detail/Claim");
        Play.Click(Box + "Panel/Confirm/OK");
        // After the first delete one mail remains, so the welcome mail is now at row #0 for the
        // tick.
        Assert.True(Play.Until(() => Play.Player.mails.Count == 1));
        Assert.True(Play.Until(() => !Play.Screen().Contains("A note from Mira")));
        Play.Click(Mails + "#0/Tick");
        Play.Click(Box + "Panel/Delete");
        Assert.True(Play.Until(() => Play.Player.mails.Count == 0));
        Assert.DoesNotContain("Welcome to the season", Play.Screen());
    }
}
