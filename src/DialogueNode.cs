// Used to generate instances in a list, each representing the avaliable dialogue and Reaction
// options for a particular dialogue node.
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// Deserialized from dialog XML; Dialogue.questions is indexed by node position, not by NodeID.
/// </summary>
public struct DialogueNode
{
    [XmlElement("NodeID")]
    public string NodeID;
    [XmlElement("DialogueText")]
    public string DialogueText;
    [XmlArray("Options"),XmlArrayItem("DialogueOption")]
    public List<DialogueOption> questions;
}
