/*
 * Loads the material_recipe table into a dictionary keyed by recipe id; each row gives a stuff id
 * and its count from columns 0 to 2. Start clears the dictionary first, so calling it again
 * reloads rather than duplicates, and FindMaterialRecipe returns null for an unknown id.
 */
using System.Collections.Generic;
using System.Data;
using Mono.Data.Sqlite;

public class MaterialRecipe
{
    public int id = 0;
    public int stuff = 0;
    public int stfNum = 0;
}
public class MaterialRecipeHelper : Singleton<MaterialRecipeHelper>
{
    public Dictionary<int, MaterialRecipe> mMaterialRecipe = new Dictionary<int, MaterialRecipe>();

    public MaterialRecipe FindMaterialRecipe(int id)
    {
        if (mMaterialRecipe.ContainsKey(id))
        {
            return mMaterialRecipe[id];
        }
        return null;
    }


    public void Start()
    {
        mMaterialRecipe.Clear();

        SqliteHelper dbHelper = DBHelper.InStance().GetTleDBHelper();
        SqliteDataReader reader = dbHelper.ReadTable("material_recipe");
        MaterialRecipe info = null;
        while (reader.Read())
        {
            info = new MaterialRecipe();

            info.id = reader.GetInt32(0);
            info.stuff = reader.GetInt32(1);
            info.stfNum = reader.GetInt32(2);
           
            mMaterialRecipe.Add(info.id, info);
        }
        reader.Dispose();

    }
}
