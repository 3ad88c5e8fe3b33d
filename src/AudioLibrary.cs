/*
 * Keeps one shared AudioSource and a table of clips keyed by AudioName, loaded from Resources
 * under Sounds/. Initialize must run first: it stores the source and fills the table, and Play,
 * Stop, Playing and CreateNewAudioPlayer all go through that source. Play layers clips with
 * PlayOneShot, while CreateNewAudioPlayer adds a separate AudioSource to the same GameObject for
 * clips that need their own control.
 */
using System.Collections.Generic;
using UnityEngine;

public static class AudioLibrary
{
	private static bool initialized = false;
	public static bool Initialized{ get {return initialized;} }

	private static Dictionary<AudioName, AudioClip> audioClips 
						= new Dictionary<AudioName, AudioClip>();

	private static AudioSource audioSource;

	public static void Initialize(AudioSource source)
	{
		// The flag is set before AddClips; a second Initialize call would add the same keys again,
		// which Dictionary.Add rejects with an exception.
		initialized = true;
		audioSource = source;
		AddClips();
	}

	public static void Play(AudioName name)
	{
		// Throws KeyNotFoundException for a name that AddClips never registered.
		audioSource.PlayOneShot(audioClips[name]);
	}

	public static void Stop()
	{
		 audioSource.Stop();
	}

	public static bool Playing()
	{
		return audioSource.isPlaying;
	}

	public static AudioSource CreateNewAudioPlayer(AudioName name)
	{
		AudioSource newPlayer 
			= audioSource.gameObject.AddComponent<AudioSource>();
		newPlayer.clip = audioClips[name];
		return newPlayer;
	}

	private static void AddClip(AudioName audioName, string fileName)
	{
		audioClips.Add(audioName, Resources.Load<AudioClip>("Sounds/" + fileName));
	}

	private static void AddClips()
	{
		AddClip(AudioName.FishBobSplash,  "FishBobSplash");
		AddClip(AudioName.FishCast,       "FishCast");
		AddClip(AudioName.FishCaught,     "FishCaught");
		AddClip(AudioName.FishFail,       "FishFail");
		AddClip(AudioName.FishOnLine,     "FishOnLine");
		AddClip(AudioName.FishReelIn,     "FishReelIn");
		AddClip(AudioName.FishSplash1,    "FishSplash1");
		AddClip(AudioName.FishSplash2,    "FishSplash2");
		AddClip(AudioName.FishSplash3,    "FishSplash3");

		AddClip(AudioName.CookingProcess, "CookingProcess");
		// The enum name and the file name differ here: CookingSuccess loads the CookingDishMade
		// clip.
		AddClip(AudioName.CookingSuccess, "CookingDishMade");
		AddClip(AudioName.CookingServe,   "CookingServe");
		
		AddClip(AudioName.JournalOpen,    "JournalOpen");
		AddClip(AudioName.JournalClose,   "JournalClose");

		AddClip(AudioName.NPCVoice_lowMale, "NPCVoice_lowMale");
		AddClip(AudioName.NPCVoice_verylowMale, "NPCVoice_verylowMale");
		AddClip(AudioName.NPCVoice_mediumMale, "NPCVoice_mediumMale");
		AddClip(AudioName.NPCVoice_meduimFemale, "NPCVoice_meduimFemale");
		AddClip(AudioName.NPCVoice_highFemale, "NPCVoice_highFemale");
		AddClip(AudioName.NPCVoice_veryHighFemale, "NPCVoice_veryHighFemale");

		AddClip(AudioName.None, "None");
	}
}
