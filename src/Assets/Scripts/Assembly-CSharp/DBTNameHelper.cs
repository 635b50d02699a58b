/// <summary>
/// Names the content database file and its tables as constants. The file name equals the one
/// DBHelper.Start opens, and the table names equal the literals passed to ReadTable by the loaders,
/// such as "competition" and "talk". Renaming a table in the database means changing both the
/// constant and any loader that passes its own literal.
/// </summary>
public class DBTNameHelper
{
    public const string strDBEtcName = "etc.unity3d";
    public const string strDBTableLanguageTleName = "language";
    public const string strDBTableAttireTleName = "attire";
    public const string strDBTableBusinessStreetTleName = "street";
    public const string strDBTableMaterialTleName = "material";
    public const string strDBTableMaterialRecipeName = "material_recipe";
    public const string strDBTableShopFloorName = "floor";
    public const string strDBTableShopCarpetName = "carpet";
    public const string strDBTableRecipeName = "recipe";
    public const string strDBTableOrderTleName = "mission_order";
    public const string strDBTableMissionTleName = "mission";
    public const string strDBTableMissionTalkName = "talk";
    public const string strDBTableCatSayName = "catquote";
    public const string strDBTableMapMissionPt = "point";
    public const string strDBTableMapTleName = "map";
    public const string strDBTableTleEvaName = "missioneva";
    public const string strDBTableAchieveTleName = "achieve";
    public const string strDBTableCompetitionTheme = "competition";
    public const string strDBTableMagicRoomEtcName = "magicroometc";
    public const string strDBTableSuitHornorTleName = "suit";
    public const string strDBTableEnlivePrizesTleName = "enliven_prizes";
    public const string strDBTableEnliveOptionsTleName = "enliven_options";
    public const string strDBTableAdviseTleName = "advise";
    public const string strDBTableOutpostTleName = "outpust";
    public const string strDBTableClothRoomBgName = "bg";
    public const string strDBTableCoilBankName = "coil_bank";
    public const string strDBTableNickName = "nick";
}
