    /// <summary>
    /// Holds four integers, type, row, col and score, read from XML attributes of the same names
    /// after the base class parses its own part of the node. Each value is exposed read-only and
    /// stays zero until Parse runs; how a missing attribute is read depends on ParseInt.
    /// </summary>
    public class ItemInfo : XmlInfo {
        private int _type;
        private int _row;
        private int _col;
        private int _score;

        public ItemInfo() {
        }

        public ItemInfo(string assetName) : base(assetName) {
        }

        public ItemInfo(System.Xml.XmlDocument xml) : base(xml) {
        }

        public int type {
            get { return _type; }
        }

        public int row {
            get { return _row; }
        }

        public int col {
            get { return _col; }
        }

        public int score {
            get { return _score; }
        }

        public override void Parse(System.Xml.XmlNode xml) {
            base.Parse(xml);

            _type = ParseInt(xml.Attributes.GetNamedItem("type"));
            _row = ParseInt(xml.Attributes.GetNamedItem("row"));
            _col = ParseInt(xml.Attributes.GetNamedItem("col"));
            _score = ParseInt(xml.Attributes.GetNamedItem("score"));
        }
    }
