/*
 * Loads map and mission point templates from the "map" and "point" tables into two dictionaries
 * keyed by id and offers lookups into them. Start must run before either Find method, since it
 * creates the dictionaries. Clear empties and nulls them, so lookups after Clear need another
 * Start. While reading points, Start records the highest map id any point refers to in mMaxMap.
 */
using System.Collections.Generic;
using Mono.Data.Sqlite;

/// <summary>
/// Start fills fields from nID to nLastPoint from columns 0 to 6 of the map table; isActive and
/// nPassEva stay at 0.
/// </summary>
public class MissionMap
{
    public int nID = 0;
    public string strName = string.Empty;
    public int nPassCondition = 0;
    public int nPassVal = 0;
    public int nNextMapID = 0;
    public int nFirstPoint = 0;
    public int nLastPoint = 0;
    public int isActive = 0;
    public int nPassEva = 0;
}
/// <summary>
/// Start fills fields from nID to nToWhere from columns 0 to 4 of the point table; isActive is not
/// set.
/// </summary>
public class MissionPoint
{
    public int nID = 0;
    public int nMap = 0;
    public int nNextPoint = 0;
    public int nMissionID = 0;
    public int nToWhere = 0;
    public int isActive = 0;
}
public class MapHelper : Singleton<MapHelper>
{
    public Dictionary<int, MissionMap> mMapTleCollection;
    public Dictionary<int, MissionPoint> mMapPointsCollection;

    /// <summary>
    /// Largest nMap seen across point rows; it starts at 0 and only grows.
    /// </summary>
    public int mMaxMap;


    public MissionMap    FindMissionMap(int id)
    {
        if (mMapTleCollection.ContainsKey (id))
        {
            return mMapTleCollection[id];
        }
        return null;
    }
    public MissionPoint FindMapMissionPoint(int id)
    {
        if (mMapPointsCollection.ContainsKey(id))
        {
            return mMapPointsCollection[id];
        }
        return null;
    }
    public void Start()
    {
        mMapTleCollection = new Dictionary<int, MissionMap>();

        mMapPointsCollection = new Dictionary<int, MissionPoint>();

        SqliteHelper dbHelper = DBHelper.InStance().GetTleDBHelper();
        SqliteDataReader reader = dbHelper.ReadTable("map");
        // An empty table is logged but not treated as an error; the loop then adds nothing.
        if (!reader.HasRows)
        {
            DebugLogManager.Log("地图模板数据为空");
        }

        int localId = 0;
        while (reader.Read())
        {
            MissionMap map = new MissionMap();

            map.nID = reader.GetInt32(0);
            // Column 1 holds a language id, resolved to the display name through LanguageHelper.
            localId = reader.GetInt32(1);
            map.strName = LanguageHelper.InStance().FindLanguage(localId);
            map.nPassCondition = reader.GetInt32(2);
            map.nPassVal = reader.GetInt32(3);
            map.nNextMapID = reader.GetInt32(4);
            map.nFirstPoint = reader.GetInt32(5);
            map.nLastPoint = reader.GetInt32(6);

            // A repeated map id makes Dictionary.Add throw.
            mMapTleCollection.Add( map.nID , map);
        }
        // Disposed before the point reader opens, so only one reader is open at a time.
        reader.Dispose();

        SqliteDataReader pointReader = dbHelper.ReadTable("point");
        if (!pointReader.HasRows)
        {
            DebugLogManager.Log("地图任务点信息表为空");
        }

        while (pointReader.Read())
        {
            MissionPoint point = new MissionPoint();

            point.nID = pointReader.GetInt32(0);
            point.nMap = pointReader.GetInt32(1);
            if (this.mMaxMap < point.nMap)
            {
                this.mMaxMap = point.nMap;
            }
            point.nNextPoint = pointReader.GetInt32(2);
            point.nMissionID = pointReader.GetInt32(3);
            point.nToWhere = pointReader.GetInt32(4);

            mMapPointsCollection.Add( point.nID , point);
        }
        pointReader.Dispose();
    }
    public void Clear()
    {
        if (mMapTleCollection != null)
        {
            mMapTleCollection.Clear();
            mMapTleCollection = null;
        }
        if (mMapPointsCollection != null)
        {
            mMapPointsCollection.Clear();
            mMapPointsCollection = null;
        }
    }
}
