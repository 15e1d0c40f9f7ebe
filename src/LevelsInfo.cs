    /// <summary>
    /// Builds a list of LevelInfo entries from XML. Parse takes the node's second child, then that
    /// child's first child, and parses each of its children as one LevelInfo. The list is replaced
    /// on every Parse call, and it stays null until Parse runs.
    /// </summary>
    public class LevelsInfo : XmlInfo {
        public System.Collections.Generic.List<LevelInfo> levels;

        public LevelsInfo() {
        }

        public LevelsInfo(string assetName) : base(assetName) {
        }

        public LevelsInfo(System.Xml.XmlDocument xml) : base(xml) {
        }

        public override void Parse(System.Xml.XmlNode xml) {
            base.Parse(xml);

            levels = new System.Collections.Generic.List<LevelInfo>();

            System.Xml.XmlNodeList list = xml.ChildNodes[1].ChildNodes[0].ChildNodes;
            foreach (System.Xml.XmlNode node in list) {
                LevelInfo info = new LevelInfo();
                info.Parse(node);
                levels.Add(info);
            }
        }
    }
