/*
 * Deserializes the Hints XML for the current language from Resources into a HintsBase holding its
 * Hint list. A missing asset or bad XML is logged and returns null.
 */
#region using

using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

#endregion

[XmlRoot("HintsBase")]
[XmlTypeAttribute("HintsBase")]
public class HintsBase
{
    [XmlArray("Hints")]
    [XmlArrayItem("Hint")]
    public List<Hint> hints = new List<Hint>();

    public static HintsBase Load()
    {
        try
        {
            XmlSerializer serializer = new XmlSerializer(typeof(HintsBase));

            TextAsset body = Resources.Load<TextAsset>("Dialogs/" + GameControllers.instance.currentLanguage + "/Hints");
        
            using(StringReader reader = new StringReader(body.text))
            {
                return serializer.Deserialize(reader) as HintsBase;
            }
        }
        catch (Exception exception)
        {
            Debug.LogError("Exception loading dialogue file: " + exception);

            return null;
        }
    }
}
