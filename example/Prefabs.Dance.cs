using Game.Logic.Formula;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Dancing at a party: the dance game and the pieces it makes of Prefab/Debut, the
/// duel's result.
/// </summary>
public static partial class Prefabs
{
    /// <summary>
    /// The dance game in the dance view (Prefab/Talk/Dance_Animation), shown when the dance shown
    /// is over. Dance_Game (DanceController): Points (PointController makes the ten points), Lines
    /// (DanceLineController), Section (DanceEffectController: the section's name), Toggles
    /// (ToggleController: an icon a section), Audio (AudioController), Clearing (ClearingController,
    /// hidden until the results: DanceResult (ResultController), OverView, Score (ScoreView), Button
    /// to close, DebutManage_ScBar_Jump to skip the reveal).
    /// </summary>
    static void DanceGame(Transform parent)
    {
        GameObject game = Host.Make("Dance_Game", parent);
        game.SetActive(false);
        GameObject points = Host.Make("Points", game.transform);
        Host.Set(points.AddComponent<PointController>(), "paseTime", 0.5f);
        Host.Make("Lines", game.transform).AddComponent<DanceLineController>();
        GameObject section = Host.Make("Section", game.transform);
        Host.Make("Text", section.transform).AddComponent<Text>();
        section.AddComponent<DanceEffectController>();
        Host.Make("Toggles", game.transform).AddComponent<ToggleController>();
        GameObject audio = Host.Make("Audio", game.transform);
        foreach (string name in new[] { "LightUp", "Prefect", "Error", "Result", "Scoring", "CountDown" })
        {
            Host.Make(name, audio.transform).AddComponent<AudioSource>();
        }
        Host.Make("CountDown", audio.transform).AddComponent<AudioSource>();
        audio.AddComponent<AudioController>();

        GameObject clearing = Host.Make("Clearing", game.transform);
        clearing.SetActive(false);
        GameObject result = Host.Make("DanceResult", clearing.transform);
        Host.Make("ResultToggles", result.transform);
        Host.Make("ResultLayout", result.transform);
        result.AddComponent<ResultController>();
        Host.Make("OverView/Text", clearing.transform).AddComponent<Text>();
        GameObject score = Host.Make("Score", clearing.transform);
        Host.Make("Heart", score.transform).AddComponent<Image>();
        Host.Make("Number", score.transform).AddComponent<Text>();
        score.AddComponent<ScoreView>();
        GameObject close = Host.Make("Button", clearing.transform);
        close.AddComponent<Image>();
        Host.Make("Text", close.transform).AddComponent<Text>().text = "OK";
        close.AddComponent<Button>();
        close.SetActive(false);
        GameObject skip = Host.Make("DebutManage_ScBar_Jump", clearing.transform);
        Host.Make("Text", skip.transform).AddComponent<Text>().text = "Skip";
        skip.AddComponent<Button>();
        clearing.AddComponent<ClearingController>();
        game.AddComponent<DanceController>();
    }

    /// <summary>
    /// A point of the dance game (DancePoint): On lights it, Right and Error mark it (labelled as
    /// the art would show them); a button to tap it.
    /// </summary>
    [Prefab("Prefab/Debut/DancePoint")]
    static void DancePoint(GameObject go)
    {
        GameObject on = Host.Make("On", go.transform);
        on.AddComponent<Image>();
        on.AddComponent<Text>().text = "lit";
        Host.Make("Right", go.transform).AddComponent<Text>().text = "right";
        Host.Make("Error", go.transform).AddComponent<Text>().text = "wrong";
        go.AddComponent<Button>();
        go.AddComponent<DancePoint>();
    }

    /// <summary>
    /// A line between two points (DanceLineController, OldLineController).
    /// </summary>
    [Prefab("Prefab/Debut/Line")]
    static void DanceLine(GameObject go)
    {
        go.AddComponent<LineRenderer>();
    }

    /// <summary>
    /// A section's icon in the game's row (ToggleController): child 0 DanceToggle (iCon, and its
    /// states, labelled as the art would show them: Normal to come, Highlighted now, Pressed done).
    /// </summary>
    [Prefab("Prefab/Debut/Container")]
    static void DanceContainer(GameObject go)
    {
        DanceToggle(go, "", "now", "done");
    }

    /// <summary>
    /// A section's icon in the results' row (ResultController): Normal undone, Highlighted perfect,
    /// Pressed missed.
    /// </summary>
    [Prefab("Prefab/Debut/iConContainer")]
    static void DanceIconContainer(GameObject go)
    {
        DanceToggle(go, "undone", "perfect", "missed");
    }

    static void DanceToggle(GameObject go, string normal, string highlighted, string pressed)
    {
        GameObject toggle = Host.Make("Toggle", go.transform);
        Host.Make("iCon", toggle.transform).AddComponent<Image>();
        Host.Make("Normal", toggle.transform).AddComponent<Text>().text = normal;
        Host.Make("Highlighted", toggle.transform).AddComponent<Text>().text = highlighted;
        Host.Make("Pressed", toggle.transform).AddComponent<Text>().text = pressed;
        toggle.AddComponent<DanceToggle>();
    }

    /// <summary>
    /// A section's result (ResultView): Perfect, Miss or Undone fades in.
    /// </summary>
    [Prefab("Prefab/Debut/ResultContainer")]
    static void DanceResultContainer(GameObject go)
    {
        foreach (string name in new[] { "Perfect", "Miss", "Undone" })
        {
            Host.Make(name, go.transform).AddComponent<Image>().color = new Color(1, 1, 1, 0);
        }
        go.AddComponent<ResultView>();
    }

    /// <summary>
    /// The duel's result (RivalResultView): the result and its frame, the score, the flowers;
    /// the effects of a win go under child 0's child 4.
    /// </summary>
    [Prefab("Prefab/Talk/Object_Rival_end_plane")]
    static void RivalEndPlane(GameObject go)
    {
        GameObject frame = Host.Make("Frame", go.transform);
        RivalResultView view = go.AddComponent<RivalResultView>();
        view.RRVfail = frame.AddComponent<Image>();
        Host.Set(view, "RRVresult", Host.Make("Result", frame.transform).AddComponent<Image>());
        view.RRVscore = Host.Make("Score", frame.transform).AddComponent<Text>();
        view.RRVflower = Host.Make("Flowers", frame.transform).AddComponent<Text>();
        Host.Make("Title", frame.transform);
        Host.Make("Effects", frame.transform);
    }
}
