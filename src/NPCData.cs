/*
 * Models diners whose approval climbs a ladder of flavor preferences. Each NPC holds an ordered
 * prefs list, and happinessLevel is the index of the rung currently being tested. EatDish checks a
 * dish's Salty, Sweet and Spicy values and its tier against that rung, climbing one step on a
 * match and otherwise recording which flavor missed. The preset character properties and
 * GenerateNpc build NPCs by chaining AddPref, so list order defines the ladder. NPCPref holds
 * inclusive bounds plus a cutscene flag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = System.Random;

[Serializable]
public class NPC
{
    public static string[] NAMES =
    {
        "Bob", "Dylan", "Jia", "Austin", "Hana", "Max", "Ben", "Liam", "David", "Ashley", "Jonathan", "Nathan", "Jess",
        "Kyle", "Gill", "Nolan", "Emi", "Melia", "Sahil", "Kara"
    };

    public string name;

    /// <summary>
    /// Index into prefs read by EatDish. It must stay below prefs.Count whenever EatDish is called,
    /// so feeding stops once every rung is climbed, e.g. at level 6 for a six-rung NPC.
    /// </summary>
    public int happinessLevel;

    public int spriteId;

    public bool haveMet = false;

    public AudioName npcVoice;

    /// <summary>
    /// Hungry is the first member and so the zero default: a new NPC reports Hungry for all three
    /// flavors until a dish is checked. EatDish itself assigns only Low, Enough and High.
    /// </summary>
    public enum SpicyAmount
    {
        Hungry,
        Low,
        Enough,
        High
    }

    public enum SweetAmount
    {
        Hungry,
        Low,
        Enough,
        High
    }

    public enum SaltyAmount
    {
        Hungry,
        Low,
        Enough,
        High
    }

    /// <summary>
    /// Last verdict per flavor. EatDish tests salty, then sweet, then spicy and stops at the first
    /// miss, so a salty miss leaves sweet and spicy holding results from an earlier dish.
    /// </summary>
    public SpicyAmount spiceValue;
    public SweetAmount sweetValue;
    public SaltyAmount saltyValue;

    /// <summary>
    /// Rung i applies while happinessLevel is i; the rung marked // 1 in the presets is index 0.
    /// </summary>
    public List<NPCPref> prefs = new List<NPCPref>();
    public List<string> lastBark = new List<string>();


    public NPC(string name, int spriteId, AudioName npcVoice)
    {
        this.name = name;
        this.spriteId = spriteId;
        this.npcVoice = npcVoice;
    }

    /// <summary>
    /// Returns true when the NPC moves up a rung, and all bounds are inclusive. Trace for NOMAD at
    /// level 1 (Salty 40-75, Sweet 0-40, Spicy 0-40): a dish of Salty 50, Sweet 45, Spicy 10 sets
    /// saltyValue to Enough and sweetValue to High. It leaves spiceValue untouched and returns
    /// false.
    /// </summary>
    public bool EatDish(Dish dish)
    {
        if (!haveMet)
        {
            // On the first call the dish is ignored: rung 0 only gets CutsceneToday and the level
            // becomes 1. Rung 0's bounds are therefore never compared while haveMet starts false.
            // At least one pref is required.
            prefs[happinessLevel].CutsceneToday = true;
            haveMet = true;
            happinessLevel += 1;
            return true;
        }
        // NPCPref is a class, so setting CutsceneToday below changes the stored rung itself.
        var pref = prefs[happinessLevel];

        if (pref.SaltyLow <= dish.Salty && dish.Salty <= pref.SaltyHigh)
        {
            saltyValue = SaltyAmount.Enough;

            if (pref.SweetLow <= dish.Sweet && dish.Sweet <= pref.SweetHigh)
            {
                sweetValue = SweetAmount.Enough;

                if (pref.SpicyLow <= dish.Spicy && dish.Spicy <= pref.SpicyHigh)
                {
                    spiceValue = SpicyAmount.Enough;

                    // All three flavors can be Enough and the dish still fail if its tier is below
                    // TierPref. The method then returns false with all three values Enough.
                    if (dish.Tier >= pref.TierPref)
                    {
                        pref.CutsceneToday = true;
                        happinessLevel += 1;
                        return true;
                    }
                }
                else if (pref.SpicyLow > dish.Spicy)
                {
                    // Below the lower bound reads Low; failing the range any other way means above
                    // the upper bound, so the else branch is High.
                    spiceValue = SpicyAmount.Low;
                }
                else
                {
                    spiceValue = SpicyAmount.High;
                }
            }
            else if (pref.SweetLow > dish.Sweet)
            {
                sweetValue = SweetAmount.Low;
            }
            else
            {
                sweetValue = SweetAmount.High;
            }
        }
        else if (pref.SaltyLow > dish.Salty)
        {
            saltyValue = SaltyAmount.Low;
        }
        else
        {
            saltyValue = SaltyAmount.High;
        }

        return false;
    }

    public override string ToString()
    {
        return "NPC[Name=" + name + ",SpriteId=" + spriteId + "]";
    }


    /// <summary>
    /// Each get builds a fresh NPC, so changes to one returned instance never reach the next get.
    /// The hard-coded name is one of those IsMainNpc checks.
    /// </summary>
    public static NPC SCAVENGER
    {
        get
        {
            NPC npc = new NPC("Maya", 1, AudioName.NPCVoice_highFemale)
                .AddPref(new NPCPref
                { // 1
                    SaltyLow = 0, SaltyHigh = 60,
                    SweetLow = 0, SweetHigh = 60,
                    SpicyLow = 20, SpicyHigh = 75,
                    TierPref = 0, CutsceneToday = false
                }).AddPref(new NPCPref
                { // 2
                    SaltyLow = 0, SaltyHigh = 40,
                    SweetLow = 0, SweetHigh = 40,
                    SpicyLow = 40, SpicyHigh = 75,
                    TierPref = 0, CutsceneToday = false
                }).AddPref(new NPCPref
                { // 3
                    SaltyLow = 0, SaltyHigh = 40,
                    SweetLow = 0, SweetHigh = 40,
                    SpicyLow = 20, SpicyHigh = 75,
                    TierPref = 4, CutsceneToday = false
                }).AddPref(new NPCPref
                { // 4
                    SaltyLow = 0, SaltyHigh = 40,
                    SweetLow = 0, SweetHigh = 40,
                    SpicyLow = 20, SpicyHigh = 75,
                    TierPref = 4, CutsceneToday = false
                }).AddPref(new NPCPref
                { // 5
                    SaltyLow = 0, SaltyHigh = 40,
                    SweetLow = 0, SweetHigh = 40,
                    SpicyLow = 20, SpicyHigh = 75,
                    TierPref = 6, CutsceneToday = false
                }).AddPref(new NPCPref
                { // 6
                    SaltyLow = 0, SaltyHigh = 40,
                    SweetLow = 0, SweetHigh = 40,
                    SpicyLow = 20, SpicyHigh = 75,
                    TierPref = 7, CutsceneToday = false
                });

            return npc;
        }
    }

    public static NPC WOODSMAN
    {
        get
        {
            NPC npc = new NPC("Penn", 2, AudioName.NPCVoice_lowMale)
                .AddPref(new NPCPref
                { // 1
                    SaltyLow = 0, SaltyHigh = 60,
                    SweetLow = 20, SweetHigh = 75,
                    SpicyLow = 0, SpicyHigh = 60,
                    TierPref = 0, CutsceneToday = false
                }).AddPref(new NPCPref
                { // 2
                    SaltyLow = 0, SaltyHigh = 40,
                    SweetLow = 40, SweetHigh = 75,
                    SpicyLow = 0, SpicyHigh = 40,
                    TierPref = 0, CutsceneToday = false
                }).AddPref(new NPCPref
                { // 3
                    SaltyLow = 0, SaltyHigh = 40,
                    SweetLow = 40, SweetHigh = 75,
                    SpicyLow = 0, SpicyHigh = 40,
                    TierPref = 4, CutsceneToday = false
                }).AddPref(new NPCPref
                { // 4
                    SaltyLow = 0, SaltyHigh = 40,
                    SweetLow = 40, SweetHigh = 75,
                    SpicyLow = 0, SpicyHigh = 40,
                    TierPref = 4, CutsceneToday = false
                }).AddPref(new NPCPref
                { // 5
                    SaltyLow = 0, SaltyHigh = 40,
                    SweetLow = 40, SweetHigh = 75,
                    SpicyLow = 0, SpicyHigh = 40,
                    TierPref = 6, CutsceneToday = false
                }).AddPref(new NPCPref
                { // 6
                    SaltyLow = 0, SaltyHigh = 40,
                    SweetLow = 40, SweetHigh = 75,
                    SpicyLow = 0, SpicyHigh = 40,
                    TierPref = 7, CutsceneToday = false
                });

            return npc;
        }
    }

    /// <summary>
    /// Seven rungs, one more than the other presets; the last rung lowers TierPref from 7 to 5.
    /// </summary>
    public static NPC NOMAD
    {
        get
        {
            NPC npc = new NPC("Calvin", 3, AudioName.NPCVoice_verylowMale)
                .AddPref(new NPCPref
                { // 1
                    SaltyLow = 20, SaltyHigh = 75,
                    SweetLow = 0, SweetHigh = 60,
                    SpicyLow = 0, SpicyHigh = 60,
                    TierPref = 0, CutsceneToday = false
                }).AddPref(new NPCPref
                { // 2
                    SaltyLow = 40, SaltyHigh = 75,
                    SweetLow = 0, SweetHigh = 40,
                    SpicyLow = 0, SpicyHigh = 40,
                    TierPref = 0, CutsceneToday = false
                }).AddPref(new NPCPref
                { // 3
                    SaltyLow = 40, SaltyHigh = 75,
                    SweetLow = 0, SweetHigh = 40,
                    SpicyLow = 0, SpicyHigh = 40,
                    TierPref = 4, CutsceneToday = false
                }).AddPref(new NPCPref
                { // 4
                    SaltyLow = 40, SaltyHigh = 75,
                    SweetLow = 0, SweetHigh = 40,
                    SpicyLow = 0, SpicyHigh = 40,
                    TierPref = 4, CutsceneToday = false
                }).AddPref(new NPCPref
                { // 5
                    SaltyLow = 40, SaltyHigh = 75,
                    SweetLow = 0, SweetHigh = 40,
                    SpicyLow = 0, SpicyHigh = 40,
                    TierPref = 6, CutsceneToday = false
                }).AddPref(new NPCPref
                { // 6
                    SaltyLow = 40, SaltyHigh = 75,
                    SweetLow = 0, SweetHigh = 40,
                    SpicyLow = 0, SpicyHigh = 40,
                    TierPref = 7, CutsceneToday = false
                }).AddPref(new NPCPref
                { // 7
                    SaltyLow = 40, SaltyHigh = 75,
                    SweetLow = 0, SweetHigh = 40,
                    SpicyLow = 0, SpicyHigh = 40,
                    TierPref = 5, CutsceneToday = false
                });

            return npc;
        }
    }

    /// <summary>
    /// Rungs move from 0-60 on every flavor up to 50-100 while TierPref rises from 0 to 7, so later
    /// rungs need dishes strong in all three flavors.
    /// </summary>
    public static NPC SAO
    {
        get
        {
            NPC npc = new NPC("Sao", 4, AudioName.NPCVoice_veryHighFemale)
                .AddPref(new NPCPref
                { // 1
                    SaltyLow = 0, SaltyHigh = 60,
                    SweetLow = 0, SweetHigh = 60,
                    SpicyLow = 0, SpicyHigh = 60,
                    TierPref = 0, CutsceneToday = false
                }).AddPref(new NPCPref
                { // 2
                    SaltyLow = 20, SaltyHigh = 70,
                    SweetLow = 20, SweetHigh = 70,
                    SpicyLow = 20, SpicyHigh = 70,
                    TierPref = 0, CutsceneToday = false
                }).AddPref(new NPCPref
                { // 3
                    SaltyLow = 30, SaltyHigh = 80,
                    SweetLow = 30, SweetHigh = 80,
                    SpicyLow = 30, SpicyHigh = 80,
                    TierPref = 3, CutsceneToday = false
                }).AddPref(new NPCPref
                { // 4
                    SaltyLow = 40, SaltyHigh = 90,
                    SweetLow = 40, SweetHigh = 90,
                    SpicyLow = 40, SpicyHigh = 90,
                    TierPref = 5, CutsceneToday = false
                }).AddPref(new NPCPref
                { // 5
                    SaltyLow = 50, SaltyHigh = 100,
                    SweetLow = 50, SweetHigh = 100,
                    SpicyLow = 50, SpicyHigh = 100,
                    TierPref = 6, CutsceneToday = false
                }).AddPref(new NPCPref
                { // 6
                    SaltyLow = 50, SaltyHigh = 100,
                    SweetLow = 50, SweetHigh = 100,
                    SpicyLow = 50, SpicyHigh = 100,
                    TierPref = 7, CutsceneToday = false
                });

            return npc;
        }
    }

    /// <summary>
    /// Builds three rungs with lower bounds 0 and upper bounds 50, 100, 150 for i = 0, 1, 2, all
    /// with TierPref 0. Since rung 0 is skipped on first meeting, the first real check accepts any
    /// dish whose three flavors are each at most 100.
    /// </summary>
    public static NPC GenerateNpc(string name, int spriteId, AudioName npcVoice)
    {
        NPC npc = new NPC(name, spriteId, npcVoice);
        for (int i = 0; i < 3; i++)
        {
            npc.AddPref(new NPCPref
            { 
                SaltyLow = 0, SaltyHigh = 50 * (i + 1),
                SweetLow = 0, SweetHigh = 50 * (i + 1),
                SpicyLow = 0, SpicyHigh = 50 * (i + 1),
                TierPref = 0, CutsceneToday = false
            });
        }

        return npc;
    }

    public static bool IsMainNpc(string name)
    {
        // Exact, case-sensitive match on the names used by the four preset properties.
        return name == "Sao" || name == "Calvin" || name == "Maya" || name == "Penn";
    }

    /// <summary>
    /// Returns this so calls chain. A null argument appends a default NPCPref whose bounds are all
    /// 0, which only a dish with 0 salty, 0 sweet and 0 spicy satisfies.
    /// </summary>
    public NPC AddPref(NPCPref pref = null)
    {
        if (pref == null)
        {
            pref = new NPCPref();
        }

        prefs.Add(pref);

        return this;
    }

    /// <summary>
    /// Shifts later rungs down one place and drops the duplicated tail, giving the same list as
    /// RemoveAt(index) for an index in 0..Count-1. Removing a rung at or below happinessLevel
    /// changes which rung the NPC is tested on next.
    /// </summary>
    public void DeletePref(int index)
    {
        for (int i = index; i < prefs.Count - 1; i++)
        {
            prefs[i] = prefs[i + 1];
        }

        prefs.RemoveAt(prefs.Count - 1);
    }

    public NPCPref GetPref(int index)
    {
        return prefs[index];
    }

    public int GetSize()
    {
        return prefs.Count;
    }
}

/// <summary>
/// Bounds are inclusive and compared directly with a dish's flavor values; TierPref is the minimum
/// accepted tier.
/// </summary>
[Serializable]
public class NPCPref
{
    public int SaltyLow;
    public int SaltyHigh;
    public int SweetLow;
    public int SweetHigh;
    public int SpicyLow;
    public int SpicyHigh;
    public int TierPref;
    /// <summary>
    /// Set by EatDish when this rung is reached or on first meeting; EatDish never clears it.
    /// </summary>
    public bool CutsceneToday;
}
