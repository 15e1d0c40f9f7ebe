using UnityEngine;
using System.Xml;

/// <summary>
/// Base of the data read from XML: from a text resource or a document, parsed at once.
/// </summary>
public class XmlInfo {
	public XmlInfo() {
	}

	public XmlInfo(string assetName) : this(Load(assetName)) {
	}

	public XmlInfo(XmlDocument xml) {
		Parse(xml);
	}

	public virtual void Parse(XmlNode xml) {
	}

	/// <summary>
	/// The attribute's integer, 0 where the attribute is missing.
	/// </summary>
	protected int ParseInt(XmlNode attribute) {
		return attribute == null ? 0 : int.Parse(attribute.Value);
	}

	private static XmlDocument Load(string assetName) {
		XmlDocument xml = new XmlDocument();
		xml.LoadXml((Resources.Load(assetName) as TextAsset).text);
		return xml;
	}
}
