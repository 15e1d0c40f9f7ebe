/*
 * Reads one level from XML. After the base parse, each element child of the given node becomes an
 * ItemInfo, in document order; text and comment nodes are skipped.
 */
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// One level: the items of its level node.
/// </summary>
public class LevelInfo : XmlInfo {
	public List<ItemInfo> items;

	public LevelInfo() {
	}

	public LevelInfo(string assetName) : base(assetName) {
	}

	public LevelInfo(XmlDocument xml) : base(xml) {
	}

	public override void Parse(XmlNode xml) {
		base.Parse(xml);

		// The list is rebuilt on every call, so parsing twice does not append duplicates.
		items = new List<ItemInfo>();
		foreach (XmlNode node in xml.ChildNodes) {
			if (node.NodeType != XmlNodeType.Element)
				continue;
			ItemInfo item = new ItemInfo();
			item.Parse(node);
			items.Add(item);
		}
	}
}
