/*
 * Cycles a static three-phase day of Day, Cooking and Night: IncrementTime advances the shared
 * state and calls that phase's start method, which fires the static OnNewDay or OnCookingStart
 * event for listeners. Night saves, despawns NPCs and advances to the next Day within the same
 * call, so Night is never the state left afterwards.
 */
using UnityEngine;

public class DayController : MonoBehaviour
{
    #region Fields
    /// <summary>
    /// Shared by every instance and not reset by Start.
    /// </summary>
    public static DayState currentState = DayState.Day;

    private const int NUM_DAYSTATES = 3;

    private GameObject tastingMenu;
    private GameObject player;

    public delegate void NewDayAction();
    public delegate void CookingAction();

    private int dayNum = 0;

    private bool canContinue;
    #endregion

    #region Properties
    public static event NewDayAction OnNewDay;
    public static event CookingAction OnCookingStart;
    #endregion

    #region Unity Functions

    private void Start() {
        player = GameObject.Find("Player");
        tastingMenu = GameObject.Find("Canvas").transform.Find("TastingPanel").gameObject;
        StartDay();
    }

    #endregion

    #region Enumerators
    public enum DayState { Day, Cooking, Night }
    #endregion

    #region Class Functions
    public void IncrementTime()
    {
        currentState = (DayState)((int)currentState + 1);
        // Wraps after Night: Night is 2, adding 1 gives 3, which equals NUM_DAYSTATES and becomes
        // Day.
        if (currentState == (DayState)NUM_DAYSTATES)
        {
            currentState = DayState.Day;
        }
        Debug.Log($"Day: {dayNum}");
        switch (currentState)
        {
            case DayState.Day:
                StartDay();
                break;
            case DayState.Cooking:
                StartCooking();
                break;
            case DayState.Night:
                StartNight();
                break;
        }
    }

    private void StartDay()
    {
        dayNum++;
        FindObjectOfType<InventoryController>().RemoveAllIngredients();
        player.GetComponent<InteractionScript>().Enable();
        player.GetComponent<PlayerMovement>().Unfreeze();
        if (OnNewDay != null) OnNewDay();
    }

    private void StartCooking()
    {
        player.GetComponent<PlayerMovement>().Freeze();
        if (OnCookingStart != null) OnCookingStart();
        
        tastingMenu.SetActive(true);
    }

    private void StartNight()
    {
        SaveAndLoad.Save();

        // Despawn npcs
        NPCScript[] npcs = FindObjectsOfType<NPCScript>();
        foreach(NPCScript npc in npcs)
            Destroy(npc.gameObject);

        // Advances to Day before the player and camera are moved, so StartDay runs first, counting
        // the new day and unfreezing the player.
        IncrementTime();
        player.transform.position = FindObjectOfType<RestaurantDoor>().transform.position + new Vector3(0, -2f, 0);
        Camera.main.transform.position = player.transform.position + new Vector3(0, 0, -10);
        Camera.main.GetComponent<CameraFollow>().enabled = true;
    }
    #endregion
}
