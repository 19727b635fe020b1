// Generates instances in a list, each representing the reaction options
// that may be selected by the player.
using System.Xml.Serialization;

public struct DialogueOption
{
    [XmlElement("OptionText")]
    public string OptionText;
    [XmlElement("ItemToUse")]
    public string ItemToUse;
    /// <summary>
    /// Kept as a string, not a bool, exactly as read from the XML.
    /// </summary>
    [XmlElement("IsAvailable")]
    public string IsAvailable;
    [XmlElement("MissionLock")]
    public string MissionLock;
    /// <summary>
    /// Node index to jump to after this option is chosen.
    /// </summary>
    [XmlElement("DestinationID")]
    public int DestinationID;

    [XmlElement("ResolutionID")]
    public int ResolutionID;

    [XmlElement("FunctionCall")]
    public string FunctionCall;

    /// <summary>
    /// Money amount associated with this option, read as a float from the XML.
    /// </summary>
    [XmlElement("MoneyLock")]
    public float MoneyLock;

    [XmlElement("UsesAction")]
    public bool UsesAction;
}
