using System.Collections.Generic;

namespace GARTATRO
{
    /// <summary>An asset placed on a map, with its placements (see Asset).</summary>
    public class Pin
    {
        public Pin(string assetId)
        {
            AssetID = assetId;
            Relations = new Asset(assetId).Relations;
        }

        public string AssetID { get; private set; }

        public List<Relation> Relations { get; private set; }

        /// <summary>The asset and the maps it is placed in, up to the top of its hierarchy, nearest first.</summary>
        public static List<Pin> GetLocationHierarchyParents(long assetId)
        {
            List<Pin> pins = new List<Pin> { new Pin(assetId.ToString()) };
            while (pins.Count < 100 && pins[pins.Count - 1].Relations.Count > 0)
            {
                string parent = pins[pins.Count - 1].Relations[0].KeyField;
                if (pins.Exists(p => p.AssetID == parent))
                    break;
                pins.Add(new Pin(parent));
            }
            return pins;
        }
    }
}
