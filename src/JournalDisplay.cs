/*
 * Shows one journal page at a time in a UI Text, with methods to step between pages or hide the
 * panel. Every journal update jumps the view to the last page.
 */
using Framework;
using Framework.Extensions;
using UnityEngine;
using UnityEngine.UI;

public class JournalDisplay : Framework.Entities.CoreBehaviour
{
    public Journal journal;
    private Text contentsText;
    private int currentPage;

    public void NextPage()
    {
        // Stops at the last index, so with 3 pages currentPage never goes past 2.
        if (currentPage < journal.pages.Count - 1)
        {
            currentPage++;
            RefreshPage();
        }
    }

    public void PreviousPage()
    {
        if (currentPage > 0)
        {
            currentPage--;
            RefreshPage();
        }
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    protected override void InnerAwake()
    {
        AddGlobalActionHandler<Journal.UpdatedAction>(this, UpdateEntries);
        // Searches all descendants by name, so the Text must be found here before any page refresh
        // can write to it.
        contentsText = transform.RecursivelyFindChild("ContentsText").GetComponent<Text>();
    }

    protected override void InnerUpdate() { }

    private void UpdateEntries(Journal.UpdatedAction action)
    {
        currentPage = journal.pages.Count - 1;
        RefreshPage();
    }

    private void RefreshPage()
    {
        var lines = journal.pages[currentPage];
        // Shows the page number counting from 1 (index 2 shows as Page 3), then a blank line, then
        // the page's lines one per row.
        contentsText.text = "Page " + (currentPage + 1) + "\n\n" +
                            string.Join("\n", lines.ToArray());
    }
}
