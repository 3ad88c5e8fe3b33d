/*
 * Draws one taste word as an IMGUI label at this object's screen position while the static
 * showText flag is set; Start clears that flag and picks index 1.
 */
using UnityEngine;

public class ItemNamePopup : MonoBehaviour
{
    public static bool showText;

    public int ingredientName;

    public string[] ingredientDescriptions;

    // Start is called before the first frame update
    void Start()
    {
        ingredientDescriptions = new string[3];
        ingredientDescriptions[0] = "Sweet";
        ingredientDescriptions[1] = "Spicy";
        ingredientDescriptions[2] = "Bitter";

        ingredientName = 1;

        showText = false;
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnGUI()
    {
        Debug.Log("GUI Being called");
        if(showText)
        {
            Vector3 textPos = Camera.main.WorldToScreenPoint(gameObject.transform.position);

            Vector2 textSize = GUI.skin.label.CalcSize(new GUIContent(ingredientDescriptions[ingredientName]));

            // GUI y runs downward from the top while screen points run upward, hence Screen.height
            // minus y.
            GUI.Label(new Rect(textPos.x - 1, Screen.height - textPos.y + 1, textSize.x, textSize.y), ingredientDescriptions[ingredientName]);
        }
    }



}
