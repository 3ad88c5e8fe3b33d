/*
 * Keeps a single persistent audio object: the first instance initializes AudioLibrary and survives
 * scene loads, and later ones destroy themselves.
 */
using UnityEngine;

public class AudioPlayer : MonoBehaviour
{
	void Awake()
	{
		if(!AudioLibrary.Initialized)
		{
			AudioLibrary.Initialize(gameObject.AddComponent<AudioSource>());
            DontDestroyOnLoad (gameObject);
		}
		else
		{
			Destroy(gameObject);
		}
	}
}
