/*
 * Keeps numofPages pages of notes (ten by default) as two parallel string lists, one per input
 * field, and swaps the fields' text when paging. Start fills both lists with a single space for
 * each page.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIJournalNotes : MonoBehaviour
{
    public InputField leftField;
    public InputField rightField;
    public List<string> left = new List<string>();
    public List<string> right = new List<string>();
    public int numofPages = 10;
    public int page;

    public void Start()
    {
       
        for (int i = 0; i < numofPages; i++ )
        {
            left.Add(" ");
        }
        for (int i = 0; i < numofPages; i++)
        {
            right.Add(" ");
        }
        page = 0;
    }
    public void nextPage()
    {
        // The current fields are saved into the page being left before the index moves, so edits
        // persist; on the last page (index 9 of 10) nothing happens.
        if (page < numofPages - 1)
        {
            left[page] = leftField.text;
            right[page] = rightField.text;
            page++;
            leftField.text = left[page];
            rightField.text = right[page];
        }
    }

    public void previousPage()
    {
        if (page > 0)
        {
            left[page] = leftField.text;
            right[page] = rightField.text;
            page--;
            leftField.text = left[page];
            rightField.text = right[page];
        }
    }
    
}
