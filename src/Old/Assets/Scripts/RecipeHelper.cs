/*
 * Loads recipe templates from the "recipe" table of the template database into a dictionary keyed
 * by recipe ID. FindRecipe finds nothing until Start has run, and Clear empties the dictionary
 * again.
 */
using UnityEngine;
using System.Collections.Generic;

using Mono.Data.Sqlite;

public class RecipeTle
{
  /// <summary>
  /// Each recipe has six fixed stuff slots, filled from columns 5 to 16 as ID and count pairs.
  /// </summary>
  private const int nRecipeMaxStuff = 6;

  public int nID;
  public int nLucky;
  public int nModifyLuckyMoney;

  public int nNeedMoney;
  public int nRewardItem;

  public int[] nStuffID = new int[nRecipeMaxStuff];
  public int[] nStuffNum = new int[nRecipeMaxStuff];
};

public class RecipeHelper : Singleton<RecipeHelper>
{
  private Dictionary<int, RecipeTle> mRecipeCollection = new Dictionary<int, RecipeTle>();

  /// <summary>
  /// Returns null for an unknown ID.
  /// </summary>
  public RecipeTle FindRecipe(int id)
  {
    if (mRecipeCollection.ContainsKey(id))
      return mRecipeCollection[id];

    return null;
  }

  public void Start()
  {
    SqliteHelper db = Singleton<DBHelper>.InStance().GetTleDBHelper();

    SqliteDataReader reader = db.ReadTable("recipe");
    while (reader.Read())
    {
      RecipeTle tle = new RecipeTle();

      tle.nID = reader.GetInt32(0);
      tle.nLucky = reader.GetInt32(1);
      tle.nModifyLuckyMoney = reader.GetInt32(2);

      tle.nNeedMoney = reader.GetInt32(3);
      tle.nRewardItem = reader.GetInt32(4);

      tle.nStuffID[0] = reader.GetInt32(5);
      tle.nStuffNum[0] = reader.GetInt32(6);

      tle.nStuffID[1] = reader.GetInt32(7);
      tle.nStuffNum[1] = reader.GetInt32(8);

      tle.nStuffID[2] = reader.GetInt32(9);
      tle.nStuffNum[2] = reader.GetInt32(10);

      tle.nStuffID[3] = reader.GetInt32(11);
      tle.nStuffNum[3] = reader.GetInt32(12);

      tle.nStuffID[4] = reader.GetInt32(13);
      tle.nStuffNum[4] = reader.GetInt32(14);

      tle.nStuffID[5] = reader.GetInt32(15);
      tle.nStuffNum[5] = reader.GetInt32(16);

      // A repeated ID in the table, or a second Start without Clear, makes Add throw.
      mRecipeCollection.Add(tle.nID, tle);
    }

    reader.Dispose();
  }

  public void Clear()
  {
    this.mRecipeCollection.Clear();
  }
}
