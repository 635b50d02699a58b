/*
 * Loads material templates from the "material" table into a dictionary keyed by id, resolving name
 * and description through LanguageHelper and splitting column 4 into Origins. Start creates the
 * dictionary, so FindMaterialTle needs Start first, and again after Clear nulls it. In that state
 * GetTleCollectionNum returns 0 instead of failing.
 */
using System.Collections.Generic;
using System.Data;
using Mono.Data.Sqlite;


public class MaterialTleHelper : Singleton<MaterialTleHelper>
{
    Dictionary<int, MaterialTle> mMaterialTleCollection;

    public int GetTleCollectionNum()
    {
        int num = 0;

        if (mMaterialTleCollection != null)
        {
            num = mMaterialTleCollection.Count;
        }

        return num;
    }

    public MaterialTle FindMaterialTle(int id)
    {
        if (mMaterialTleCollection.ContainsKey(id))
        {
            return mMaterialTleCollection[id];
        }

        return null;
    }

    public void Start()
    {
        mMaterialTleCollection = new Dictionary<int, MaterialTle>();

        SqliteHelper dbHelper = DBHelper.InStance().GetTleDBHelper();
        SqliteDataReader reader = dbHelper.ReadTable("material");

        int localId = 0;    
        while (reader.Read())
        {
            MaterialTle material = new MaterialTle();

            material.nID = reader.GetInt32(0);
            localId = reader.GetInt32(1);
            material.strName = LanguageHelper.InStance().FindLanguage(localId);
            material.nLev = reader.GetInt32(2);
            material.nPrice = reader.GetInt32(3);
            
            string Origins = reader.GetString(4);
            Common.UnserializeDotString(Origins, ref material.Origins);//对象构成描述
            material.nCanSell = reader.GetInt32(5);
            // Column 6 is a second language id, reusing localId, and resolves to the description.
            localId = reader.GetInt32(6);

      
            

            material.nDesc = LanguageHelper.InStance().FindLanguage(localId);


            mMaterialTleCollection.Add(material.nID,material);
        }

        reader.Dispose();
    }

    public void Clear()
    {
        if (mMaterialTleCollection != null)
        {
            mMaterialTleCollection.Clear();
            mMaterialTleCollection = null;
        }
    }
}
