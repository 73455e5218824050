/*
 * Each constructor loads a CSV text through StreamTool into a static QuestCsvSave field:
 * QuestBook.csv into content, rendername.csv into namecontent.
 */
using Game.Tool;


/**
 * 读任务集
 **/
public class ReadQuestCsv {
    public ReadQuestCsv()
    {
        QuestCsvSave.content = StreamTool.LoadStreamingText("QuestBook.csv");
    }



}
/**
 * 读命名集
 */
public class ReadNameCsv {
    public ReadNameCsv()
    {
        QuestCsvSave.namecontent = StreamTool.LoadStreamingText("rendername.csv");
    }
}
