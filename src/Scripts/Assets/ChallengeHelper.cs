/*
 * Caches the player's challenge avatar, score and free-attempt count from server data, and sends
 * commit and challenge requests with them. InitializeLadiesChalleageAvt sets the cache, and
 * OnAskCommitChalleageAvt submits it unchanged. A successful challenge replaces the cache with the
 * values the server returns.
 */
using System;
using Newtonsoft.Json.Linq;

/**
@class ChallengeHelper
@brief 挑战小美拼服装评分
-最高分历史记录服务器上面json保存
*/
internal class ChallengeHelper : Singleton<ChallengeHelper>
{
    public int mChallengeScore;
    public int mChallengeFreeTimes;
    public string mChallengeAvts = string.Empty;

    public void InitializeLadiesChalleageAvt(JToken resp)
    {
        mChallengeAvts = (string) resp["avt"];
        mChallengeScore = (int) resp["score"];
        mChallengeFreeTimes = (int) resp["times"];
    }

    /// <summary>
    /// Sends the cached avatar and score as they stand; the response is not parsed here, only
    /// handed to cb.
    /// </summary>
    public void OnAskCommitChalleageAvt(Action<JObject> cb)
    {
        var csData = new CSAskChallengeCommitAvt();
        csData.uid = Singleton<PlayerHelper>.InStance().mUID;
        csData.name = Singleton<PlayerHelper>.InStance().mName;
        csData.avt = mChallengeAvts;
        csData.score = mChallengeScore;
        UnityHttpHelper.InStance().Post(csData, 10000, resp =>
        {
            if (cb == null)
                return;
            cb(resp);
        });
    }

    public void OnAskChallengeToOtherLadies(string who, Action<JObject> cb)
    {
        var csData = new CSAskChallengeWithSB();
        csData.uid = Singleton<PlayerHelper>.InStance().mUID;
        csData.defier = who;
        UnityHttpHelper.InStance().Post(csData, 10000, resp =>
        {
            var result = (int) resp["result"];
            // On result 2, the free times, avatar string and score are replaced from the response,
            // the star count is added to the depot as material 76, and a completion event carries
            // the win value.
            if (result == 2)
            {
                var won = (int) resp["win"];
                var stars = (int) resp["star"];
                mChallengeFreeTimes = (int) resp["times"];
                mChallengeAvts = (string) resp["savt"];
                mChallengeScore = (int) resp["sscore"];
                Singleton<PlayerHelper>.InStance().AddMaterialToDepot(76, stars);
                Singleton<GameEventDispatcher>.InStance().OnActiveEvent(EGameActionDefine.EACTION_EVENT_CHALLEAGE_COMPLETE,
                    won, 0);
            }

            if (cb == null)
                return;
            cb(resp);
        });
    }
}
