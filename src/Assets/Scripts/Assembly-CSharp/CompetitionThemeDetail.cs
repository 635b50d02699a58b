/// <summary>
/// Holds one row of the competition table. The constructor pre-sizes 16 cloth parts of 5 slots
/// each, in both id and value arrays, plus 3 session prizes, so the loader can write by index
/// without allocating.
/// </summary>
public class CompetitionThemeDetail
{
    public uint mThemeID;
    public string mThemeName;
    public uint[] mTalk;
    public uint mBackImg;
    public string mBackImgBundle;
    public uint[][] mCloths;
    public uint[][] mClothVal;
    public uint[] mSessionPrize;

    public CompetitionThemeDetail()
    {
        this.mThemeName = string.Empty;
        this.mBackImgBundle = string.Empty;
        this.mCloths = new uint[0x10][];
        this.mClothVal = new uint[0x10][];
        for (int i = 0; i < 0x10; i++)
        {
            this.mCloths[i] = new uint[5];
            this.mClothVal[i] = new uint[5];
        }
        this.mSessionPrize = new uint[3];
    }
}
