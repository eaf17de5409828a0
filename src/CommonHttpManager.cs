using System.Collections;
using LitJson;
using UnityEngine;

/// <summary>
/// Spending that several panels share. Diamonds are the server's: they are spent through
/// HttpTaskType_OperateDiamond and the balance it answers is kept. Coins are the player's own,
/// spent here and sent with the user data. errorCode -1 means not enough; otherwise it is the
/// request's error code (or the answer's op_code).
/// </summary>
public class CommonHttpManager : Singleton<CommonHttpManager>
{
    public delegate void EventHandler(bool bSuccess, int errorCode);

    public delegate void WeekCardHandler(bool bSuccess, int getType, int errorCode);

    /// <summary>operateType of the OperateDiamond requests sent from here (type 0: spend).</summary>
    public const int OPERATE_RELIVE = 3001;
    public const int OPERATE_UNLOCK_SKIN = 4001;

    /// <summary>Whether a relive that fails for the network shows the weak-network tip; turned off when the battle is left.</summary>
    public bool isShowWeakNet = true;

    /// <summary>The coins are spent at once; the answer comes a frame later, as a request's does (the caller notes what was touched after asking).</summary>
    public void unlockGoldSkinRequest(int skinId, int price, EventHandler handler)
    {
        bool bSuccess = costCoin(price);
        if (bSuccess)
        {
            Singleton<UserDataManager>.Instance.setUnlockSkinId(skinId, true);
            Singleton<UserDataManager>.Instance.syncUserData();
        }
        StartCoroutine(answerNextFrame(handler, bSuccess, bSuccess ? 0 : -1));
    }

    private IEnumerator answerNextFrame(EventHandler handler, bool bSuccess, int errorCode)
    {
        yield return null;
        handler(bSuccess, errorCode);
    }

    public void unlockDiamondSkinRequest(int skinId, int price, EventHandler handler)
    {
        JsonObject business = new JsonObject();
        business.encode("skinId", skinId);
        costDiamond(OPERATE_UNLOCK_SKIN, price, business.getJsonString(), (bool bSuccess, int errorCode) =>
        {
            if (bSuccess)
            {
                Singleton<UserDataManager>.Instance.setUnlockSkinId(skinId, true);
                Singleton<UserDataManager>.Instance.syncUserData();
            }
            handler(bSuccess, errorCode);
        });
    }

    public void reliveByDiamond(double cost, EventHandler handler)
    {
        costDiamond(OPERATE_RELIVE, (int)cost, string.Empty, (bool bSuccess, int errorCode) =>
        {
            if (!bSuccess && errorCode != -1 && isShowWeakNet)
            {
                Singleton<TipsManager>.Instance.showTipOnce(Singleton<LanguageManager>.Instance.getLanguageByTID("server_tips_signal_weak"), new Vector3(0f, Screen.height / 10f * 2f, 0f), false);
            }
            handler(bSuccess, errorCode);
        });
    }

    public void reliveByCoin(int cost, EventHandler handler)
    {
        if (!costCoin(cost))
        {
            handler(false, -1);
            return;
        }
        handler(true, 0);
    }

    /// <summary>
    /// Answers from the week cards the last user-data sync brought: -3 no user yet, -4 no card
    /// bought, else success.
    /// </summary>
    public void refreshWeekCardStateRequest(EventHandler handler)
    {
        NativeDataManager data = Singleton<NativeDataManager>.Instance;
        if (Singleton<UserDataManager>.Instance.UserId == -1)
        {
            handler(false, -3);
        }
        else if (data.getWeekCardPerpetual() <= 0 && data.getWeekCardCommonRemain() <= 0 && data.getWeekCardAdvanceRemain() <= 0
            && data.getWeekCardCommon() <= 0 && data.getWeekCardAdvance() <= 0)
        {
            handler(false, -4);
        }
        else
        {
            handler(true, 0);
        }
    }

    /// <summary>Claims today's reward of a week card (1 common, 2 senior); -4 when there is none to claim.</summary>
    public void weekCardRewardRequest(int weekType, WeekCardHandler handler)
    {
        NativeDataManager data = Singleton<NativeDataManager>.Instance;
        int today = weekType == 1 ? data.getWeekCardCommon() : weekType == 2 ? data.getWeekCardAdvance() : 0;
        if (today <= 0)
        {
            handler(false, weekType, -4);
            return;
        }
        if (weekType == 1)
        {
            data.setWeekCardCommon(0);
        }
        else
        {
            data.setWeekCardAdvance(0);
        }
        handler(true, weekType, 0);
    }

    private bool costCoin(int cost)
    {
        UserDataManager user = Singleton<UserDataManager>.Instance;
        if (user.CoinNum < cost)
        {
            return false;
        }
        user.CoinNum -= cost;
        return true;
    }

    private void costDiamond(int operateType, int num, string business, EventHandler handler)
    {
        UserDataManager user = Singleton<UserDataManager>.Instance;
        if (user.DiamondNum < num)
        {
            handler(false, -1);
            return;
        }
        JsonObject request = new JsonObject();
        request.encode("userId", user.UserId);
        request.encode("deviceId", DeviceHelper.getDeviceId());
        request.encode("idType", 0);
        request.encode("operateType", operateType);
        request.encode("type", 0);
        request.encode("num", num);
        request.encode("business", business);
        Singleton<NetManager>.Instance.call(NetConfig.HttpTaskType.HttpTaskType_OperateDiamond, request, string.Empty, (NetData netData) =>
        {
            Singleton<NetManager>.Instance.RemoveRegisterHttpTime(netData._key);
            if (!netData._isSuccess)
            {
                handler(false, (int)netData._errorCode);
                return;
            }
            DiamondOperate content = JsonMapper.ToObject<DiamondOperate>(netData._data);
            if (content.code != 0 || content.data == null)
            {
                handler(false, content.code);
                return;
            }
            user.DiamondNum = content.data.diamond;
            handler(content.data.op_code == 0, content.data.op_code);
        });
    }
}
