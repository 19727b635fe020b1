/*
 * Declares the game's state values and two XML-mapped records: a DieCase with name and
 * description, and a Hint keyed by NPC and number with a default-unlock flag.
 */
using System.Xml.Serialization;

public enum GameState
{
    GAME, DIALOG, GAME_OVER, PAUSE
}

public struct DieCase
{
    [XmlElement("Name")]
    public string Name;
    [XmlElement("Description")]
    public string Description;
}

public struct Hint
{
    [XmlElement("NPC")]
    public string NPC;
    [XmlElement("Number")]
    public int Number;
    [XmlElement("Description")]
    public string Description;
    [XmlElement("UnlockedByDefault")]
    public bool UnlockedByDefault;
}
