/// <summary>
/// Names of the sounds AudioLibrary registers, in the order AddClips adds them. The NPC voices sit
/// at 14 to 19, so GameData's Random.Range(15, 20) always picks a voice.
/// </summary>
public enum AudioName
{
    FishBobSplash,
    FishCast,
    FishCaught,
    FishFail,
    FishOnLine,
    FishReelIn,
    FishSplash1,
    FishSplash2,
    FishSplash3,

    CookingProcess,
    CookingSuccess,
    CookingServe,

    JournalOpen,
    JournalClose,

    NPCVoice_lowMale,
    NPCVoice_verylowMale,
    NPCVoice_mediumMale,
    NPCVoice_meduimFemale,
    NPCVoice_highFemale,
    NPCVoice_veryHighFemale,

    None
}
