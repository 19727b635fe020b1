/*
 * Pairs a text with a success flag; GameControllers keeps a list.
 */
using UnityEngine;

public class Planner 
{
    public string text;
    public bool success;
}
