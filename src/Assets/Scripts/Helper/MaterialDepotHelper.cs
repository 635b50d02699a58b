/*
 * Keeps the player's material counts keyed by material id. InitializeMaterialDepotInfo replaces
 * the whole set from a server token. AddMaterial adjusts one entry, creating it at zero when
 * missing, and raises a new-material event for positive changes. While the Valentine activity
 * exists it also bumps the rose counters for ids 85 and 86.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
public class MaterialDepotHelper : Singleton<MaterialDepotHelper>
{
 
    public const int nMaterialMaxOverlap = 200;
   
    public Dictionary<int, LadiesAsset> mMaterialContainer = new Dictionary<int, LadiesAsset>();


    public void Clear()
    {
        this.mMaterialContainer.Clear();
    }
    public LadiesAsset FindMaterial(int id)
    {
        if (mMaterialContainer.ContainsKey(id))
        {
            return mMaterialContainer[id];
        }
        return null;
    }


    public void InitializeMaterialDepotInfo(JToken resp)
    {
        mMaterialContainer.Clear();

        LadiesAsset asset = null;

        JObject infoObj = JObject.Parse(resp["info"].ToString());

        foreach (KeyValuePair<string, JToken> kv in infoObj)
        {
            asset = new LadiesAsset();
            asset.id = int.Parse(kv.Value["id"].ToString());
            asset.num = int.Parse(kv.Value["num"].ToString());

            mMaterialContainer.Add(asset.id, asset);

        }
    }


    /// <summary>
    /// num may be negative: it is added as is, with no check that the result stays at or above
    /// zero, and the event fires only for num &gt; 0.
    /// </summary>
    public void AddMaterial(int id, int num)
    {
        LadiesAsset matAsset = this.FindMaterial(id);

        if (matAsset == null)
        {

            matAsset = new LadiesAsset();
            matAsset.id = id;
            matAsset.num = 0;

            mMaterialContainer.Add(id, matAsset);
        }

        matAsset.num += num;
        if (num > 0)
        {
            GameEventDispatcher.InStance().OnActiveEvent(EGameActionDefine.EACTION_EVENT_MATERIALDEPOT_NEWMATERIAL, id , num);
        
            
        }

   
        // These counters rise by one per call, not by num, and they rise for negative num as well.
        if (ActivitiesHelper.InStance().FindActivity(EAcitivityType.EActivity_Valentine) != null)
        {
            if (id == 85)//粉色玫瑰
            {
                ValentineHelper.InStance().mPinkRoseToday++;
            }
            else if (id == 86)//蓝色玫瑰
            {
                ValentineHelper.InStance().mBlueRoseToday++;
            }
        }
     
    }
}
