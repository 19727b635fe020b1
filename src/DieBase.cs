/*
 * Reads the DieCase XML for the current language from Resources and turns its DieCase entries into
 * a Name→Description dictionary. Any failure is logged and returns null, so callers must handle
 * null.
 */
#region using

using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

#endregion

[XmlRoot("DieBase")]
[XmlTypeAttribute("DieBase")]
public class DieBase
{
    [XmlArray("DieCases")]
    [XmlArrayItem("DieCase")]
    public List<DieCase> dieCases = new List<DieCase>();

    public static Dictionary<string, string> Load()
    {
        try
        {
            XmlSerializer serializer = new XmlSerializer(typeof(DieBase));

            // If the asset is missing, Resources.Load returns null and body.text throws. That
            // exception is caught below.
            TextAsset body = (TextAsset) Resources.Load("Dialogs/" + GameControllers.instance.currentLanguage + "/DieCase", typeof(TextAsset));
        
            using(StringReader reader = new StringReader(body.text))
            {
                DieBase dieBase = serializer.Deserialize(reader) as DieBase;

                Dictionary<string, string> dictionary = new Dictionary<string, string>();

                foreach (DieCase dieCase in dieBase.dieCases)
                {
                    // Dictionary.Add throws on a repeated Name. That lands in the catch, so one
                    // duplicate makes the whole load return null.
                    dictionary.Add(dieCase.Name, dieCase.Description);
                }

                return dictionary;
            }
        }
        catch (Exception exception)
        {
            Debug.LogError("Exception loading dialogue file: " + exception);

            return null;
        }
    }
}
