/*
 * Pairs a string ID with a Sprite, and lists UI style and hex state values.
 */
using UnityEngine;

/// <summary>
/// Serializable lets Unity save these pairs and show them in the inspector.
/// </summary>
[System.Serializable]
public class Str_Sprite_pairs
{
    public string ID;
    public Sprite Sprite_this;
}
public enum UI_style { brief, gothic, si_fi, nature, steel};

public enum Hex_state { nai, mine, mine_dismantled, entry, dismantle, bomb, chocolate, man, man_dead, time}
