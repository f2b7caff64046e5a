/// <summary>
/// Builds and serves a static shop catalogue: character, friend and item descriptions,
/// bonus-ability pools, loading tips, a player-level table and fixed-size price arrays.
/// InitShopInfo runs the steps in order. The Read methods append hard-coded entries, plus CSV rows
/// for levels, to static lists. The Make methods then look those entries up by type and copy them
/// into price slots, with prices from GameSceneInfo's bullet and friend tables. The Get methods
/// search the lists linearly by type and copy the first match into an object the caller supplies.
/// </summary>
[System.Serializable]
public class ShopInfo : UnityEngine.MonoBehaviour {
    /// <summary>
    /// Character entries keyed by mType and appended by ReadScriptCharInfo; lookups stop at the
    /// first match, so a later entry with a repeated type would never be returned.
    /// </summary>
    [System.NonSerialized]
    public static System.Collections.Generic.List<ScriptCharInfo> gScriptCharInfo = new System.Collections.Generic.List<ScriptCharInfo>();
    /// <summary>
    /// Friend entries keyed by mType (65537 upward), appended by ReadScriptFriendInfo and searched
    /// by GetScriptFriendInfo and SetFriendShopInfo.
    /// </summary>
    [System.NonSerialized]
    public static System.Collections.Generic.List<ScriptFriendInfo> gScriptFriendInfo = new System.Collections.Generic.List<ScriptFriendInfo>();
    /// <summary>
    /// Item entries: weapons 1–5, consumables 196609–196616 and currency purchases -3 to -1.
    /// SetItemShopInfo copies names, descriptions and sprites from here, so a type must be listed
    /// before a shop slot can use it.
    /// </summary>
    [System.NonSerialized]
    public static System.Collections.Generic.List<ScriptItemInfo> gScriptItemInfo = new System.Collections.Generic.List<ScriptItemInfo>();
    /// <summary>
    /// Pool for GetBonusAbilityInfoForChar, which picks an entry by the remainder of a random value
    /// divided by the pool size, so each entry's share depends on how many are listed.
    /// </summary>
    [System.NonSerialized]
    public static System.Collections.Generic.List<BonusAbilityInfo> gScriptBonusAbilityInfoForChar = new System.Collections.Generic.List<BonusAbilityInfo>();
    /// <summary>
    /// Friend-side pool filled by ReadScriptBonusAbilityInfo with group 1 entries.
    /// </summary>
    [System.NonSerialized]
    public static System.Collections.Generic.List<BonusAbilityInfo> gScriptBonusAbilityInfoForFriend = new System.Collections.Generic.List<BonusAbilityInfo>();

    /// <summary>
    /// Character shop rows indexed by slot; MakeCharShopInfo writes slots 0–4, and any index passed
    /// to SetCharShopInfo must stay below the capacity of 20.
    /// </summary>
    [System.NonSerialized]
    public static ShopCharPriceInfo[] shopCharList = new ShopCharPriceInfo[20];
    /// <summary>
    /// Friend shop rows; MakeFriendShopInfo writes slots 0–11 of the 20.
    /// </summary>
    [System.NonSerialized]
    public static ShopFriendPriceInfo[] shopFriendList = new ShopFriendPriceInfo[20];
    /// <summary>
    /// Item shop rows with capacity 50; the index is the shop position, and MakeItemShopInfo writes
    /// slots 0–4 and 11–21, leaving 5–10 as they are.
    /// </summary>
    [System.NonSerialized]
    public static ShopItemPriceInfo[] shopItemList = new ShopItemPriceInfo[50];
    /// <summary>
    /// Cash-pack rows; MakeCashPriceInfo sets slots 0–3 of the 8.
    /// </summary>
    [System.NonSerialized]
    public static ShopMoneyPriceInfo[] shopCashPriceList = new ShopMoneyPriceInfo[8];
    /// <summary>
    /// Money-pack rows; MakeMoneyPriceInfo sets slots 0–4 of the 10.
    /// </summary>
    [System.NonSerialized]
    public static ShopMoneyPriceInfo[] shopMoneyPriceList = new ShopMoneyPriceInfo[10];
    /// <summary>
    /// Coin-pack rows; MakeCoinPriceInfo sets slots 0–4 of the 10.
    /// </summary>
    [System.NonSerialized]
    public static ShopMoneyPriceInfo[] shopCoinPriceList = new ShopMoneyPriceInfo[10];

    /// <summary>
    /// Plain tip strings appended by ReadScriptGameTip, kept in the order of the Add calls.
    /// </summary>
    [System.NonSerialized]
    public static System.Collections.Generic.List<string> gGameTip = new System.Collections.Generic.List<string>();

    /// <summary>
    /// Loading tips, each pairing a sprite name with a message, appended by
    /// ReadScriptLoadingGameTip.
    /// </summary>
    [System.NonSerialized]
    public static System.Collections.Generic.List<GameTipInfo> gLoadingGameTip = new System.Collections.Generic.List<GameTipInfo>();
    /// <summary>
    /// Level rows parsed from the playerleveltable CSV; GetScriptPlayerLevelInfo searches them by
    /// mLevel.
    /// </summary>
    [System.NonSerialized]
    public static System.Collections.Generic.List<PlayerLevelInfo> gScriptpPlayerLevelTable = new System.Collections.Generic.List<PlayerLevelInfo>();

    /// <summary>
    /// True when the bits kept by Define.ITEM_CATEGORY_MASK are all zero; the character types
    /// registered here are 1–5.
    /// </summary>
    public static bool IsCharacter(int type) {
        return 0 == (type & Define.ITEM_CATEGORY_MASK);
    }

    /// <summary>
    /// Compares the masked bits with 65536 (0x10000); the friend types registered in this file,
    /// 65537 to 65554, are 0x10001 to 0x10012 in hexadecimal.
    /// </summary>
    public static bool IsFriend(int type) {
        return 65536 == (type & Define.ITEM_CATEGORY_MASK);
    }

    /// <summary>
    /// Uses the same masked test as IsCharacter, so both return the same answer for any type.
    /// </summary>
    public static bool IsWeapon(int type) {
        return 0 == (type & Define.ITEM_CATEGORY_MASK);
    }

    /// <summary>
    /// Compares the masked bits with 196608 (0x30000); the consumable types registered here, 196609
    /// to 196616, are 0x30001 to 0x30008.
    /// </summary>
    public static bool IsItem(int type) {
        return 196608 == (type & Define.ITEM_CATEGORY_MASK);
    }

    /// <summary>
    /// Copies the first gScriptCharInfo entry whose mType equals charType into the caller's info,
    /// field by field, so info stays a separate object from the list entry. Returns false and
    /// leaves info untouched when no entry matches.
    /// </summary>
    public static bool GetScriptCharInfo(int charType, ScriptCharInfo info) {
        for (var i = 0; i < gScriptCharInfo.Count; i++) {
            if (gScriptCharInfo[i].mType.Equals(charType)) {
                info.mType     = gScriptCharInfo[i].mType;
                info.mName     = gScriptCharInfo[i].mName;
                info.mDesc     = gScriptCharInfo[i].mDesc;
                info.mIconSpriteName     = gScriptCharInfo[i].mIconSpriteName;
                info.mBigIconSpriteName     = gScriptCharInfo[i].mBigIconSpriteName;
                info.mMsg     = gScriptCharInfo[i].mMsg;
                info.mBonusAbilityType     = gScriptCharInfo[i].mBonusAbilityType;
                info.mBonusAbilityValue   = gScriptCharInfo[i].mBonusAbilityValue;
                // The loop length comes from the destination, so info must arrive with
                // mWeaponLevel allocated and no longer than the source's array, or the source read
                // goes out of range.
                for (var j = 0; j < info.mWeaponLevel.Length; j++) {
                    info.mWeaponLevel[j].mIconSpriteName        = gScriptCharInfo[i].mWeaponLevel[j].mIconSpriteName;
                    info.mWeaponLevel[j].mBigIconSpriteName     = gScriptCharInfo[i].mWeaponLevel[j].mBigIconSpriteName;
                    info.mWeaponLevel[j].mAttackPower           = gScriptCharInfo[i].mWeaponLevel[j].mAttackPower;
                    info.mWeaponLevel[j].mAttackSpeed           = gScriptCharInfo[i].mWeaponLevel[j].mAttackSpeed;
                    info.mWeaponLevel[j].mBulletCnt             = gScriptCharInfo[i].mWeaponLevel[j].mBulletCnt;
                }
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Friend version of the field-by-field copy: first match by mType, false with info untouched
    /// when nothing matches. mAttackPower and mCoolTime carry different meanings per friend, as set
    /// in ReadScriptFriendInfo.
    /// </summary>
    public static bool GetScriptFriendInfo(int charType, ScriptFriendInfo info) {
        for (var i = 0; i < gScriptFriendInfo.Count; i++) {
            if (gScriptFriendInfo[i].mType.Equals(charType)) {
                info.mType          = gScriptFriendInfo[i].mType;
                info.mName          = gScriptFriendInfo[i].mName;
                info.mDesc          = gScriptFriendInfo[i].mDesc;
                info.mIconSpriteName = gScriptFriendInfo[i].mIconSpriteName;
                info.mBigIconSpriteName = gScriptFriendInfo[i].mBigIconSpriteName;
                info.mMsg           = gScriptFriendInfo[i].mMsg;
                info.mClass         = gScriptFriendInfo[i].mClass;
                // Bounded by info.mLevel.Length, so the destination array must be allocated and no
                // longer than the source's.
                for (var j = 0; j < info.mLevel.Length; j++) {
                    info.mLevel[j].mAttackPower  = gScriptFriendInfo[i].mLevel[j].mAttackPower;
                    info.mLevel[j].mCoolTime     = gScriptFriendInfo[i].mLevel[j].mCoolTime;
                }
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Copying is delegated to ScriptItemInfo.SetInfo. The first match wins, and the result is
    /// false when no entry has the type.
    /// </summary>
    public static bool GetScriptItemInfo(int itemType, ScriptItemInfo info) {
        for(int i = 0; i < gScriptItemInfo.Count; i++) {
            if(gScriptItemInfo[i].mType.Equals(itemType)) {
                info.SetInfo(gScriptItemInfo[i]);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Linear scan of all 20 slots that returns the first slot whose mType equals type, or -1.
    /// Slots not written by MakeCharShopInfo are compared as well.
    /// </summary>
    public static int GetCharShopIndex(int type) {
        for(var i = 0; i < shopCharList.Length; i++) {
            if(shopCharList[i].mType.Equals(type)) {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Same scan over the 20 friend slots, returning -1 when no slot holds the type.
    /// </summary>
    public static int GetFriendShopIndex(int type) {
        for(var i = 0; i < shopFriendList.Length; i++) {
            if(shopFriendList[i].mType.Equals(type)) {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Same scan over all 50 item slots. A type placed in two slots, as SetItemShopInfo allows,
    /// returns the lower index.
    /// </summary>
    public static int GetItemShopIndex(int itemType) {
        for(var i = 0; i < shopItemList.Length; i++) {
            if(shopItemList[i].mType.Equals(itemType)) {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// With the three character entries set up by ReadScriptBonusAbilityInfo, randomValue 7 gives 7
    /// % 3 = 1 and copies the second entry (type 2). The loop lands on the same slot that direct
    /// indexing would. The pool must hold at least one entry, because the modulo divides by Count.
    /// A negative randomValue gives a negative remainder in C#, which matches no index, so the
    /// method returns false.
    /// </summary>
    public static bool GetBonusAbilityInfoForChar(int randomValue, BonusAbilityInfo info) {
        var randomIndex = randomValue % ShopInfo.gScriptBonusAbilityInfoForChar.Count;
        for(var i = 0; i < ShopInfo.gScriptBonusAbilityInfoForChar.Count; i++) {
            if(i == randomIndex) {
                info.SetInfo(gScriptBonusAbilityInfoForChar[i]);
                return true;
            }
        }
        return false;
    }


    /// <summary>
    /// Loads a text asset through Resources, using a path without a file extension, and returns its
    /// lines. When the asset is missing, the error is logged and null is returned, and callers must
    /// check for that.
    /// </summary>
    public static string[] ReadFileCSV(string path) {
        var result = default(string[]);
        var asset  = default(UnityEngine.TextAsset);

        asset = (UnityEngine.TextAsset)UnityEngine.Resources.Load(path, typeof(UnityEngine.TextAsset));
        if(null == asset) {
            UnityEngine.Debug.LogError("ReadFileCSV Error! " + path);
            return result;
        }
        // Splits on '\n' only, so CRLF text leaves a trailing '\r' on each line, and text ending
        // in a newline yields a final empty string.
        result = asset.text.Split(char.Parse("\n"));

        return result;
    }

    /// <summary>
    /// Fills every static list and price array. Returns at once when ScriptInfo.gbInitScriptInfo is
    /// true. Nothing here sets that flag, and every Read step appends, so a second run without it
    /// would add duplicate entries behind the first ones.
    /// </summary>
    public static void InitShopInfo() {
        if(ScriptInfo.gbInitScriptInfo) {
            return;
        }

        ReadScriptGameTip();
        ReadScriptLoadingGameTip();
        // ReadScriptCharInfo and ReadScriptFriendInfo index GameSceneInfo.BulletInfoTable and
        // FriendInfoTable, so those tables must be loaded before this method runs.
        ReadScriptCharInfo();
        ReadScriptFriendInfo();
        ReadScriptItemInfo();
        ReadScriptBonusAbilityInfo();
        ReadScriptPlayerLevelTable();
        // The Make steps must follow the Read steps: SetCharShopInfo, SetFriendShopInfo and
        // SetItemShopInfo write a slot only when its type is found in the lists filled above.
        MakeCharShopInfo();
        MakeFriendShopInfo();
        // MakeItemShopInfo ends by calling SetDiscount, so discounted consumable prices are
        // already in place when this call returns.
        MakeItemShopInfo();
        MakeCashPriceInfo();
        MakeMoneyPriceInfo();
        MakeCoinPriceInfo();
    }

    /// <summary>
    /// Applies the discount stored in PlayerPrefs under "NowDiscount" as three underscore-separated
    /// fields: a flag, a slot number and a percentage. The default "0_0_0" applies no discount.
    /// First the consumable slots 11–17 get fixed base prices. Then, when the flag is "1", the one
    /// slot named by the second field gets a money price scaled by the percentage. Example:
    /// "1_12_80" sets slot 12 to 7.5 × 80 = 600, which is 80% of 750.
    /// </summary>
    public static void SetDiscount()  {
        var discountStr  = UnityEngine.PlayerPrefs.GetString("NowDiscount", "0_0_0");
        // The stored string needs at least three parts, or the indexing below throws. The
        // percentage is parsed only inside the matching case, so a non-numeric value throws only
        // when the slot field names one of the cases.
        var splitStr     = discountStr.Split(char.Parse("_"));
        var firstVal     = splitStr[0];
        var itemVal      = splitStr[1];
        var discountRate = splitStr[2];

        UnityEngine.Debug.LogWarning(discountStr);

        // These rows replace the prices MakeItemShopInfo has just written. Slot 16 here costs 20
        // cash and no money, and slot 17 costs 20000 money, where MakeItemShopInfo set 5000 and
        // 8000 money.
        SetItemShopInfo(11, 196609,      0, 1000, 1);    //유성
        SetItemShopInfo(12, 196610,      0,  750, 1);    //공격력
        SetItemShopInfo(13, 196611,      0,  500, 1);    //시작대쉬
        SetItemShopInfo(14, 196612,      0,  300, 1);    //시간연장
        SetItemShopInfo(15, 196613,      0, 1200, 1);    //보호막
        SetItemShopInfo(16, 196614,     20,    0, 1);    //부활
        SetItemShopInfo(17, 196615,      0, 20000, 1);   //이어달리기

        // Each multiplier is 1% of a money price: 10 for 1000, 7.5 for 750, 5 for 500, 3 for 300,
        // 12 for 1200, 50 for 5000 and 80 for 8000. The third field therefore acts as a
        // percentage, and the int cast truncates the product, so 7.5 × 33 = 247.5 becomes 247.
        if(firstVal != null && firstVal == "1") {
            switch(itemVal) {
            case "11":
                SetItemShopInfo(11, 196609, 0, (int)(10f*int.Parse(discountRate)), 1);
                break;
            case "12":
                SetItemShopInfo(12, 196610, 0, (int)(7.5f*int.Parse(discountRate)), 1);
                break;
            case "13":
                SetItemShopInfo(13, 196611, 0, (int)(5f*int.Parse(discountRate)), 1);
                break;
            case "14":
                SetItemShopInfo(14, 196612, 0, (int)(3f*int.Parse(discountRate)), 1);
                break;
            case "15":
                SetItemShopInfo(15, 196613, 0, (int)(12f*int.Parse(discountRate)), 1);
                break;
            // A discounted slot 16 is priced in money with zero cash, for example 50 × 100 = 5000
            // at a percentage of 100, unlike the cash-only base row set above.
            case "16":
                SetItemShopInfo(16, 196614, 0, (int)(50f*int.Parse(discountRate)), 1);
                break;
            case "17":
                SetItemShopInfo(17, 196615, 0, (int)(80f*int.Parse(discountRate)), 1);
                break;
            }
        }
    }

    /// <summary>
    /// Appends the full set of tip strings on every call; the list is never cleared here.
    /// </summary>
    public static void ReadScriptGameTip() {
        gGameTip.Add("升级武器爱丽丝会变得更加强大.");
        gGameTip.Add("邀请朋友可以获得小皮鞋");
        gGameTip.Add("点击爱丽丝旁边的宠物进入宠物的商店.");
        gGameTip.Add("点击爱丽丝进入角色商店.");
        gGameTip.Add("点击游戏开始，进入道具商店.");
        gGameTip.Add("请点击[齿轮]样式的选项键");
        gGameTip.Add("翻牌抽奖抽取卡牌,多种多样的礼物在等着你.");
        gGameTip.Add("不要忘记今天的任务。完成会有礼物.");
        gGameTip.Add("避开正在接近的怪物不会得到分数.");
        gGameTip.Add("避开障碍物。如果觉得困难可以尝试携带防御性宠物.");
        gGameTip.Add("打倒越多怪物得分越高.");
        gGameTip.Add("其他爱丽丝角色具有特殊能力。点击爱丽丝试试.");
        gGameTip.Add("使用金币获得宠物的特殊能力。有用的技能有很多.");
        gGameTip.Add("爱丽丝的宠物们会使用各种能力帮助爱丽丝.");
        gGameTip.Add("突击型宠物奔跑时时会把敌人弹开.");
        gGameTip.Add("勇敢的狮子奔跑时能把范围内的敌人打飞");
        gGameTip.Add("攻击型朋友会帮助爱丽丝进行攻击.");
        gGameTip.Add("铁皮树人能扔出三只斧子.");
        gGameTip.Add("防御性朋友还能弹开前面的障碍物. ");
        gGameTip.Add("稻草人守护者不但防御力强还有让敌人行动变慢的能力.");
        gGameTip.Add("魔法型宠物虽然长得奇特但是很有用。看看有没有想要的宠物.");
        gGameTip.Add("宝石不足请购买.");
        gGameTip.Add("金子和小皮鞋可用宝石交换");
    }

    /// <summary>
    /// Creates a new GameTipInfo for each tip, so no two list entries share an object. Each pairs a
    /// sprite name with a message, and several tips reuse the same sprite name.
    /// </summary>
    public static void ReadScriptLoadingGameTip() {
        var scriptLoadingGameTip = default(GameTipInfo);

        scriptLoadingGameTip = new GameTipInfo();
        scriptLoadingGameTip.mSpriteName = "InGameItemIcon08";
        scriptLoadingGameTip.mTipMsg     = "变形的石头滚来时向警告标示方向的反方向避开.";
        gLoadingGameTip.Add(scriptLoadingGameTip);

        scriptLoadingGameTip = new GameTipInfo();
        scriptLoadingGameTip.mSpriteName = "InGameItemIcon09";
        scriptLoadingGameTip.mTipMsg     = "看到石头滚来的标示时向警告标示的左、右移动避开.";
        gLoadingGameTip.Add(scriptLoadingGameTip);

        scriptLoadingGameTip = new GameTipInfo();
        scriptLoadingGameTip.mSpriteName = "InGameItemIcon02";
        scriptLoadingGameTip.mTipMsg     = "[选项面板]道具是在一定时间内帮助爱丽丝攻击的道具,游戏中通过道具箱子可得到\t.";
        gLoadingGameTip.Add(scriptLoadingGameTip);

        scriptLoadingGameTip = new GameTipInfo();
        scriptLoadingGameTip.mSpriteName = "InGameItemIcon05";
        scriptLoadingGameTip.mTipMsg     = "[攻击力强化]道具是在一定时间内将武器升级到最高。道具商店可购买.";
        gLoadingGameTip.Add(scriptLoadingGameTip);

        scriptLoadingGameTip = new GameTipInfo();
        scriptLoadingGameTip.mSpriteName = "InGameItemIcon06";
        scriptLoadingGameTip.mTipMsg     = "[道具时间延长]将游戏内发动的所有道具发动时间延长到两倍。道具商店可购买.";
        gLoadingGameTip.Add(scriptLoadingGameTip);

        scriptLoadingGameTip = new GameTipInfo();
        scriptLoadingGameTip.mSpriteName = "PreferenceIcon";
        scriptLoadingGameTip.mTipMsg     = "[接力跑]爱丽丝不能继续奔跑，其他的爱丽丝会继续奔跑.";
        gLoadingGameTip.Add(scriptLoadingGameTip);

        scriptLoadingGameTip = new GameTipInfo();
        scriptLoadingGameTip.mSpriteName = "InGameItemIcon07";
        scriptLoadingGameTip.mTipMsg     = "[磁铁]道具能吸取周围的所有水晶和铜钱。在游戏中通过道具箱子可获得.";
        gLoadingGameTip.Add(scriptLoadingGameTip);

        scriptLoadingGameTip = new GameTipInfo();
        scriptLoadingGameTip.mSpriteName = "InGameItemIcon01";
        scriptLoadingGameTip.mTipMsg     = "游戏中出现的？箱子里藏着很多有意思的道具.";
        gLoadingGameTip.Add(scriptLoadingGameTip);

        scriptLoadingGameTip = new GameTipInfo();
        scriptLoadingGameTip.mSpriteName = "ShopItemIcon09";
        scriptLoadingGameTip.mTipMsg     = "打倒敌人可获得金子购买爱丽丝、朋友、道具.";
        gLoadingGameTip.Add(scriptLoadingGameTip);

        scriptLoadingGameTip = new GameTipInfo();
        scriptLoadingGameTip.mSpriteName = "ShopItemIcon02";
        scriptLoadingGameTip.mTipMsg     = "[流星]道具将清除游戏中所有敌人和障碍物。一次游戏最多只能使用五个道具.";
        gLoadingGameTip.Add(scriptLoadingGameTip);

        scriptLoadingGameTip = new GameTipInfo();
        scriptLoadingGameTip.mSpriteName = "InGameItemIcon04";
        scriptLoadingGameTip.mTipMsg     = "[全力冲刺]道具是首先前进500米后游戏开始\t.";
        gLoadingGameTip.Add(scriptLoadingGameTip);

        scriptLoadingGameTip = new GameTipInfo();
        scriptLoadingGameTip.mSpriteName = "InGameItemIcon04";
        scriptLoadingGameTip.mTipMsg     = "宝石可以在游戏里购买道具或者兑换成金子.";
        gLoadingGameTip.Add(scriptLoadingGameTip);

        scriptLoadingGameTip = new GameTipInfo();
        scriptLoadingGameTip.mSpriteName = "InGameItemIcon04";
        scriptLoadingGameTip.mTipMsg     = "水晶的价值很高可换很多金子.";
        gLoadingGameTip.Add(scriptLoadingGameTip);

        scriptLoadingGameTip = new GameTipInfo();
        scriptLoadingGameTip.mSpriteName = "InGameItemIcon04";
        scriptLoadingGameTip.mTipMsg     = "[爱丽丝的靴子]可用宝石购买.";
        gLoadingGameTip.Add(scriptLoadingGameTip);

        scriptLoadingGameTip = new GameTipInfo();
        scriptLoadingGameTip.mSpriteName = "InGameItemIcon04";
        scriptLoadingGameTip.mTipMsg     = "[全力冲刺]在游戏开始500m时开始使用。道具商店可购买.";
        gLoadingGameTip.Add(scriptLoadingGameTip);

        scriptLoadingGameTip = new GameTipInfo();
        scriptLoadingGameTip.mSpriteName = "InGameItemIcon04";
        scriptLoadingGameTip.mTipMsg     = "[保护膜]在一定时间内，爱丽丝周围会出现保护膜保护她。道具商店可购买.";
        gLoadingGameTip.Add(scriptLoadingGameTip);

        scriptLoadingGameTip = new GameTipInfo();
        scriptLoadingGameTip.mSpriteName = "InGameItemIcon04";
        scriptLoadingGameTip.mTipMsg     = "[礼物箱子]游戏中随机会获得箱子，箱子会有很多道具出现.";
        gLoadingGameTip.Add(scriptLoadingGameTip);

        scriptLoadingGameTip = new GameTipInfo();
        scriptLoadingGameTip.mSpriteName = "InGameItemIcon04";
        scriptLoadingGameTip.mTipMsg     = "[冷却时间减少]道具会把宠物们的技能施法时间缩小到一半。.";
        gLoadingGameTip.Add(scriptLoadingGameTip);

        scriptLoadingGameTip = new GameTipInfo();
        scriptLoadingGameTip.mSpriteName = "InGameItemIcon04";
        scriptLoadingGameTip.mTipMsg     = "游戏中如果收集’BONUS’字母，可以进入’金币冲刺’模式.";
        gLoadingGameTip.Add(scriptLoadingGameTip);

        scriptLoadingGameTip = new GameTipInfo();
        scriptLoadingGameTip.mSpriteName = "InGameItemIcon04";
        scriptLoadingGameTip.mTipMsg     = "每日登录，可以获得卡牌点数，收集卡牌点数，可以抽取卡牌获得礼物.";
        gLoadingGameTip.Add(scriptLoadingGameTip);

        scriptLoadingGameTip = new GameTipInfo();
        scriptLoadingGameTip.mSpriteName = "ExclamationIcon";
        scriptLoadingGameTip.mTipMsg     = "打击蘑菇障碍物时变大，打击雪人障碍物时变小.";
        gLoadingGameTip.Add(scriptLoadingGameTip);

        scriptLoadingGameTip = new GameTipInfo();
        scriptLoadingGameTip.mSpriteName = "ExclamationIcon";
        scriptLoadingGameTip.mTipMsg     = "一定时间内打倒怪物可获得组合分数.";
        gLoadingGameTip.Add(scriptLoadingGameTip);

        scriptLoadingGameTip = new GameTipInfo();
        scriptLoadingGameTip.mSpriteName = "ExclamationIcon";
        scriptLoadingGameTip.mTipMsg     = "近距离内打倒怪物可获得怪物分数的1.5倍，2倍.";
        gLoadingGameTip.Add(scriptLoadingGameTip);

        scriptLoadingGameTip = new GameTipInfo();
        scriptLoadingGameTip.mSpriteName = "ExclamationIcon";
        scriptLoadingGameTip.mTipMsg     = "好友对战模式胜利时可以额外获得金子。";
        gLoadingGameTip.Add(scriptLoadingGameTip);

        scriptLoadingGameTip = new GameTipInfo();
        scriptLoadingGameTip.mSpriteName = "ExclamationIcon";
        scriptLoadingGameTip.mTipMsg     = "打倒boss时可增加分数还可以获得金子。";
        gLoadingGameTip.Add(scriptLoadingGameTip);

        scriptLoadingGameTip = new GameTipInfo();
        scriptLoadingGameTip.mSpriteName = "ExclamationIcon";
        scriptLoadingGameTip.mTipMsg     = "每个爱丽丝有不同的特殊能力。";
        gLoadingGameTip.Add(scriptLoadingGameTip);

        scriptLoadingGameTip = new GameTipInfo();
        scriptLoadingGameTip.mSpriteName = "ExclamationIcon";
        scriptLoadingGameTip.mTipMsg     = "宠物有突进型，攻击型，防御型，魔法型。";
        gLoadingGameTip.Add(scriptLoadingGameTip);

        scriptLoadingGameTip = new GameTipInfo();
        scriptLoadingGameTip.mSpriteName = "ExclamationIcon";
        scriptLoadingGameTip.mTipMsg     = "使用金子将特殊能力随机转移到好友";
        gLoadingGameTip.Add(scriptLoadingGameTip);

        scriptLoadingGameTip = new GameTipInfo();
        scriptLoadingGameTip.mSpriteName = "ExclamationIcon";
        scriptLoadingGameTip.mTipMsg     = "使用宝石强化特殊能力";
        gLoadingGameTip.Add(scriptLoadingGameTip);

        scriptLoadingGameTip = new GameTipInfo();
        scriptLoadingGameTip.mSpriteName = "ExclamationIcon";
        scriptLoadingGameTip.mTipMsg     = "在设置中取消方向键后可以通过滑动控制游戏。";
        gLoadingGameTip.Add(scriptLoadingGameTip);

        scriptLoadingGameTip = new GameTipInfo();
        scriptLoadingGameTip.mSpriteName = "ExclamationIcon";
        scriptLoadingGameTip.mTipMsg     = "好友对战获的分数可能超过1，000分";
        gLoadingGameTip.Add(scriptLoadingGameTip);

        scriptLoadingGameTip = new GameTipInfo();
        scriptLoadingGameTip.mSpriteName = "ExclamationIcon";
        scriptLoadingGameTip.mTipMsg     = "如果上传照片后击倒怪物的话可以增加获得的金子";
        gLoadingGameTip.Add(scriptLoadingGameTip);

        scriptLoadingGameTip = new GameTipInfo();
        scriptLoadingGameTip.mSpriteName = "ExclamationIcon";
        scriptLoadingGameTip.mTipMsg     = "距离增加的话速度会变快";
        gLoadingGameTip.Add(scriptLoadingGameTip);
    }

    /// <summary>
    /// Registers the five characters, types 1–5, and derives each one's per-level weapon stats from
    /// GameSceneInfo.BulletInfoTable. Each character reads consecutive rows starting at its own
    /// bulletIndexOrigin (0, 25, 50, 75, 100). mWeaponLevel.Length must not exceed 25, or one
    /// character would read into the next one's block. The table must also hold at least 100 +
    /// mWeaponLevel.Length rows.
    /// </summary>
    public static void ReadScriptCharInfo() {
        var scriptCharInfo    = default(ScriptCharInfo);
        // Row offset of the current character's first weapon level in BulletInfoTable; it is
        // reassigned before each character's loop.
        var bulletIndexOrigin = default(int);
        
        scriptCharInfo                     = new ScriptCharInfo();
        scriptCharInfo.mType               = 1;
        scriptCharInfo.mName               = "乡村少女爱丽丝";
        scriptCharInfo.mDesc               = "爱丽丝居住的奇妙童话世界出现混乱，爱丽丝来帮忙恢复平静。为了回奥兹取果篮，危险的冒险开始了。\n等级升高后会获得特殊技能’鲁莽或勇敢’，经验值也会增加一些.";
        scriptCharInfo.mIconSpriteName     = "ShopCharIcon01";
        scriptCharInfo.mBigIconSpriteName  = "ShopCharBigIcon01";
        scriptCharInfo.mMsg                = "出发吧!";
        // Bonus type and value are stored per character and copied out by GetScriptCharInfo.
        // Across the five characters the type alternates between 1 and 2, and the value rises by
        // 10 each time.
        scriptCharInfo.mBonusAbilityType   = 1;
        scriptCharInfo.mBonusAbilityValue  = 10;

        bulletIndexOrigin = 0;
        for (var j = 0; j < scriptCharInfo.mWeaponLevel.Length; j++) {
            scriptCharInfo.mWeaponLevel[j].mIconSpriteName        = "ShopItemIcon01";
            scriptCharInfo.mWeaponLevel[j].mBigIconSpriteName     = "ShopFriendBigIcon01";

            // Attack power is (damage × shotCount) / timeNormal × 0.5 − 40, and attack speed is 3
            // / timeNormal − 8. Example: damage 10, shotCount 3 and timeNormal 0.2 give 30 / 0.2 =
            // 150, then × 0.5 = 75, then − 40 = 35. Speed is 3 / 0.2 − 8 = 7.
            scriptCharInfo.mWeaponLevel[j].mBulletCnt             = GameSceneInfo.BulletInfoTable[bulletIndexOrigin+j].shotCount;
            scriptCharInfo.mWeaponLevel[j].mAttackPower           = (GameSceneInfo.BulletInfoTable[bulletIndexOrigin+j].damage * GameSceneInfo.BulletInfoTable[bulletIndexOrigin+j].shotCount)/GameSceneInfo.BulletInfoTable[bulletIndexOrigin+j].timeNormal*0.5f-40;
            scriptCharInfo.mWeaponLevel[j].mAttackSpeed           = 3.0f/GameSceneInfo.BulletInfoTable[bulletIndexOrigin+j].timeNormal-8;
        }
        gScriptCharInfo.Add(scriptCharInfo);

        scriptCharInfo                     = new ScriptCharInfo();
        scriptCharInfo.mType               = 2;
        scriptCharInfo.mName               = "兔精灵爱丽丝";
        scriptCharInfo.mDesc               = "兔精灵爱丽丝的神经非常敏锐，能够发射愤怒的胡萝卜火箭。\n特殊能力’胡萝卜值回复’，消灭怪物获得分数后会按比例获得金币.";
        scriptCharInfo.mIconSpriteName     = "ShopCharIcon02";
        scriptCharInfo.mBigIconSpriteName  = "ShopCharBigIcon02";
        scriptCharInfo.mMsg                = "胡萝卜!胡萝卜!";
        scriptCharInfo.mBonusAbilityType   = 2;
        scriptCharInfo.mBonusAbilityValue  = 20;

        // Same icons and formulas for the second character, starting at row 25.
        bulletIndexOrigin = 25;
        for (var j = 0; j <scriptCharInfo.mWeaponLevel.Length; j++) {
            scriptCharInfo.mWeaponLevel[j].mIconSpriteName        = "ShopItemIcon01";
            scriptCharInfo.mWeaponLevel[j].mBigIconSpriteName     = "ShopFriendBigIcon01";

            scriptCharInfo.mWeaponLevel[j].mBulletCnt             = GameSceneInfo.BulletInfoTable[bulletIndexOrigin+j].shotCount;
            scriptCharInfo.mWeaponLevel[j].mAttackPower           = (GameSceneInfo.BulletInfoTable[bulletIndexOrigin+j].damage * GameSceneInfo.BulletInfoTable[bulletIndexOrigin+j].shotCount)/GameSceneInfo.BulletInfoTable[bulletIndexOrigin+j].timeNormal*0.5f-40;
            scriptCharInfo.mWeaponLevel[j].mAttackSpeed           = 3.0f/GameSceneInfo.BulletInfoTable[bulletIndexOrigin+j].timeNormal-8;
        }
        gScriptCharInfo.Add(scriptCharInfo);

        scriptCharInfo                     = new ScriptCharInfo();
        scriptCharInfo.mType               = 3;
        scriptCharInfo.mName               = "风之精灵 爱丽丝";
        scriptCharInfo.mDesc               = "充满好奇心的风之精灵爱丽丝刚刚来到这神奇的国家。\n特殊能力’好奇心满地’可以获得金子和分数，增加距离，获得很多经验值.";
        scriptCharInfo.mIconSpriteName     = "ShopCharIcon03";
        scriptCharInfo.mBigIconSpriteName  = "ShopCharBigIcon03";
        scriptCharInfo.mMsg                = "这里是什么地方?";
        scriptCharInfo.mBonusAbilityType   = 1;
        scriptCharInfo.mBonusAbilityValue  = 30;

        // Third character's block starts at row 50.
        bulletIndexOrigin = 50;
        for (var j = 0; j < scriptCharInfo.mWeaponLevel.Length; j++) {
            scriptCharInfo.mWeaponLevel[j].mIconSpriteName        = "ShopItemIcon01";
            scriptCharInfo.mWeaponLevel[j].mBigIconSpriteName     = "ShopFriendBigIcon01";

            scriptCharInfo.mWeaponLevel[j].mBulletCnt             = GameSceneInfo.BulletInfoTable[bulletIndexOrigin+j].shotCount;
            scriptCharInfo.mWeaponLevel[j].mAttackPower           = (GameSceneInfo.BulletInfoTable[bulletIndexOrigin+j].damage * GameSceneInfo.BulletInfoTable[bulletIndexOrigin+j].shotCount)/GameSceneInfo.BulletInfoTable[bulletIndexOrigin+j].timeNormal*0.5f-40;
            scriptCharInfo.mWeaponLevel[j].mAttackSpeed           = 3.0f/GameSceneInfo.BulletInfoTable[bulletIndexOrigin+j].timeNormal-8;
        }
        gScriptCharInfo.Add(scriptCharInfo);

        scriptCharInfo                     = new ScriptCharInfo();
        scriptCharInfo.mType               = 4;
        scriptCharInfo.mName               = "魔法爱丽丝";
        scriptCharInfo.mDesc               = "奥兹南方女巫爱丽丝收到身上的服饰后心情大好，释放强力魔法。\n特殊能力’活泼的魔法’魔法的道具的发动时刻增加组合分数的奖励.";
        scriptCharInfo.mIconSpriteName     = "ShopCharIcon04";
        scriptCharInfo.mBigIconSpriteName  = "ShopCharBigIcon04";
        scriptCharInfo.mMsg                = "哦吼！这是谁？";
        scriptCharInfo.mBonusAbilityType   = 2;
        scriptCharInfo.mBonusAbilityValue  = 40;

        // Fourth character's block starts at row 75.
        bulletIndexOrigin = 75;
        for (var j = 0; j < scriptCharInfo.mWeaponLevel.Length; j++) {
            scriptCharInfo.mWeaponLevel[j].mIconSpriteName        = "ShopItemIcon01";
            scriptCharInfo.mWeaponLevel[j].mBigIconSpriteName     = "ShopFriendBigIcon01";

            scriptCharInfo.mWeaponLevel[j].mBulletCnt             = GameSceneInfo.BulletInfoTable[bulletIndexOrigin+j].shotCount;
            scriptCharInfo.mWeaponLevel[j].mAttackPower           = (GameSceneInfo.BulletInfoTable[bulletIndexOrigin+j].damage * GameSceneInfo.BulletInfoTable[bulletIndexOrigin+j].shotCount)/GameSceneInfo.BulletInfoTable[bulletIndexOrigin+j].timeNormal*0.5f-40;
            scriptCharInfo.mWeaponLevel[j].mAttackSpeed           = 3.0f/GameSceneInfo.BulletInfoTable[bulletIndexOrigin+j].timeNormal-8;
        }
        gScriptCharInfo.Add(scriptCharInfo);

        scriptCharInfo                     = new ScriptCharInfo();
        scriptCharInfo.mType               = 5;
        scriptCharInfo.mName               = "公主 爱丽丝";
        scriptCharInfo.mDesc               = "超级有钱的公主爱丽丝发射宝石，是可以召唤的有超强实力的好宠物。\n特殊能力’放荡不羁的魅力’使好友冷冻时间减少，获得分数增加.";
        scriptCharInfo.mIconSpriteName     = "ShopCharIcon05";
        scriptCharInfo.mBigIconSpriteName  = "ShopCharBigIcon05";
        scriptCharInfo.mMsg                = "你需要钱吗?";
        scriptCharInfo.mBonusAbilityType   = 1;
        scriptCharInfo.mBonusAbilityValue  = 50;

        // Fifth character's block starts at row 100, the last block this method reads.
        bulletIndexOrigin = 100;
        for (var j = 0; j < scriptCharInfo.mWeaponLevel.Length; j++) {
            scriptCharInfo.mWeaponLevel[j].mIconSpriteName        = "ShopItemIcon01";
            scriptCharInfo.mWeaponLevel[j].mBigIconSpriteName     = "ShopFriendBigIcon01";

            scriptCharInfo.mWeaponLevel[j].mBulletCnt             = GameSceneInfo.BulletInfoTable[bulletIndexOrigin+j].shotCount;
            scriptCharInfo.mWeaponLevel[j].mAttackPower           = (GameSceneInfo.BulletInfoTable[bulletIndexOrigin+j].damage * GameSceneInfo.BulletInfoTable[bulletIndexOrigin+j].shotCount)/GameSceneInfo.BulletInfoTable[bulletIndexOrigin+j].timeNormal*0.5f-40;
            scriptCharInfo.mWeaponLevel[j].mAttackSpeed           = 3.0f/GameSceneInfo.BulletInfoTable[bulletIndexOrigin+j].timeNormal-8;
        }
        gScriptCharInfo.Add(scriptCharInfo);
    }

    /// <summary>
    /// Registers twelve friends, each reading its level rows from GameSceneInfo.FriendInfoTable at
    /// a fixed index 0–11, in registration order. mAttackPower and mCoolTime are display figures
    /// whose meaning differs per friend. Some are paramTable values converted with
    /// Convert.ToSingle, some are computed from damage and delay, and some are formulas on the
    /// level index alone.
    /// </summary>
    public static void ReadScriptFriendInfo() {
        // Temporaries shared by all the friends below; each loop assigns them before reading them.
        var attackPower = default(float);
        var delay       = default(float);
        var scale       = default(float);
        var scriptFriendInfo = default(ScriptFriendInfo);

        scriptFriendInfo                       = new ScriptFriendInfo();
        scriptFriendInfo.mType                 = 65537;
        scriptFriendInfo.mName                 = "西部猪猪侠";
        scriptFriendInfo.mDesc                 = "正面突击攻击怪物。\n升级后攻击力增加攻击次数也变多.";
        scriptFriendInfo.mIconSpriteName       = "ShopFriendIcon01";
        scriptFriendInfo.mBigIconSpriteName    = "ShopFriendBigIcon01";
        scriptFriendInfo.mMsg                  = "快来";
        scriptFriendInfo.mClass                = EFriendClass.eFC_B;

        for (var i = 0; i < scriptFriendInfo.mLevel.Length; i++) {
            // For the first friend, mAttackPower holds rush_damage and mCoolTime holds rush_count,
            // both unchanged.
            scriptFriendInfo.mLevel[i].mAttackPower  = System.Convert.ToSingle(GameSceneInfo.FriendInfoTable[0].friendLevel[i].paramTable["rush_damage"]);
            scriptFriendInfo.mLevel[i].mCoolTime     = System.Convert.ToSingle(GameSceneInfo.FriendInfoTable[0].friendLevel[i].paramTable["rush_count"]);
        }
        gScriptFriendInfo.Add(scriptFriendInfo);

        scriptFriendInfo                       = new ScriptFriendInfo();
        scriptFriendInfo.mType                 = 65538;
        scriptFriendInfo.mName                 = "热血猪猪侠";
        scriptFriendInfo.mDesc                 = "曲线形突进打倒怪物。\n升级后打击时间缩短攻击次数增加.";
        scriptFriendInfo.mIconSpriteName       = "ShopFriendIcon02";
        scriptFriendInfo.mBigIconSpriteName    = "ShopFriendBigIcon02";
        scriptFriendInfo.mMsg                  = "快来";
        scriptFriendInfo.mClass                = EFriendClass.eFC_A;

        for (var i = 0; i < scriptFriendInfo.mLevel.Length; i++) {
            // Attack power here ignores the table and uses 50 × (i + 1) × 1.5, so level index 0
            // gives 75 and index 2 gives 225. mCoolTime holds rush_count.
            scriptFriendInfo.mLevel[i].mAttackPower  = 50*(i+1)*1.5f;
            scriptFriendInfo.mLevel[i].mCoolTime     = System.Convert.ToSingle(GameSceneInfo.FriendInfoTable[1].friendLevel[i].paramTable["rush_count"]);
        }
        gScriptFriendInfo.Add(scriptFriendInfo);

        scriptFriendInfo                       = new ScriptFriendInfo();
        scriptFriendInfo.mType                 = 65539;
        scriptFriendInfo.mName                 = "勇者狮心王";
        scriptFriendInfo.mDesc                 = "在奥兹里和爱丽丝一起冒险的宠物；原来胆子很小但是来到奇妙世界丧失了胆子突然变得勇敢了。\n正面全力突击消灭所有敌人.";
        scriptFriendInfo.mIconSpriteName       = "ShopFriendIcon03";
        scriptFriendInfo.mBigIconSpriteName    = "ShopFriendBigIcon03";
        scriptFriendInfo.mMsg                  = "快来";
        scriptFriendInfo.mClass                = EFriendClass.eFC_S;

        for (int i = 0; i < scriptFriendInfo.mLevel.Length; i++) {
            // Attack power is 50 × (i + 1) × 3, giving 150 at index 0 and 300 at index 1.
            // mCoolTime holds rush_radius rather than a time.
            scriptFriendInfo.mLevel[i].mAttackPower  = 50*(i+1)*3;
            scriptFriendInfo.mLevel[i].mCoolTime     = System.Convert.ToSingle(GameSceneInfo.FriendInfoTable[2].friendLevel[i].paramTable["rush_radius"]);
        }
        gScriptFriendInfo.Add(scriptFriendInfo);

        scriptFriendInfo                       = new ScriptFriendInfo();
        scriptFriendInfo.mType                 = 65540;
        scriptFriendInfo.mName                 = "工兵猪猪侠";
        scriptFriendInfo.mDesc                 = "向敌人投掷强列的铁锤。\n升级后攻击力增加攻击速度变快.";
        scriptFriendInfo.mIconSpriteName       = "ShopFriendIcon04";
        scriptFriendInfo.mBigIconSpriteName    = "ShopFriendBigIcon04";
        scriptFriendInfo.mMsg                  = "快来";
        scriptFriendInfo.mClass                = EFriendClass.eFC_B;

        for (var i = 0; i < scriptFriendInfo.mLevel.Length; i++) {
            delay                                    = System.Convert.ToSingle(GameSceneInfo.FriendInfoTable[3].friendLevel[i].paramTable["shot_delay"]);
            scriptFriendInfo.mLevel[i].mAttackPower  = System.Convert.ToSingle(GameSceneInfo.FriendInfoTable[3].friendLevel[i].paramTable["shot_damage"]);
            // Turns the shot delay into a rate figure, 10 / delay − 6, so a delay of 0.5 gives 20
            // − 6 = 14. The division is in float, so a zero delay gives infinity instead of
            // throwing.
            scriptFriendInfo.mLevel[i].mCoolTime     = (10*(1/delay)-6);
        }
        gScriptFriendInfo.Add(scriptFriendInfo);

        scriptFriendInfo                       = new ScriptFriendInfo();
        scriptFriendInfo.mType                 = 65541;
        scriptFriendInfo.mName                 = "菠萝大金刚";
        scriptFriendInfo.mDesc                 = "投掷菠萝炮弹攻击强烈的范围。\n升级后范围攻击力增加.";
        scriptFriendInfo.mIconSpriteName       = "ShopFriendIcon05";
        scriptFriendInfo.mBigIconSpriteName    = "ShopFriendBigIcon05";
        scriptFriendInfo.mMsg                  = "快来";
        scriptFriendInfo.mClass                = EFriendClass.eFC_A;

        for (var i = 0; i < scriptFriendInfo.mLevel.Length; i++) {
            attackPower                              = System.Convert.ToSingle(GameSceneInfo.FriendInfoTable[4].friendLevel[i].paramTable["shot_damage"]);
            delay                                    = System.Convert.ToSingle(GameSceneInfo.FriendInfoTable[4].friendLevel[i].paramTable["shot_delay"]);
            // Damage is doubled and the offset is 3.5, so a delay of 0.5 gives 20 − 3.5 = 16.5.
            scriptFriendInfo.mLevel[i].mAttackPower  = attackPower*2;
            scriptFriendInfo.mLevel[i].mCoolTime     = (10*(1/delay)-3.5f);
        }
        gScriptFriendInfo.Add(scriptFriendInfo);

        scriptFriendInfo                       = new ScriptFriendInfo();
        scriptFriendInfo.mType                 = 65542;
        scriptFriendInfo.mName                 = "热血铁皮侠";
        scriptFriendInfo.mDesc                 = "在奥兹和爱丽丝一起冒险的铁皮树人。\n本来是即使很渺小的生物也不想被伤害而小心翼翼的像佛一样的性格但是来到奇妙世界变得大胆，野性。\n用斧头快速抛向三个方向打倒敌人。\n升级后攻击力增加攻击速度变快.";
        scriptFriendInfo.mIconSpriteName       = "ShopFriendIcon06";
        scriptFriendInfo.mBigIconSpriteName    = "ShopFriendBigIcon06";
        scriptFriendInfo.mMsg                  = "快来";
        scriptFriendInfo.mClass                = EFriendClass.eFC_S;

        for (var i = 0; i < scriptFriendInfo.mLevel.Length; i++) {
            attackPower                              = System.Convert.ToSingle(GameSceneInfo.FriendInfoTable[5].friendLevel[i].paramTable["shot_damage"]);
            delay                                    = System.Convert.ToSingle(GameSceneInfo.FriendInfoTable[5].friendLevel[i].paramTable["shot_delay"]);
            // Damage is tripled, and the rate figure is scaled by 1.5, so a delay of 0.5 gives (20
            // − 6) × 1.5 = 21.
            scriptFriendInfo.mLevel[i].mAttackPower  = attackPower*3;
            scriptFriendInfo.mLevel[i].mCoolTime     = (10 * (1 / delay)-6)*1.5f;
        }
        gScriptFriendInfo.Add(scriptFriendInfo);

        scriptFriendInfo                       = new ScriptFriendInfo();
        scriptFriendInfo.mType                 = 65543;
        scriptFriendInfo.mName                 = "圣盾猪猪侠";
        scriptFriendInfo.mDesc                 = "站在爱丽丝前面保护爱丽丝。\n升级后防御次数增加再次使用打击时间缩短.";
        scriptFriendInfo.mIconSpriteName       = "ShopFriendIcon07";
        scriptFriendInfo.mBigIconSpriteName    = "ShopFriendBigIcon07";
        scriptFriendInfo.mMsg                  = "快来";
        scriptFriendInfo.mClass                = EFriendClass.eFC_B;

        for (int i = 0; i < scriptFriendInfo.mLevel.Length; i++) {
            // For the three defensive friends, mAttackPower holds def_count and mCoolTime holds
            // cool_time.
            scriptFriendInfo.mLevel[i].mAttackPower  = System.Convert.ToSingle(GameSceneInfo.FriendInfoTable[6].friendLevel[i].paramTable["def_count"]);
            scriptFriendInfo.mLevel[i].mCoolTime     = System.Convert.ToSingle(GameSceneInfo.FriendInfoTable[6].friendLevel[i].paramTable["cool_time"]);
        }
        gScriptFriendInfo.Add(scriptFriendInfo);

        scriptFriendInfo                       = new ScriptFriendInfo();
        scriptFriendInfo.mType                 = 65544;
        scriptFriendInfo.mName                 = "圣盾大金刚";
        scriptFriendInfo.mDesc                 = "边保护爱丽丝边向障碍物跑去。\n升级后防御次数增加再次使用打击时间缩短.";
        scriptFriendInfo.mIconSpriteName       = "ShopFriendIcon08";
        scriptFriendInfo.mBigIconSpriteName    = "ShopFriendBigIcon08";
        scriptFriendInfo.mMsg                  = "快来";
        scriptFriendInfo.mClass                = EFriendClass.eFC_A;

        for (var i = 0; i < scriptFriendInfo.mLevel.Length; i++) {
            scriptFriendInfo.mLevel[i].mAttackPower  = System.Convert.ToSingle(GameSceneInfo.FriendInfoTable[7].friendLevel[i].paramTable["def_count"]);
            scriptFriendInfo.mLevel[i].mCoolTime     = System.Convert.ToSingle(GameSceneInfo.FriendInfoTable[7].friendLevel[i].paramTable["cool_time"]);
        }
        gScriptFriendInfo.Add(scriptFriendInfo);

        scriptFriendInfo                       = new ScriptFriendInfo();
        scriptFriendInfo.mType                 = 65545;
        scriptFriendInfo.mName                 = "稻草守护者";
        scriptFriendInfo.mDesc                 = "在奥兹里和爱丽丝一起冒险的稻草人。\n使前方怪物移动速度变慢保护爱丽丝。\n升级后再次使用待机时间缩短防御次数增加.";
        scriptFriendInfo.mIconSpriteName       = "ShopFriendIcon09";
        scriptFriendInfo.mBigIconSpriteName    = "ShopFriendBigIcon09";
        scriptFriendInfo.mMsg                  = "快来";
        scriptFriendInfo.mClass                = EFriendClass.eFC_S;

        for (var i = 0; i < scriptFriendInfo.mLevel.Length; i++) {
            scriptFriendInfo.mLevel[i].mAttackPower  = System.Convert.ToSingle(GameSceneInfo.FriendInfoTable[8].friendLevel[i].paramTable["def_count"]);
            scriptFriendInfo.mLevel[i].mCoolTime     = System.Convert.ToSingle(GameSceneInfo.FriendInfoTable[8].friendLevel[i].paramTable["cool_time"]);
        }
        gScriptFriendInfo.Add(scriptFriendInfo);

        // The type jumps from 65545 to 65552, which is 0x10009 to 0x10010 in hexadecimal. The
        // FriendInfoTable index still continues at 9.
        scriptFriendInfo                       = new ScriptFriendInfo();
        scriptFriendInfo.mType                 = 65552;
        scriptFriendInfo.mName                 = "魔法猪猪侠";
        scriptFriendInfo.mDesc                 = "使用将怪物换成有用的物品的魔法。\n升级后攻击变快魔法效率升高.";
        scriptFriendInfo.mIconSpriteName       = "ShopFriendIcon10";
        scriptFriendInfo.mBigIconSpriteName    = "ShopFriendBigIcon10";
        scriptFriendInfo.mMsg                  = "快来";
        scriptFriendInfo.mClass                = EFriendClass.eFC_B;

        for (var i = 0; i < scriptFriendInfo.mLevel.Length; i++) {
            attackPower                              = System.Convert.ToSingle(GameSceneInfo.FriendInfoTable[9].friendLevel[i].paramTable["shot_damage"]);
            delay                                    = System.Convert.ToSingle(GameSceneInfo.FriendInfoTable[9].friendLevel[i].paramTable["magic_delay"]);
            scriptFriendInfo.mLevel[i].mAttackPower  = attackPower;
            // mCoolTime is the reciprocal of magic_delay, so a delay of 0.25 gives 4.
            scriptFriendInfo.mLevel[i].mCoolTime     = 1/delay;
        }
        gScriptFriendInfo.Add(scriptFriendInfo);

        scriptFriendInfo                       = new ScriptFriendInfo();
        scriptFriendInfo.mType                 = 65553;
        scriptFriendInfo.mName                 = "魔法大金刚";
        scriptFriendInfo.mDesc                 = "使用将障碍物和怪物贯通后削弱的贯通攻击。\n升级后魔法施展速度变快范围变广.";
        scriptFriendInfo.mIconSpriteName       = "ShopFriendIcon11";
        scriptFriendInfo.mBigIconSpriteName    = "ShopFriendBigIcon11";
        scriptFriendInfo.mMsg                  = "快来";
        scriptFriendInfo.mClass                = EFriendClass.eFC_A;
        for (var i = 0; i < scriptFriendInfo.mLevel.Length; i++) {
            attackPower                              = System.Convert.ToSingle(GameSceneInfo.FriendInfoTable[10].friendLevel[i].paramTable["shot_damage"]);
            scale                                    = System.Convert.ToSingle(GameSceneInfo.FriendInfoTable[10].friendLevel[i].paramTable["shot_scale"]);
            scriptFriendInfo.mLevel[i].mAttackPower  = attackPower;
            // mCoolTime holds shot_scale for this friend.
            scriptFriendInfo.mLevel[i].mCoolTime     = scale;
        }
        gScriptFriendInfo.Add(scriptFriendInfo);

        scriptFriendInfo                       = new ScriptFriendInfo();
        scriptFriendInfo.mType                 = 65554;
        scriptFriendInfo.mName                 = "金币淘淘";
        scriptFriendInfo.mDesc                 = "原来是爱丽丝的爱犬来到奇妙世界获得了磁铁魔法。\n一定时间内将周围的钱币都吸取一次。\n升级后再次使用打击时间缩短.";
        scriptFriendInfo.mIconSpriteName       = "ShopFriendIcon12";
        scriptFriendInfo.mBigIconSpriteName    = "ShopFriendBigIcon12";
        scriptFriendInfo.mMsg                  = "快来";
        scriptFriendInfo.mClass                = EFriendClass.eFC_S;
        for (var i = 0; i < scriptFriendInfo.mLevel.Length; i++) {
            delay                                    = System.Convert.ToSingle(GameSceneInfo.FriendInfoTable[11].friendLevel[i].paramTable["cool_time"]);
            // This friend has no attack figure, so mAttackPower is fixed at 0 and mCoolTime holds
            // cool_time.
            scriptFriendInfo.mLevel[i].mAttackPower  = 0;
            scriptFriendInfo.mLevel[i].mCoolTime     = delay;
        }
        gScriptFriendInfo.Add(scriptFriendInfo);
    }

    /// <summary>
    /// Registers item descriptions. Weapons use types 1–5, the same numbers as the characters, but
    /// they live in a separate list, so lookups don't collide. Consumables use 196609–196616 and
    /// currency purchases use -3 to -1. SetItemShopInfo later copies these into shop slots by type.
    /// </summary>
    public static void ReadScriptItemInfo() {
        var scriptItemInfo = default(ScriptItemInfo);

        scriptItemInfo                    = new ScriptItemInfo();
        scriptItemInfo.mType              = 1;
        scriptItemInfo.mName              = "爱丽丝武器";
        scriptItemInfo.mDesc              = "爱丽丝使用的武器";
        scriptItemInfo.mIconSpriteName    = "ShopItemIcon01";
        scriptItemInfo.mBigIconSpriteName = "ShopFriendBigIcon01";
        gScriptItemInfo.Add(scriptItemInfo);

        scriptItemInfo                    = new ScriptItemInfo();
        scriptItemInfo.mType              = 2;
        scriptItemInfo.mName              = "胡萝卜兔子 爱丽丝 武器";
        scriptItemInfo.mDesc              = "胡萝卜兔子爱丽丝使用的武器";
        scriptItemInfo.mIconSpriteName    = "ShopItemIcon01";
        scriptItemInfo.mBigIconSpriteName = "ShopFriendBigIcon01";
        gScriptItemInfo.Add(scriptItemInfo);

        scriptItemInfo                    = new ScriptItemInfo();
        scriptItemInfo.mType              = 3;
        scriptItemInfo.mName              = "魔法精灵爱丽丝武器";
        scriptItemInfo.mDesc              = "魔法精灵爱丽丝使用的武器";
        scriptItemInfo.mIconSpriteName    = "ShopItemIcon01";
        scriptItemInfo.mBigIconSpriteName = "ShopFriendBigIcon01";
        gScriptItemInfo.Add(scriptItemInfo);

        scriptItemInfo                    = new ScriptItemInfo();
        scriptItemInfo.mType              = 4;
        scriptItemInfo.mName              = "魔法师 爱丽丝武器";
        scriptItemInfo.mDesc              = "魔法师爱丽丝使用的武器";
        scriptItemInfo.mIconSpriteName    = "ShopItemIcon01";
        scriptItemInfo.mBigIconSpriteName = "ShopFriendBigIcon01";
        gScriptItemInfo.Add(scriptItemInfo);

        scriptItemInfo                    = new ScriptItemInfo();
        scriptItemInfo.mType              = 5;
        scriptItemInfo.mName              = "公主爱丽丝武器";
        scriptItemInfo.mDesc              = "公主爱丽丝使用的武器";
        scriptItemInfo.mIconSpriteName    = "ShopItemIcon01";
        scriptItemInfo.mBigIconSpriteName = "ShopFriendBigIcon01";
        gScriptItemInfo.Add(scriptItemInfo);

        scriptItemInfo                    = new ScriptItemInfo();
        scriptItemInfo.mType              = 196609;
        scriptItemInfo.mName              = "流星";
        scriptItemInfo.mDesc              = "清除所有屏幕上的妨害物。每次游戏可使用五个.";
        scriptItemInfo.mIconSpriteName    = "ItemIcon02";
        scriptItemInfo.mBigIconSpriteName = "ShopItemBigIcon02";
        gScriptItemInfo.Add(scriptItemInfo);

        scriptItemInfo                    = new ScriptItemInfo();
        scriptItemInfo.mType              = 196610;
        scriptItemInfo.mName              = "攻击力强化";
        scriptItemInfo.mDesc              = "在一定时间内将武器等级升级到最高.";
        scriptItemInfo.mIconSpriteName    = "ItemIcon03";
        scriptItemInfo.mBigIconSpriteName = "ShopItemBigIcon03";
        gScriptItemInfo.Add(scriptItemInfo);

        scriptItemInfo                    = new ScriptItemInfo();
        scriptItemInfo.mType              = 196611;
        scriptItemInfo.mName              = "全力冲刺";
        scriptItemInfo.mDesc              = "游戏开始后前进500M可开始.";
        scriptItemInfo.mIconSpriteName    = "ItemIcon04";
        scriptItemInfo.mBigIconSpriteName = "ShopItemBigIcon04";
        gScriptItemInfo.Add(scriptItemInfo);

        scriptItemInfo                    = new ScriptItemInfo();
        scriptItemInfo.mType              = 196612;
        scriptItemInfo.mName              = "道具使用时间延长";
        scriptItemInfo.mDesc              = "将使用的所有道具的发动时间延长到两倍.";
        scriptItemInfo.mIconSpriteName    = "ItemIcon05";
        scriptItemInfo.mBigIconSpriteName = "ShopItemBigIcon05";
        gScriptItemInfo.Add(scriptItemInfo);

        scriptItemInfo                    = new ScriptItemInfo();
        scriptItemInfo.mType              = 196613;
        scriptItemInfo.mName              = "保护膜";
        scriptItemInfo.mDesc              = "在一定时间内爱丽丝周边出现保护膜保护爱丽丝.";
        scriptItemInfo.mIconSpriteName    = "ItemIcon06";
        scriptItemInfo.mBigIconSpriteName = "ShopItemBigIcon06";
        gScriptItemInfo.Add(scriptItemInfo);

        scriptItemInfo                    = new ScriptItemInfo();
        scriptItemInfo.mType              = 196614;
        scriptItemInfo.mName              = "复活术";
        scriptItemInfo.mDesc              = "当爱丽丝死亡时,可以复活一次.";
        scriptItemInfo.mIconSpriteName    = "ItemIcon07";
        scriptItemInfo.mBigIconSpriteName = "ShopItemBigIcon07";
        gScriptItemInfo.Add(scriptItemInfo);

        scriptItemInfo                    = new ScriptItemInfo();
        scriptItemInfo.mType              = 196615;
        scriptItemInfo.mName              = "接力跑";
        scriptItemInfo.mDesc              = "爱丽丝死的时候可以接力另一个爱丽丝继续跑.不设置将随机登场.";
        scriptItemInfo.mIconSpriteName    = "ItemIcon08";
        scriptItemInfo.mBigIconSpriteName = "ShopItemBigIcon07";
        gScriptItemInfo.Add(scriptItemInfo);

        scriptItemInfo                    = new ScriptItemInfo();
        scriptItemInfo.mType              = 196616;
        scriptItemInfo.mName              = "礼物箱子";
        scriptItemInfo.mDesc              = "花费钱币或钻石可以打开宝箱，领取惊喜奖品！";
        scriptItemInfo.mIconSpriteName    = "ItemIcon09";
        scriptItemInfo.mBigIconSpriteName = "ShopItemBigIcon07";
        gScriptItemInfo.Add(scriptItemInfo);

        // 과금형 아이템
        scriptItemInfo                    = new ScriptItemInfo();
        // The negative types mark currency purchases; MakeItemShopInfo places them in item slots
        // 19–21.
        scriptItemInfo.mType              = -3;
        scriptItemInfo.mName              = "宝石 购买";
        scriptItemInfo.mDesc              = "购买宝石.";
        scriptItemInfo.mIconSpriteName    = "ShopItemIcon08";
        scriptItemInfo.mBigIconSpriteName = "ShopFriendBigIcon08";
        gScriptItemInfo.Add(scriptItemInfo);

        scriptItemInfo                    = new ScriptItemInfo();
        scriptItemInfo.mType              = -2;
        scriptItemInfo.mName              = "钱币 购买";
        scriptItemInfo.mDesc              = "购买钱币.";
        scriptItemInfo.mIconSpriteName    = "ShopItemIcon09";
        scriptItemInfo.mBigIconSpriteName = "ShopFriendBigIcon09";
        gScriptItemInfo.Add(scriptItemInfo);
        
        scriptItemInfo                    = new ScriptItemInfo();
        scriptItemInfo.mType              = -1;
        scriptItemInfo.mName              = "靴子 购买";
        scriptItemInfo.mDesc              = "购买靴子.";
        scriptItemInfo.mIconSpriteName    = "ShopItemIcon10";
        scriptItemInfo.mBigIconSpriteName = "ShopFriendBigIcon10";
        gScriptItemInfo.Add(scriptItemInfo);
    }

    /// <summary>
    /// Fills both bonus pools. The character pool gets three group 0 entries with types 1–3 and
    /// value 10. The friend pool gets three group 1 entries with types 1–3 and value 1. Order
    /// matters for GetBonusAbilityInfoForChar, which indexes by remainder.
    /// </summary>
    public static void ReadScriptBonusAbilityInfo() {
        var scriptBonusAbilityInfo = default(BonusAbilityInfo);

        //캐릭터가 나올 때 능력
        scriptBonusAbilityInfo       = new BonusAbilityInfo();
        scriptBonusAbilityInfo.mGroup = 0;
        scriptBonusAbilityInfo.mType  = 1;
        scriptBonusAbilityInfo.mValue = 10;
        gScriptBonusAbilityInfoForChar.Add(scriptBonusAbilityInfo);

        scriptBonusAbilityInfo       = new BonusAbilityInfo();
        scriptBonusAbilityInfo.mGroup = 0;
        scriptBonusAbilityInfo.mType  = 2;
        scriptBonusAbilityInfo.mValue = 10;
        gScriptBonusAbilityInfoForChar.Add(scriptBonusAbilityInfo);

        scriptBonusAbilityInfo       = new BonusAbilityInfo();
        scriptBonusAbilityInfo.mGroup = 0;
        scriptBonusAbilityInfo.mType  = 3;
        scriptBonusAbilityInfo.mValue = 10;
        gScriptBonusAbilityInfoForChar.Add(scriptBonusAbilityInfo);

        //소환수가 나올 때
        scriptBonusAbilityInfo       = new BonusAbilityInfo();
        scriptBonusAbilityInfo.mGroup = 1;
        scriptBonusAbilityInfo.mType  = 1;
        scriptBonusAbilityInfo.mValue = 1;
        gScriptBonusAbilityInfoForFriend.Add(scriptBonusAbilityInfo);

        scriptBonusAbilityInfo       = new BonusAbilityInfo();
        scriptBonusAbilityInfo.mGroup = 1;
        scriptBonusAbilityInfo.mType  = 2;
        scriptBonusAbilityInfo.mValue = 1;
        gScriptBonusAbilityInfoForFriend.Add(scriptBonusAbilityInfo);

        scriptBonusAbilityInfo       = new BonusAbilityInfo();
        scriptBonusAbilityInfo.mGroup = 1;
        scriptBonusAbilityInfo.mType  = 3;
        scriptBonusAbilityInfo.mValue = 1;
        gScriptBonusAbilityInfoForFriend.Add(scriptBonusAbilityInfo);
    }

    /// <summary>
    /// Parses SaveLoad/playerleveltable into gScriptpPlayerLevelTable, one PlayerLevelInfo per
    /// line, and adds nothing when the asset is missing.
    /// </summary>
    public static void ReadScriptPlayerLevelTable() {
        var resultStrTable       = new string[1];
        var strTable             = default(string[]);
        var scriptpPlayerLevelTable = default(PlayerLevelInfo);
        var i                    = default(int);

        resultStrTable = ReadFileCSV("SaveLoad/playerleveltable");
        if(null == resultStrTable) {
            return;
        }

        // Stopping one short of the last split element skips the empty string left after a
        // trailing newline. A file without a final newline therefore loses its last row.
        for (i = 0; i < resultStrTable.Length-1; i++) {
            // Columns are level, exp, money, cash and record bonus, so cash is read from column 3
            // and money from column 2. Example: "5,1200,300,10,2" gives level 5, exp 1200, money
            // 300, cash 10 and bonus 2. int.Parse accepts the trailing '\r' of a CRLF line as
            // white space, but a blank or short line throws.
            strTable               = (resultStrTable[i] as string).Split(char.Parse(","));
            scriptpPlayerLevelTable             = new PlayerLevelInfo();
            scriptpPlayerLevelTable.mLevel      = int.Parse(strTable[0]);
            scriptpPlayerLevelTable.mExp        = int.Parse(strTable[1]);
            scriptpPlayerLevelTable.mAwardCash  = int.Parse(strTable[3]);
            scriptpPlayerLevelTable.mAwardMoney = int.Parse(strTable[2]);
            scriptpPlayerLevelTable.mAwardRecordBonus = int.Parse(strTable[4]);
            gScriptpPlayerLevelTable.Add(scriptpPlayerLevelTable);
        }
    }

    /// <summary>
    /// Copies the row whose mLevel equals level into info and returns true.
    /// </summary>
    public static bool GetScriptPlayerLevelInfo(int level, PlayerLevelInfo info) {
        for (var i = 0; i < ShopInfo.gScriptpPlayerLevelTable.Count; i++) {
            if (level == ShopInfo.gScriptpPlayerLevelTable[i].mLevel) {
                info.SetInfo(gScriptpPlayerLevelTable[i]);
                return true;
            }
        }

        // An unknown level still returns true. Only mLevel and mExp are zeroed, and the award
        // fields keep what info held, so mLevel 0 is the only sign of a miss.
        info.mLevel = 0;
        info.mExp   = 0;
        return true;
    }

    /// <summary>
    /// Fills one character shop slot with per-weapon-level prices. The start row is the first
    /// BulletInfoTable row whose playerType equals type. Logs and returns when the table is null or
    /// empty, or when no row matches. The slot is written only when type is also in
    /// gScriptCharInfo.
    /// </summary>
    public static void SetCharShopInfo(int index, int type) {
        var bulletIndex          = default(int);
        var bulletTableCnt       = default(int);
        var i                    = default(int);
        var j                    = default(int);

        if((null == GameSceneInfo.BulletInfoTable)
        || (GameSceneInfo.BulletInfoTable.Length <= 0)) {
            UnityEngine.Debug.LogError("ShopInfo::SetCharShopInfo - BulletInfoTable or BulletLevelMaxTable is null");
            return;
        }
        bulletIndex = -1;
        bulletTableCnt = GameSceneInfo.BulletInfoTable.Length;
        // Here the start row is found by playerType instead of ReadScriptCharInfo's fixed offsets.
        // It works only while each type's rows are contiguous and begin at that first matching
        // row.
        for(i = 0; i < bulletTableCnt; i++) {
            if(GameSceneInfo.BulletInfoTable[i].playerType == type) {
                bulletIndex = i;
                break;
            }
        }
        if(bulletIndex < 0) {
            UnityEngine.Debug.LogError("ShopInfo::SetCharShopInfo - BulletInfo is nothing.");
            return;
        }

        for (i = 0; i < ShopInfo.gScriptCharInfo.Count; i++) {
            if (ShopInfo.gScriptCharInfo[i].mType.Equals(type)) {
                // Init resets the slot before the fields are set. A type missing from
                // gScriptCharInfo leaves the slot as it was.
                shopCharList[index].Init();
                shopCharList[index].mType         = ShopInfo.gScriptCharInfo[i].mType;
                // Rows bulletIndex + j must exist for every price level, or the indexing throws.
                for (j = 0; j < shopCharList[index].mWeaponPrice.Length; j++) {
                    shopCharList[index].mWeaponPrice[j].mPriceCash  = GameSceneInfo.BulletInfoTable[bulletIndex+j].cash;
                    shopCharList[index].mWeaponPrice[j].mPriceMoney = GameSceneInfo.BulletInfoTable[bulletIndex+j].money;
                }
                break;
            }
        }
    }

    /// <summary>
    /// Character types 1–5 go into slots 0–4 in order, and GetCharShopIndex maps a type back to its
    /// slot.
    /// </summary>
    public static void MakeCharShopInfo() {
        SetCharShopInfo(0, 1);
        SetCharShopInfo(1, 2);
        SetCharShopInfo(2, 3);
        SetCharShopInfo(3, 4);
        SetCharShopInfo(4, 5);
    }

    /// <summary>
    /// Finds the FriendInfoTable row with a matching type and copies cash and money from its
    /// friendEquip for each price level. Logs and returns when no row matches. The slot is written
    /// only when the type is also in gScriptFriendInfo.
    /// </summary>
    public static void SetFriendShopInfo(int index, int type) {
        var typeIndex            = default(int);
        var i                    = default(int);
        var j                    = default(int);

        typeIndex = -1;
        for(i = 0; i < GameSceneInfo.FriendInfoTable.Length; i++) {
            if(GameSceneInfo.FriendInfoTable[i].type == type) {
                typeIndex = i;
                break;
            }
        }
        if(typeIndex < 0) {
            UnityEngine.Debug.LogError("ShopInfo::SetFriendShopInfo - typeIndex is null");
            return;
        }

        for (j = 0; j < ShopInfo.gScriptFriendInfo.Count; j++) {
            if (ShopInfo.gScriptFriendInfo[j].mType.Equals(type)) {
                shopFriendList[index].Init();
                shopFriendList[index].mType      = ShopInfo.gScriptFriendInfo[j].mType;
                // i is reused here; the first loop's value is no longer needed because typeIndex
                // holds the match. friendEquip needs at least mWeaponPrice.Length entries.
                for (i = 0; i < shopFriendList[index].mWeaponPrice.Length; i++) {
                    shopFriendList[index].mWeaponPrice[i].mPriceCash  = GameSceneInfo.FriendInfoTable[typeIndex].friendEquip[i].cash;
                    shopFriendList[index].mWeaponPrice[i].mPriceMoney = GameSceneInfo.FriendInfoTable[typeIndex].friendEquip[i].money;
                }
                break;
            }
        }
    }

    /// <summary>
    /// Twelve friends go into slots 0–11 in registration order, the same order as the
    /// FriendInfoTable indexes ReadScriptFriendInfo uses.
    /// </summary>
    public static void MakeFriendShopInfo() {
        SetFriendShopInfo(0, 65537);
        SetFriendShopInfo(1, 65538);
        SetFriendShopInfo(2, 65539);
        SetFriendShopInfo(3, 65540);
        SetFriendShopInfo(4, 65541);
        SetFriendShopInfo(5, 65542);
        SetFriendShopInfo(6, 65543);
        SetFriendShopInfo(7, 65544);
        SetFriendShopInfo(8, 65545);

        SetFriendShopInfo(9, 65552);
        SetFriendShopInfo(10, 65553);
        SetFriendShopInfo(11, 65554);
    }

    /// <summary>
    /// Writes one item slot: type, both prices and count from the arguments, and display fields
    /// from the matching gScriptItemInfo entry. An unknown type leaves the slot unchanged and logs
    /// nothing, and index must be below 50.
    /// </summary>
    public static void SetItemShopInfo(int index, int type, int priceCash, int priceMoney, int cnt) {
        var i = default(int);

        for (i = 0; i < ShopInfo.gScriptItemInfo.Count; i++) {
            if (ShopInfo.gScriptItemInfo[i].mType.Equals(type)) {
                shopItemList[index].mType             = ShopInfo.gScriptItemInfo[i].mType;
                shopItemList[index].mPriceCash        = priceCash;
                shopItemList[index].mPriceMoney       = priceMoney;
                shopItemList[index].mCnt              = cnt;
                shopItemList[index].mName             = ShopInfo.gScriptItemInfo[i].mName;
                shopItemList[index].mDesc             = ShopInfo.gScriptItemInfo[i].mDesc;
                shopItemList[index].mIconSpriteName   = ShopInfo.gScriptItemInfo[i].mIconSpriteName;
                shopItemList[index].mBigIconSpriteName= ShopInfo.gScriptItemInfo[i].mBigIconSpriteName;
                break;
            }
        }
    }


    /// <summary>
    /// Slot layout: 0–4 weapon items at 500 money each, 11–17 consumables, 18 the gift box priced 2
    /// in cash, and 19–21 currency purchases.
    /// </summary>
    public static void MakeItemShopInfo() {
        //상품 리스트 만들기
        SetItemShopInfo(0, 1, 0, 500, 1);
        SetItemShopInfo(1,   2, 0, 500, 1);
        SetItemShopInfo(2,   3, 0, 500, 1);
        SetItemShopInfo(3,   4, 0, 500, 1);
        SetItemShopInfo(4,   5, 0, 500, 1);

        SetItemShopInfo(11, 196609,      0, 1000, 1);    //유성
        SetItemShopInfo(12, 196610,      0,  750, 1);    //공격력
        SetItemShopInfo(13, 196611,      0,  500, 1);    //시작대쉬
        SetItemShopInfo(14, 196612,      0,  300, 1);    //시간연장
        SetItemShopInfo(15, 196613,      0, 1200, 1);    //보호막
        SetItemShopInfo(16, 196614,      0, 5000, 1);    //부활
        SetItemShopInfo(17, 196615,      0, 8000, 1);    //이어달리기
        SetItemShopInfo(18, 196616,      2,    0, 1);    //선물상자

        //보석 혹은 골드/구두 구매
        SetItemShopInfo(19, -3,         0, 500, 1);
        SetItemShopInfo(20, -2,         0, 500, 1);
        SetItemShopInfo(21, -1,         0, 500, 1);  //구두충전

        // Runs last, so its base and discounted prices override slots 11–17 set above.
        SetDiscount();
    }

    /// <summary>
    /// Four cash packs, where larger packs give more per unit: 2 buys 20 (10 each) and 30 buys 390
    /// (13 each).
    /// </summary>
    public static void MakeCashPriceInfo() {
        shopCashPriceList[0].SetPrice(2);
        shopCashPriceList[0].SetCnt(20);

        shopCashPriceList[1].SetPrice(5);
        shopCashPriceList[1].SetCnt(55);

        shopCashPriceList[2].SetPrice(10);
        shopCashPriceList[2].SetCnt(120);

        shopCashPriceList[3].SetPrice(30);
        shopCashPriceList[3].SetCnt(390);
    }

    /// <summary>
    /// Five money packs: 10 buys 8000 (800 per unit) and 450 buys 540000 (1200 per unit).
    /// </summary>
    public static void MakeMoneyPriceInfo() {
        shopMoneyPriceList[0].SetPrice(10);
        shopMoneyPriceList[0].SetCnt(8000);

        shopMoneyPriceList[1].SetPrice(50);
        shopMoneyPriceList[1].SetCnt(44000);

        shopMoneyPriceList[2].SetPrice(100);
        shopMoneyPriceList[2].SetCnt(96000);

        shopMoneyPriceList[3].SetPrice(200);
        shopMoneyPriceList[3].SetCnt(208000);

        shopMoneyPriceList[4].SetPrice(450);
        shopMoneyPriceList[4].SetCnt(540000);
    }

    /// <summary>
    /// Five coin packs: 5 buys 5 (1 per unit) and 100 buys 150 (1.5 per unit).
    /// </summary>
    public static void MakeCoinPriceInfo() {
        shopCoinPriceList[0].SetPrice(5);
        shopCoinPriceList[0].SetCnt(5);

        shopCoinPriceList[1].SetPrice(10);
        shopCoinPriceList[1].SetCnt(11);

        shopCoinPriceList[2].SetPrice(20);
        shopCoinPriceList[2].SetCnt(24);

        shopCoinPriceList[3].SetPrice(50);
        shopCoinPriceList[3].SetCnt(65);

        shopCoinPriceList[4].SetPrice(100);
        shopCoinPriceList[4].SetCnt(150);
    }
}
