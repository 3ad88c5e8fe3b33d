/*
 * Marks an area where the player can fish. While the player is inside, the fishing interaction
 * event is wired to StartMinigame, which freezes the player, loads the chosen pool into
 * FishSpawner and adds the fishing scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class FishingRegion : MinigameRegion
{
    [SerializeField]
    private FishingPoolType poolType;
    private static FishingPoolType currentPoolType;

    protected override void Start()
    {
        base.Start();
        minigameType = MinigameType.Fishing;
        GetComponent<SpriteRenderer>().enabled = false;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            // Subscribing on enter and removing on exit means the fishing input only starts this
            // region's minigame while the player stands in it.
            InteractionScript.OnFishStart += StartMinigame;
            currentPoolType = poolType;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            InteractionScript.OnFishStart -= StartMinigame;
        }
    }

    public override void StartMinigame()
    {
        AudioLibrary.Play(AudioName.FishBobSplash);
        Debug.Log(player);
        player.GetComponent<InteractionScript>().enabled = false;
        player.GetComponent<PlayerMovement>().enabled = false;

        FishSpawner.fishes = FishingPool.GetPool(poolType);
        SceneManager.LoadSceneAsync(fishingSceneName, LoadSceneMode.Additive);
        StartCoroutine(SetActiveScene(fishingSceneName));
    }
}
