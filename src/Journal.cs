/*
 * Keeps numbered journal entries in pages of strings. AddEntryAction is handled globally, so any
 * entity can announce one. Each entry gets the next number, goes onto the last page, and is
 * followed by an UpdatedAction announcement. A new page starts when the last page's text already
 * totals 400 characters or more. At start, the first line of the Intro text resource becomes entry
 * 1.
 */
using UnityEngine;
using Framework.Entities;
using Framework.InteractionSystem;
using Framework.Sharing;
using System.Collections.Generic;

public class Journal : CoreBehaviour
{
    int entryNumber;
    public List<List<string>> pages;
    public int pageMaxEntryCount = 6;

    public class AddEntryAction : CoreAction
    {
        public string entry;

        public AddEntryAction(string entry)
        {
            this.entry = entry;
        }
    }

    public class UpdatedAction : CoreAction
    {
    }

    /// <summary>
    /// Returns the asset's text split on '\n', or null when no TextAsset of that name exists in
    /// Resources. Files with Windows line endings keep a trailing '\r' on each line.
    /// </summary>
    public static string[] LoadText(string fileName)
    {
        Debug.Log("Load: " + fileName);
        TextAsset textAsset = Resources.Load(fileName) as TextAsset;
        if (textAsset != null)
        {
            Debug.Log("File found");
            return textAsset.text.Split('\n');
        }
        else
            return null;
    }

    public List<string> GetCurrentPage()
    {
        // Never empty once InnerAwake has run, since it adds the first page.
        return pages[pages.Count - 1];
    }

    protected override void InnerAwake()
    {
        AddGlobalActionHandler<AddEntryAction>(this, AddEntry);
        pages = new List<List<string>>();
        pages.Add(new List<string>());
    }

    protected override void InnerStart()
    {
        AddEntry(new AddEntryAction(LoadText("Intro")[0]));
    }

    protected override void InnerUpdate()
    {
        
    }

    void OnDestroy()
    {
        // Removes the global AddEntryAction subscription made in InnerAwake.
        ServiceLocator<ActionMediator, NullActionMediator>.Get().Unsubscribe<AddEntryAction>(this);
    }

    void AddEntry(AddEntryAction action)
    {
        int total = 0;
        entryNumber++;
        // The count includes the "Entry N" prefix and newlines. The entry that crosses 400 stays
        // on its page, so a page can exceed 400: for example, at 390 a 50-character entry lands
        // there, and the next one opens a new page.
        GetCurrentPage().ForEach(i => total += i.Length);
        if (total >= 400)
        {
            pages.Add(new List<string>());
        }

        GetCurrentPage().Add("Entry " + entryNumber + "\n" + action.entry + "\n");
        Announce(new UpdatedAction());
    }
}
