/*
 * Constructing it loads TaskInvi.csv lines through StreamTool into QuestCsvSave.invitationcontent.
 */
using Game.Tool;
public class ReadInvitationTaskCsv  {

    public ReadInvitationTaskCsv()
    {
        QuestCsvSave.invitationcontent = StreamTool.LoadStreamingText("TaskInvi.csv");

    }

}
