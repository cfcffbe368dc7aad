/*
 * Serializable data holder pairing an Earth_element with a height and a selection flag.
 */
using UnityEngine;

[System.Serializable]
public class Earth_data
{
    public Earth_element Earth_Element_this;
    public int height;
    public bool is_sellected;
}
