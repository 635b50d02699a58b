/*
 * Loads clothing templates from the SQLite "attire" table into a jagged array indexed by part and
 * slot, where an item ID encodes both as part * 1000 + slot. Start runs two passes over parts 1 to
 * 15: the first sizes each row from that part's highest ID and also allocates the matching rows of
 * AttrireDepotHelper.mClothDepot, and the second fills the rows. FindAttireTle and FindAttireTleLt
 * read the array afterwards. Clear drops it, so lookups need Start to run again.
 */
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;
using UnityEngine;

public class AttireTleHelper : Singleton<AttireTleHelper>
{
    /// <summary>
    /// Start never allocates row 0, so only rows 1 to 15 hold templates; a slot with no table row
    /// stays null.
    /// </summary>
    public AttireTle[][] AttireTleCollection;

    public AttireTleHelper()
    {
    }

    /// <summary>
    /// Splits the ID into row id / 1000 and slot id % 1000, so 3045 gives row 3, slot 45. ID 0
    /// returns null; rows 16 and up and slots past the end of the row are logged and return null.
    /// </summary>
    public AttireTle FindAttireTle(int id)
    {
        if (id == 0)
            return null;
        if (id / 1000 >= 16)
        {
            DebugLogManager.Log("物品ID错误" + id);
            return null;
        }

        if (id % 1000 >= AttireTleCollection[id / 1000].Length)
        {
            DebugLogManager.Log("未知物品,ID:" + id);
            return null;
        }

        return AttireTleCollection[id / 1000][id % 1000];
    }

    /// <summary>
    /// Returns the shared row itself, so changes made through it show in every later lookup.
    /// </summary>
    public AttireTle[] FindAttireTleLt(AttireTle.EAvtPart part)
    {
        return AttireTleCollection[(int) part];
    }

    public void Start()
    {
        AttireTleCollection = new AttireTle[16][];
        var database = Singleton<DBHelper>.InStance().GetTleDBHelper();
        for (var index = 1; index < 16; ++index)
        {
            var maxIdQuery = string.Format("SELECT MAX(ID) FROM attire WHERE Part = {0}", index);
            var sqliteDataReader = database.ExeQuery(maxIdQuery);
            sqliteDataReader.Read();
            var maxId = sqliteDataReader.GetInt32(0);
            ((DbDataReader) sqliteDataReader).Dispose();
            // Only the last three digits of the highest ID set the row size: a maximum ID of 3045
            // makes row 3 length 46, slots 0 to 45.
            var maxSlot = maxId % 1000;
            AttireTleCollection[index] = new AttireTle[maxSlot + 1];
            // This also replaces that part's depot row in AttrireDepotHelper with fresh empty
            // instances of the same length, so any counts held there are lost.
            Singleton<AttrireDepotHelper>.InStance().mClothDepot[index] = new AttireInst[maxSlot + 1];
            for (var slot = 0;
                slot < Singleton<AttrireDepotHelper>.InStance().mClothDepot[index].Length;
                ++slot)
                Singleton<AttrireDepotHelper>.InStance().mClothDepot[index][slot] = new AttireInst();
        }

        var queryFormat = "SELECT * FROM attire WHERE Part = {0}";
        for (var nPart = 1; nPart < 16; ++nPart)
        {
            var query = string.Format(queryFormat, nPart);
            var sqliteDataReader = database.ExeQuery(query);
            // A null reader stops the loop, and this part and every later part keep only null
            // slots.
            if (sqliteDataReader == null)
            {
                DebugLogManager.Log("初始化服装错误,部位:" + nPart);
                break;
            }

            var nLanguageID = 0;
            while (sqliteDataReader.Read())
            {
                var attireTle = new AttireTle();
                var ordinal = 0;
                var itemId = sqliteDataReader.GetInt32(ordinal);
                attireTle.nItemID = itemId;
                // Columns are read by position, so the order below must match the table's column
                // order: ID, name text ID, level, part, and so on through the chip fields.
                var column = 0;
                nLanguageID = sqliteDataReader.GetInt32(++column);
                attireTle.strName = Singleton<LanguageHelper>.InStance().FindLanguage(nLanguageID);
                attireTle.nLv = sqliteDataReader.GetInt32(++column);
                attireTle.nPart = sqliteDataReader.GetInt32(++column);
                attireTle.nPrice = sqliteDataReader.GetInt32(++column);
                attireTle.nDBuyMoneyType = sqliteDataReader.GetInt32(++column);
                attireTle.nDbuyPrice = sqliteDataReader.GetInt32(++column);
                attireTle.nCanSale = sqliteDataReader.GetInt32(++column);
                nLanguageID = sqliteDataReader.GetInt32(++column);
                attireTle.strDesc = Singleton<LanguageHelper>.InStance().FindLanguage(nLanguageID);
                attireTle.nRecipeID = sqliteDataReader.GetInt32(++column);
                attireTle.nOrigin = sqliteDataReader.GetInt32(++column);
                attireTle.nMissionAcitve = sqliteDataReader.GetInt32(++column);
                attireTle.nCMark = sqliteDataReader.GetInt16(++column);
                attireTle.nVisable = sqliteDataReader.GetInt32(++column);
                attireTle.nChip = sqliteDataReader.GetInt32(++column);
                attireTle.nExChip = sqliteDataReader.GetInt32(++column);
                // The row comes from the item's own ID rather than from the queried part, and the
                // slot must fall inside the size set in the first pass.
                AttireTleCollection[attireTle.nItemID / 1000][attireTle.nItemID % 1000] = attireTle;
            }

            ((DbDataReader) sqliteDataReader).Dispose();
        }
    }

    public void Clear()
    {
        AttireTleCollection = null;
    }
}
