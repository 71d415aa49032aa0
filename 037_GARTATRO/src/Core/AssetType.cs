namespace GARTATRO
{
    /// <summary>Asset type numbers (tsysAssetTypes.AssetType) the code tests for.</summary>
    public static class AssetType
    {
        /// <summary>A VMware ESX host.</summary>
        public const int Vmwareserver = 21;
    }
}
