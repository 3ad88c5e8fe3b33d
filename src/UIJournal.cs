/*
 * Drives the journal's four tabbed pages. Start looks up every tab and page object by fixed paths
 * under the object named "Canvas". Update calls pageSwitch every frame, so the visible tab
 * highlights and page always follow the page field. The public navigation methods only change that
 * field, so buttons can call them and the change shows on the next frame, while turnPage plays the
 * sound separately.
 */
using UnityEngine;

public class UIJournal : MonoBehaviour
{
    /// <summary>
    /// The declared order matters: nextPage and previousPage step through the underlying values, so
    /// the tabs cycle Ingredient, Character, Map, Notes.
    /// </summary>
    private enum Page { Ingredient, Character, Map, Notes };
    private Page page;
    
    private GameObject Canvas;
    private GameObject Tabs;
    private GameObject Pages;
    private GameObject Description;

    private GameObject ingredientActive;
    private GameObject characterActive;
    private GameObject mapActive;
    private GameObject notesActive;
    private GameObject ingredientInactive;
    private GameObject characterInactive;
    private GameObject mapInactive;
    private GameObject notesInactive;

    private GameObject ingredientPage;
    private GameObject characterPage;
    private GameObject mapPage;
    private GameObject notesPage;

    public AudioClip turnPageSound;
    private AudioSource source;

    private bool on = false;

    // Start is called before the first frame update
    void Start()
    {
        // Every lookup below needs this exact hierarchy; Transform.Find returns null for a missing
        // path, and reading gameObject from that throws and stops Start partway.
        Canvas = GameObject.Find("Canvas");
        Tabs = Canvas.transform.Find("JournalPanel/Background/Tabs").gameObject;
        Pages = Canvas.transform.Find("JournalPanel/Background/Pages").gameObject;
        Description = Canvas.transform.Find("JournalPanel/Background/Description").gameObject;

        ingredientActive = Tabs.transform.Find("TabIngredient/Active").gameObject;
        characterActive = Tabs.transform.Find("TabCharacters/Active").gameObject;
        mapActive = Tabs.transform.Find("TabMap/Active").gameObject;
        notesActive = Tabs.transform.Find("TabNotes/Active").gameObject;
        ingredientInactive = Tabs.transform.Find("TabIngredient/Inactive").gameObject;
        characterInactive = Tabs.transform.Find("TabCharacters/Inactive").gameObject;
        mapInactive = Tabs.transform.Find("TabMap/Inactive").gameObject;
        notesInactive = Tabs.transform.Find("TabNotes/Inactive").gameObject;

        ingredientPage = Pages.transform.Find("PageIngredient").gameObject;
        characterPage = Pages.transform.Find("PageCharacters").gameObject;
        mapPage = Pages.transform.Find("PageMap").gameObject;
        notesPage = Pages.transform.Find("PageNotes").gameObject;

        // The description panel starts hidden, and the journal opens on the ingredient page.
        Description.SetActive(false);
        page = Page.Ingredient;

        // The source is read from this GameObject, so turnPage needs an AudioSource on it.
        source = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        // Reapplying the state every frame keeps the tabs correct whichever method changed the
        // page.
        pageSwitch();
        if (Input.anyKeyDown)
        {
            Description.SetActive(false);
        }
    }

    private void pageSwitch()
    {
        // Each case shows the chosen tab's Active image and hides its Inactive one, does the
        // reverse for the other three tabs, and shows only the matching page, so exactly one page
        // is visible.
        switch (page)
        {
            case Page.Ingredient:
                ingredientActive.SetActive(true);
                characterActive.SetActive(false);
                mapActive.SetActive(false);
                notesActive.SetActive(false);
                ingredientInactive.SetActive(false);
                characterInactive.SetActive(true);
                mapInactive.SetActive(true);
                notesInactive.SetActive(true);

                ingredientPage.SetActive(true);
                characterPage.SetActive(false);
                mapPage.SetActive(false);
                notesPage.SetActive(false);
                break;
            case Page.Character:
                ingredientActive.SetActive(false);
                characterActive.SetActive(true);
                mapActive.SetActive(false);
                notesActive.SetActive(false);
                ingredientInactive.SetActive(true);
                characterInactive.SetActive(false);
                mapInactive.SetActive(true);
                notesInactive.SetActive(true);

                ingredientPage.SetActive(false);
                characterPage.SetActive(true);
                mapPage.SetActive(false);
                notesPage.SetActive(false);
                break;
            case Page.Map:
                ingredientActive.SetActive(false);
                characterActive.SetActive(false);
                mapActive.SetActive(true);
                notesActive.SetActive(false);
                ingredientInactive.SetActive(true);
                characterInactive.SetActive(true);
                mapInactive.SetActive(false);
                notesInactive.SetActive(true);

                ingredientPage.SetActive(false);
                characterPage.SetActive(false);
                mapPage.SetActive(true);
                notesPage.SetActive(false);
                break;
            case Page.Notes:
                ingredientActive.SetActive(false);
                characterActive.SetActive(false);
                mapActive.SetActive(false);
                notesActive.SetActive(true);
                ingredientInactive.SetActive(true);
                characterInactive.SetActive(true);
                mapInactive.SetActive(true);
                notesInactive.SetActive(false);

                ingredientPage.SetActive(false);
                characterPage.SetActive(false);
                mapPage.SetActive(false);
                notesPage.SetActive(true);
                break;
        }
    }

    public void nextPage()
    {
        // Wraps from the last page to the first; otherwise the underlying value goes up by one,
        // e.g. Map becomes Notes.
        if (page == Page.Notes)
        {
            page = Page.Ingredient;
        }
        else
        {
            page = page + 1;
        }
    }

    public void previousPage()
    {
        // Wraps from the first page to the last; otherwise steps back one, e.g. Character becomes
        // Ingredient.
        if (page == Page.Ingredient)
        {
            page = Page.Notes;
        }
        else
        {
            page = page - 1;
        }
    }

    /// <summary>
    /// Direct jumps for the tab buttons; like the arrows, they take effect on the next Update.
    /// </summary>
    public void mapsPage()
    {
        page = Page.Map;
    }

    public void ingredientsPage()
    {
        page = Page.Ingredient;
    }
    public void charactersPage()
    {
        page = Page.Character;
    }
    public void notePage()
    {
        page = Page.Notes;
    }
    public void turnPage()
    {
        // Only plays the clip; the page itself is changed by the other methods, so a control needs
        // to call both to get sound and movement.
        source.clip = turnPageSound;
        source.Play();
    }

}
