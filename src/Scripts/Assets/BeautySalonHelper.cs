/**
@class BeautySalonHelper
@brief 美容院
*/
using System;
using Newtonsoft.Json.Linq;


internal class BeautySalonHelper : Singleton<BeautySalonHelper>
{
    //修改装扮
    public void OnAskChangeAvt(int eye, int mouth, int adorn, Action<JObject> cb)
    {
        var csData = new CSAskBeautySalonChangeAvt();
        csData.uid = Singleton<PlayerHelper>.InStance().mUID;
        csData.eye = eye;
        csData.mouth = mouth;
        csData.adorn = adorn;
        // On result 2, the player's eye, mouth and adornment come from the values the server
        // returns, not from the arguments, so the server's answer wins; cb receives the response
        // whatever the result.
        UnityHttpHelper.InStance().Post(csData, 10000, resp =>
        {
            var result = (int) resp["result"];
            if (result == 2)
            {
                var nMouth = (int) resp["mouth"];
                var nEye = (int) resp["eye"];
                var nAdorn = (int) resp["adorn"];
                Singleton<PlayerHelper>.InStance().mEyes = nEye;
                Singleton<PlayerHelper>.InStance().mMouth = nMouth;
                Singleton<PlayerHelper>.InStance().mAdorn = nAdorn;
            }

            if (cb == null)
                return;
            cb(resp);
        });
    }
}
