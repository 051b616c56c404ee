// Stand-in for the XMLParser helper script the game took from elsewhere, built on System.Xml:
// Parse(text) gives a Hash in which each element is a Hash holding "_text" (its text), "@name" for each
// attribute and, for each child tag, an Array of the child elements; the root's tag maps to an Array of one.
using System.Xml;
using Boo.Lang;

public class XMLParser
{
    public Hash Parse(string content)
    {
        var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null };
        var document = new XmlDocument();
        using (var reader = XmlReader.Create(new System.IO.StringReader(content.Trim()), settings))
            document.Load(reader);
        var result = new Hash();
        Add(result, document.DocumentElement);
        return result;
    }

    static void Add(Hash parent, XmlElement element)
    {
        var node = new Hash();
        var text = "";
        foreach (XmlAttribute attribute in element.Attributes) node["@" + attribute.Name] = attribute.Value;
        foreach (XmlNode child in element.ChildNodes)
            if (child is XmlElement e) Add(node, e);
            else if (child is XmlText || child is XmlCDataSection) text += child.Value;
        node["_text"] = text;
        if (!(parent[element.Name] is UnityScript.Lang.Array list)) parent[element.Name] = list = new UnityScript.Lang.Array();
        list.Add(node);
    }
}
