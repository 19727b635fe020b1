/*
 * Deserializes an XML text resource into a list of dialogue nodes, logging and returning null when
 * loading or parsing fails.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System;
using System.Xml.Serialization;

[XmlRoot("Dialogue")]
[XmlType("Dialogue")]
public class Dialogue
{
	[XmlArray("Nodes"), XmlArrayItem("DialogueNode")]
	public List<DialogueNode> questions = new List<DialogueNode>();

	public static Dialogue Load(string path)
	{
		try
		{
			XmlSerializer serializer = new XmlSerializer(typeof(Dialogue));
			// A missing asset gives a null TextAsset, so reading text throws and the catch below
			// reports the path.
			TextAsset text = (TextAsset) Resources.Load(path, typeof(TextAsset));
			using (StringReader reader = new StringReader(text.text))
			{				
				return serializer.Deserialize(reader) as Dialogue;
			}

		}
		catch (Exception ex)
		{
			Debug.LogError("File " + path + " : Exception loading dialogue file: " + ex);
			return null;
		}
	}
}
