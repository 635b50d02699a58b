/*
 * Tracks one achievement's progress toward a numeric target and announces when it is reached.
 * Achieve holds the achievement's id, name, description, requirement type and target, prize fields
 * and the running nProgress. OnAction receives a game action as a (param, val) pair and reads it
 * according to nAchieveExpType. Counting requirements add one, or val, for each matching action.
 * Wardrobe ownership requirements instead recount active items through the attire depot singleton
 * and overwrite nProgress. When nProgress reaches the target it is clamped to it, and an
 * EACTION_ACHIEVE_ACTIVE event carrying nAchieveID is dispatched through GameEventDispatcher;
 * after that, further actions are ignored.
 */
using UnityEngine;
#region


public class Achieve
{
    public int nAchieveID = 0;
    public string strAchieveName = string.Empty;
    public string strAchieveDesc = string.Empty;

    public LadiesAchieveStatus status = new LadiesAchieveStatus();

    /// <summary>
    /// OnAction casts this to ELadiesCensusIndx to choose how an action is counted. A value with no
    /// matching case only logs a message and leaves progress unchanged.
    /// </summary>
    public int nAchieveExpType = 0;
    /// <summary>
    /// Target and ceiling for nProgress. Reaching it triggers the completion event and clamps
    /// progress to exactly this value.
    /// </summary>
    public int nAchieveExpParam = 0;

    public int nAchievePrizeType = 0;
    public int nAchievePrizeParam1 = 0;
    public int nAchievePrizeParam2 = 0;

    /// <summary>
    /// Current count toward nAchieveExpParam. Counter requirements raise it step by step, but
    /// ownership requirements replace it with a fresh recount, so it can also drop between calls.
    /// </summary>
    public int nProgress = 0;

    /// <summary>
    /// param and val mean different things for each requirement type: an attire or material
    /// template id, a suit id, a win/lose flag, a heart-arena hit enum, or an amount to add. A case
    /// whose condition fails leaves progress alone, so an action that does not concern this
    /// achievement changes nothing.
    /// </summary>
    public void OnAction(int param, int val)
    {
        // The achievement is already complete. Returning here keeps progress capped and stops the
        // completion event from being dispatched a second time.
        if (nProgress >= nAchieveExpParam)
        {
            return;
        }

        switch ((ELadiesCensusIndx)nAchieveExpType)
        {
            // Ownership requirement: only an acquired attire of the matching part triggers a
            // recount. The count is every depot instance of that part with a nonzero nActiveFlag,
            // written over nProgress rather than added to it; for example, hair instances flagged
            // 1, 0, 1 give progress 2. A null depot array leaves progress as it was.
            case ELadiesCensusIndx.ECENSUSINDX_CLOTHDEPOT_OWNHAIR:
                {
                    AttireTle avtTle = Singleton<AttireTleHelper>.InStance().FindAttireTle(param);
                    if (avtTle.nPart == (int)AttireTle.EAvtPart.HAIRFRONT)
                    {
                        AttireInst[] ainst2 = Singleton<AttrireDepotHelper>.InStance().FindAttireTypeDepot((AttireTle.EAvtPart)avtTle.nPart);
                        int num2 = 0;
                        if (ainst2 != null)
                        {
                            for (int k = 0; k < ainst2.Length; k++)
                            {
                                if (ainst2[k].nActiveFlag == 0)
                                {
                                    continue;
                                }
                                num2++;
                            }
                            nProgress = num2;
                        }
                    }
                    break;
                }
            // Same recount as the hair case, but for dresses.
            case ELadiesCensusIndx.ECENSUSINDX_CLOTHDEPOT_OWNDRESS:
                {
                    AttireTle avtTle = Singleton<AttireTleHelper>.InStance().FindAttireTle(param);
                    if (avtTle.nPart == (int)AttireTle.EAvtPart.DRESS)
                    {
                        AttireInst[] ainst3 = Singleton<AttrireDepotHelper>.InStance().FindAttireTypeDepot((AttireTle.EAvtPart)avtTle.nPart);
                        int num3 = 0;
                        if (ainst3 != null)
                        {
                            for (int k = 0; k < ainst3.Length; k++)
                            {
                                if (ainst3[k].nActiveFlag == 0)
                                {
                                    continue;
                                }
                                num3++;
                            }
                            nProgress = num3;
                        }
                    }
                    break;
                }
            // The overcoat, cloth, pants, socks and shoes cases below repeat the same recount,
            // each keyed to its own part.
            case ELadiesCensusIndx.ECENSUSINDX_CLOTHDEPOT_OWNOVERCOAT:
                {
                    AttireTle avtTle = Singleton<AttireTleHelper>.InStance().FindAttireTle(param);
                    if (avtTle.nPart == (int)AttireTle.EAvtPart.OVERCOAT)
                    {
                        AttireInst[] ainst4 = Singleton<AttrireDepotHelper>.InStance().FindAttireTypeDepot((AttireTle.EAvtPart)avtTle.nPart);
                        int num4 = 0;
                        if (ainst4 != null)
                        {
                            for (int k = 0; k < ainst4.Length; k++)
                            {
                                if (ainst4[k].nActiveFlag == 0)
                                {
                                    continue;
                                }
                                num4++;
                            }
                            nProgress = num4;
                        }
                    }
                    break;
                }
            case ELadiesCensusIndx.ECENSUSINDX_CLOTHDEPOT_OWNCLOTH:
                {
                    AttireTle avtTle = Singleton<AttireTleHelper>.InStance().FindAttireTle(param);
                    if (avtTle.nPart == (int)AttireTle.EAvtPart.CLOTH)
                    {
                        AttireInst[] ainst5 = Singleton<AttrireDepotHelper>.InStance().FindAttireTypeDepot((AttireTle.EAvtPart)avtTle.nPart);
                        int num5 = 0;
                        if (ainst5 != null)
                        {
                            for (int k = 0; k < ainst5.Length; k++)
                            {
                                if (ainst5[k].nActiveFlag == 0)
                                {
                                    continue;
                                }
                                num5++;
                            }
                            nProgress = num5;
                        }
                    }
                    break;
                }
            case ELadiesCensusIndx.ECENSUSINDX_CLOTHDEPOT_OWNPANTS:
                {
                    AttireTle avtTle = Singleton<AttireTleHelper>.InStance().FindAttireTle(param);
                    if (avtTle.nPart == (int)AttireTle.EAvtPart.PANTS)
                    {
                        AttireInst[] ainst6 = Singleton<AttrireDepotHelper>.InStance().FindAttireTypeDepot((AttireTle.EAvtPart)avtTle.nPart);
                        int num6 = 0;
                        if (ainst6 != null)
                        {
                            for (int k = 0; k < ainst6.Length; k++)
                            {
                                if (ainst6[k].nActiveFlag == 0)
                                {
                                    continue;
                                }
                                num6++;
                            }
                            nProgress = num6;
                        }
                    }
                    break;
                }
            case ELadiesCensusIndx.ECENSUSINDX_CLOTHDEPOT_OWNSOCKS:
                {
                    AttireTle avtTle = Singleton<AttireTleHelper>.InStance().FindAttireTle(param);
                    if (avtTle.nPart == (int)AttireTle.EAvtPart.SOCKS)
                    {
                        AttireInst[] ainst7 = Singleton<AttrireDepotHelper>.InStance().FindAttireTypeDepot((AttireTle.EAvtPart)avtTle.nPart);
                        int num7 = 0;
                        if (ainst7 != null)
                        {
                            for (int k = 0; k < ainst7.Length; k++)
                            {
                                if (ainst7[k].nActiveFlag == 0)
                                {
                                    continue;
                                }
                                num7++;
                            }
                            nProgress = num7;
                        }
                    }
                    break;
                }
            case ELadiesCensusIndx.ECENSUSINDX_CLOTHDEPOT_OWNSHOOES:
                {
                    AttireTle avtTle = Singleton<AttireTleHelper>.InStance().FindAttireTle(param);
                    if (avtTle.nPart == (int)AttireTle.EAvtPart.SHOOES)
                    {
                        AttireInst[] ainst = Singleton<AttrireDepotHelper>.InStance().FindAttireTypeDepot((AttireTle.EAvtPart)avtTle.nPart);
                        int num = 0;
                        if (ainst != null)
                        {
                            for (int k = 0; k < ainst.Length; k++)
                            {
                                if (ainst[k].nActiveFlag == 0)
                                {
                                    continue;
                                }
                                num++;
                            }
                            nProgress = num;
                        }
                    }
                    break;
                }
            // Accessory ownership spans several parts. An acquired item of any listed accessory
            // part triggers a recount summed across all of them; for example, two active necklaces
            // plus one active bag give progress 3.
            case ELadiesCensusIndx.ECENSUSINDX_CLOTHDEPOT_OWNACCESS:
                {
                    AttireTle avtTle = Singleton<AttireTleHelper>.InStance().FindAttireTle(param);
                    if (avtTle.nPart == (int)AttireTle.EAvtPart.NECKLACE || avtTle.nPart == (int)AttireTle.EAvtPart.EARRINGS || avtTle.nPart == (int)AttireTle.EAvtPart.BRACELET
                        || avtTle.nPart == (int)AttireTle.EAvtPart.WAISTDEC || avtTle.nPart == (int)AttireTle.EAvtPart.HEADDRESS || avtTle.nPart == (int)AttireTle.EAvtPart.ANKLET
                        || avtTle.nPart == (int)AttireTle.EAvtPart.HEADDRESS || avtTle.nPart == (int)AttireTle.EAvtPart.BAG)
                    {
                        // Parts summed for the accessory count. A part whose depot lookup returns
                        // null adds nothing.
                        AttireTle.EAvtPart[] accessParts = { AttireTle.EAvtPart.NECKLACE, AttireTle.EAvtPart.EARRINGS, AttireTle.EAvtPart.BRACELET,
                            AttireTle.EAvtPart.WAISTDEC, AttireTle.EAvtPart.HEADDRESS, AttireTle.EAvtPart.ANKLET, AttireTle.EAvtPart.BAG };
                        int num8 = 0;
                        foreach (AttireTle.EAvtPart accessPart in accessParts)
                        {
                            AttireInst[] ainst8 = Singleton<AttrireDepotHelper>.InStance().FindAttireTypeDepot(accessPart);
                            if (ainst8 != null)
                            {
                                for (int k = 0; k < ainst8.Length; k++)
                                {
                                    if (ainst8[k].nActiveFlag == 0)
                                    {
                                        continue;
                                    }
                                    num8++;
                                }
                            }
                        }
                        nProgress = num8;
                    }
                    break;
                }
            // Plain counter: each call adds one, whatever param and val are.
            case ELadiesCensusIndx.ECENSUSINDX_MAPMISSION_FINISHNUM:
                nProgress++;
                break;
            // Exploration time adds the amount passed in val instead of counting calls.
            case ELadiesCensusIndx.ECENSUSINDX_BSTREET_EXPLORTIME:
                nProgress += val;
                break;
            case ELadiesCensusIndx.ECENSUSINDX_CLOTHMAKE_MAKETIMES:
                nProgress++;
                break;
            case ELadiesCensusIndx.ECENSUSINDX_MAGICROOM_MIHITS:
                nProgress++;
                break;
            case ELadiesCensusIndx.ECENSUSINDX_MAGICROOM_MEHITS:
                nProgress++;
                break;
            case ELadiesCensusIndx.ECENSUSINDX_MAGICROOM_HAHITS:
                nProgress++;
                break;
            case ELadiesCensusIndx.ECENSUSINDX_SUITHORNOR_OWNNUM:
                {
                    // An id that fails the suit check returns straight away. Progress is
                    // unchanged, so the completion check would not pass anyway.
                    bool ret = Singleton<SuitHornorHelper>.InStance().IsSuitOk(param);
                    if (!ret)
                        return;

                    ++nProgress;
                    break;
                }
            case ELadiesCensusIndx.ECENSUSINDX_BEAUTYCONTEST_JOIN:
                nProgress++;
                break;
            case ELadiesCensusIndx.ECENSUSINDX_BEAUTYCONTEST_RATER:
                nProgress++;
                break;
            case ELadiesCensusIndx.ECENSUSINDX_MATERIAL_OWNGOLDMATERIAL:
                {
                    // Only materials whose template level is gold count, and val gives how many
                    // were gained; for example, val 3 for a gold material adds 3.
                    MaterialTle materialTle = Singleton<MaterialTleHelper>.InStance().FindMaterialTle(param);
                    if (materialTle.nLev == (int)EMaterialLv.EMaterial_LV_Gold)
                    {
                        nProgress += val;
                    }
                    break;
                }
            case ELadiesCensusIndx.ECENSUSINDX_FLASHING_TIMES:
                nProgress++;
                break;
            case ELadiesCensusIndx.ECENSUSINDX_BEAUTYCOMPETITION_JOIN:
                nProgress++;
                break;
            // Wins and losses share one action: param 0 is a loss and any other value is a win.
            // Each achievement counts only the outcome that matches its own type; for example, a
            // LOSE achievement given param 1 stays unchanged.
            case ELadiesCensusIndx.ECENSUSINDX_CHALLEAGE_WIN:
            case ELadiesCensusIndx.ECENSUSINDX_CHALLEAGE_LOSE:
                {
                    if (param == 0 && nAchieveExpType == (int)ELadiesCensusIndx.ECENSUSINDX_CHALLEAGE_LOSE)
                    {
                        nProgress++;
                    }
                    else if (param != 0 && nAchieveExpType == (int)ELadiesCensusIndx.ECENSUSINDX_CHALLEAGE_WIN)
                    {
                        nProgress++;
                    }
                    break;
                }
            case ELadiesCensusIndx.ECENSUSINDX_DAILYEXCHANGE_TIMES:
                ++nProgress;
                break;
            // Nothing is counted here. The early return guarantees progress is below target, so
            // the completion check below cannot fire on this path.
            case ELadiesCensusIndx.ECENSUSINDX_FRIENDS_NUM:
                break;
            // All hit-count achievements receive the same action. param is read as an
            // EHeartArenaHits value, and progress rises only when it matches this achievement's
            // own hit count; for example, a FIVEHITS achievement ignores EHEARTARENA_HITS_3.
            // Values outside the eight listed hit counts change nothing.
            case ELadiesCensusIndx.ECENSUSINDX_HEARTARENA_THREEHITS:
            case ELadiesCensusIndx.ECENSUSINDX_HEARTARENA_FOURHITS:
            case ELadiesCensusIndx.ECENSUSINDX_HEARTARENA_FIVEHITS:
            case ELadiesCensusIndx.ECENSUSINDX_HEARTARENA_SIXHITS:
            case ELadiesCensusIndx.ECENSUSINDX_HEARTARENA_SEVENHITS:
            case ELadiesCensusIndx.ECENSUSINDX_HEARTARENA_EIGHTHITS:
            case ELadiesCensusIndx.ECENSUSINDX_HEARTARENA_NINEHITS:
            case ELadiesCensusIndx.ECENSUSINDX_HEARTARENA_TENHITS:
                {
                    switch ((EHeartArenaHits)param)
                    {
                        case EHeartArenaHits.EHEARTARENA_HITS_3:
                            {
                                if (nAchieveExpType == (int)ELadiesCensusIndx.ECENSUSINDX_HEARTARENA_THREEHITS)
                                {
                                    nProgress++;
                                }
                                break;
                            }
                        case EHeartArenaHits.EHEARTARENA_HITS_4:
                            {
                                if (nAchieveExpType == (int)ELadiesCensusIndx.ECENSUSINDX_HEARTARENA_FOURHITS)
                                {
                                    nProgress++;
                                }
                                break;
                            }
                        case EHeartArenaHits.EHEARTARENA_HITS_5:
                            {
                                if (nAchieveExpType == (int)ELadiesCensusIndx.ECENSUSINDX_HEARTARENA_FIVEHITS)
                                {
                                    nProgress++;
                                }
                                break;
                            }
                        case EHeartArenaHits.EHEARTARENA_HITS_6:
                            {
                                if (nAchieveExpType == (int)ELadiesCensusIndx.ECENSUSINDX_HEARTARENA_SIXHITS)
                                {
                                    nProgress++;
                                }
                                break;
                            }
                        case EHeartArenaHits.EHEARTARENA_HITS_7:
                            {
                                if (nAchieveExpType == (int)ELadiesCensusIndx.ECENSUSINDX_HEARTARENA_SEVENHITS)
                                {
                                    nProgress++;
                                }
                                break;
                            }
                        case EHeartArenaHits.EHEARTARENA_HITS_8:
                            {
                                if (nAchieveExpType == (int)ELadiesCensusIndx.ECENSUSINDX_HEARTARENA_EIGHTHITS)
                                {
                                    nProgress++;
                                }
                                break;
                            }
                        case EHeartArenaHits.EHEARTARENA_HITS_9:
                            {
                                if (nAchieveExpType == (int)ELadiesCensusIndx.ECENSUSINDX_HEARTARENA_NINEHITS)
                                {
                                    nProgress++;
                                }
                                break;
                            }
                        case EHeartArenaHits.EHEARTARENA_HITS_10:
                            {
                                if (nAchieveExpType == (int)ELadiesCensusIndx.ECENSUSINDX_HEARTARENA_TENHITS)
                                {
                                    nProgress++;
                                }
                                break;
                            }
                    }
                    break;
                }
            // More plain counters that add one per call.
            case ELadiesCensusIndx.ECENSUSINDX_MISSIONDAILYSALE_FINISHNUM:
            case ELadiesCensusIndx.ECENSUSINDX_MISSIONORDER_FINISHNUM:
            case ELadiesCensusIndx.ECENSUSINDX_SHARE_TIMES:
                ++nProgress;
                break;
            // An unrecognised requirement type logs a message that includes nAchieveExpType and
            // leaves progress unchanged.
            default:
                DebugLogManager.Log("δ֪�������ɾ���������:" + this.nAchieveExpType);
                break;
        }

        // Clamping to the target makes the next call take the early return, so the event fires
        // once each time the target is reached. For example, with target 10, progress 9 and val 5
        // for exploration time, progress ends at 10, not 14.
        if (nProgress >= nAchieveExpParam)
        {
            nProgress = nAchieveExpParam;
            Singleton<GameEventDispatcher>.InStance().OnActiveEvent(EGameActionDefine.EACTION_ACHIEVE_ACTIVE, nAchieveID, 0);
        }
    }
}
#endregion
