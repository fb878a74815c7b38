// Replacement of the XMLParser plug-in that AppSettings uses, built on System.Xml. An XMLNode is a
// Hashtable in which each child element's name maps to an XMLNodeList of the XMLNodes of that name,
// and "_name" and "_text" hold the element's own name and text.
using System.Collections;
using System.Linq;
using System.Xml.Linq;

public class XMLParser
{
	/// <summary>
	/// The document's node: its root element's name lists the root element.
	/// </summary>
	public XMLNode Parse(string content)
	{
		XElement root = XDocument.Parse(content).Root;
		XMLNode document = new XMLNode();
		document[root.Name.LocalName] = new XMLNodeList { Node(root) };
		return document;
	}

	static XMLNode Node(XElement element)
	{
		XMLNode node = new XMLNode();
		node["_name"] = element.Name.LocalName;
		node["_text"] = string.Concat(element.Nodes().OfType<XText>().Select(t => t.Value));
		foreach (XElement child in element.Elements())
		{
			if (!node.ContainsKey(child.Name.LocalName))
				node[child.Name.LocalName] = new XMLNodeList();
			((XMLNodeList)node[child.Name.LocalName]).Add(Node(child));
		}
		return node;
	}
}

public class XMLNode : Hashtable
{
}

public class XMLNodeList : ArrayList
{
}
