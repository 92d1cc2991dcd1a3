using System;
using System.Collections;
using System.Xml;
using Boo.Lang;

/// <summary>
/// Reads an XML text into XMLNodes: "@name" for each attribute, "_text" for the element's own text
/// and, for each child element's name, the list of those children in document order.
/// </summary>
[Serializable]
public class XMLParser
{
	public virtual XMLNode Parse(string content)
	{
		XmlDocument document = new XmlDocument();
		document.LoadXml(content);
		return ToNode(document);
	}

	private XMLNode ToNode(XmlNode element)
	{
		XMLNode node = new XMLNode();
		node["_text"] = string.Empty;
		if (element.Attributes != null)
		{
			foreach (XmlAttribute attribute in element.Attributes)
			{
				node["@" + attribute.Name] = attribute.Value;
			}
		}
		foreach (XmlNode child in element.ChildNodes)
		{
			if (child is XmlElement)
			{
				if (!node.Contains(child.Name))
				{
					node[child.Name] = new ArrayList();
				}
				((ArrayList)node[child.Name]).Add(ToNode(child));
			}
			else if (child is XmlText || child is XmlCDataSection)
			{
				node["_text"] += child.Value;
			}
		}
		return node;
	}
}

[Serializable]
public class XMLNode : Hash
{
}
