/*
 * Maps each fishing pool type to the ingredient names that FishSpawner draws from. The static
 * constructor fills the table once before first use, and GetPool hands back the stored array
 * itself.
 */
using System.Collections.Generic;

public static class FishingPool
{
    private static Dictionary<FishingPoolType, string[]> FishingPools;

    public static string[] GetPool(FishingPoolType type)
    {
        // The Dictionary indexer throws KeyNotFoundException for a type with no entry here.
        return FishingPools[type];
    }

    static FishingPool()
    {
        var pools = new Dictionary<FishingPoolType, string[]>();

        // FishSpawner picks names uniformly, so each name in a pool is equally likely. In
        // PlainsRiver each trout has a one-in-two chance per spawn, and in DesertPool each name
        // has one in five.
        pools.Add(FishingPoolType.PlainsPool,       new[] { "Plains_PeacefulPike", "Plains_Firescale" });
        pools.Add(FishingPoolType.PlainsOcean1,     new[] { "Plains_BritishFish", "Plains_RainbowTrout", "Plains_PeacefulPike" });
        pools.Add(FishingPoolType.PlainsOcean2,     new[] { "Plains_Firescale", "Plains_BrownTrout", "Plains_BritishFish" });
        pools.Add(FishingPoolType.PlainsRiver,      new[] { "Plains_RainbowTrout", "Plains_BrownTrout" });

        pools.Add(FishingPoolType.IceZone1,         new[] { "Ice_CrystalTrout", "Ice_IceyTuna", "Ice_ShyShark", "Ice_CrystalShark" });
        pools.Add(FishingPoolType.IceZone2,         new[] { "Ice_BoldPuffer", "Ice_ShyPuffer", "Ice_TimidPuffer" });
        pools.Add(FishingPoolType.IceZone3,         new[] { "Ice_CrystalJellyfish", "Ice_CrystalBoxJellyfish", "Ice_CrystalManOWar" });

        pools.Add(FishingPoolType.ForestRiver1,     new[] { "Forest_BrownTrout", "Forest_Mudscale", "Forest_RedNosedSalmon", "Forest_Slimescale" });
        pools.Add(FishingPoolType.ForestRiver2,     new[] { "Forest_BrownTrout", "Forest_Mudscale", "Forest_RedNosedSalmon", "Forest_Slimescale", "Forest_GlowingTrout" });

        pools.Add(FishingPoolType.DesertPool,       new[] { "Desert_CallousCatfish", "Desert_DryTrout", "Desert_RadioactiveFish", "Desert_SandFish", "Desert_Sweetscale" });

        FishingPools = pools;
    }
}
