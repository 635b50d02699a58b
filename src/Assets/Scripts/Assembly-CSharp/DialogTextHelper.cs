/*
 * Loads the "talk" table into a dictionary keyed by text id when Start runs. Column 3 is a
 * language id that is resolved through LanguageHelper at load time, so LanguageHelper must be
 * started first. FindDialogText returns null for an unknown id, and a repeated id throws during
 * load. Clear nulls the dictionary, so lookups before Start or after Clear throw.
 */
using System.Collections.Generic;

public class DialogTextHelper : Singleton<DialogTextHelper>
{
    private Dictionary<int, DialogText> mDialogCollection;

    public DialogText FindDialogText(int id)
    {
        if (!this.mDialogCollection.ContainsKey(id))
        {
            return null;
        }
        return this.mDialogCollection[id];
    }

    public void Start()
    {
        this.mDialogCollection = new Dictionary<int, DialogText>();
        SqliteHelper tleDBHelper = Singleton<DBHelper>.InStance().GetTleDBHelper();
        Mono.Data.Sqlite.SqliteDataReader reader = tleDBHelper.ReadTable("talk");
        int langId = 0;
        while (reader.Read())
        {
            DialogText item = new DialogText {
                nTxtID = reader.GetInt32(0),
                nSpeaker = reader.GetInt32(1),
                nSpeakerFeeling = reader.GetInt32(2),
                strText = Singleton<LanguageHelper>.InStance().FindLanguage(langId = reader.GetInt32(3)),
                nListener = reader.GetInt32(4),
                nListenerFeeling = reader.GetInt32(5)
            };
            this.mDialogCollection.Add(item.nTxtID, item);
        }
        reader.Dispose();
    }

    public void Clear()
    {
        this.mDialogCollection = null;
    }
}
