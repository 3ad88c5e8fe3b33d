/// <summary>
/// The fishing spots; FishingPool holds the fish names for each.
/// </summary>
public enum FishingPoolType
{
    PlainsPool,
    PlainsOcean1,
    PlainsOcean2,
    PlainsRiver,
    IceZone1,
    IceZone2,
    IceZone3,
    ForestRiver1,
    ForestRiver2,
    DesertPool
}
