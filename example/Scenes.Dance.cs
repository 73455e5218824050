using UnityEngine;

/// <summary>
/// Dancing at a party: what the party scene ("GameDebut", Scenes.Party.cs) holds for
/// the duel.
/// </summary>
public static partial class Scenes
{
    /// <summary>
    /// The rival's stand, which NetRivalNature finds by name when a duel ends in a tie of flowers
    /// and shows its children 1 and 2.
    /// </summary>
    static void DanceRival(Transform main)
    {
        GameObject rival = Host.Make("Object_Rival_1_Entmy", main);
        Host.Make("Stand", rival.transform);
        Host.Make("Tie", rival.transform).SetActive(false);
        Host.Make("TieEffect", rival.transform).SetActive(false);
    }
}
