/*
 * Pairs an int id with a Unity Button, and PanelEnum fixes three panels at 0–2.
 */
using System;
using UnityEngine.UI;

[Serializable]
public struct MenuStruct
{
    public int MSid;
    public Button MSmenuBtm;
}

public enum PanelEnum
{
    MianEnum = 0,
    DressEnum = 1,
    MatchEnum = 2,
}
