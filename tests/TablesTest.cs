/*
 * Checks that the game's own loaders turn each text table in the resources' SaveLoad folder into
 * the same values the raw file holds. Engine and statics are reset, then LoadScript's Awake and
 * ShopInfo.InitShopInfo fill GameSceneInfo and ShopInfo, and any loader error in EngineHost.Errors
 * fails the test. One row per table is then parsed here, apart from the game, and compared field
 * by field with the loaded entry, so a shifted column or a changed row order shows as a mismatch.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Loads every text table the way the game does (a LoadScript component whose Awake reads the 14
/// tables, then ShopInfo.InitShopInfo for playerleveltable and the shop lists) and checks one row
/// of each against the file's own text.
/// </summary>
public class TablesTest
{
    static string[][] Rows(string table)
    {
        string text = File.ReadAllText(Path.Combine(EngineHost.ResourcesFolder, "SaveLoad", table + ".txt"));
        string[] lines = text.Split('\n');
        // Splitting on '\n' leaves one element after the final newline; Take drops it, so a file
        // ending in a newline yields exactly its lines, each split on ',' with no quoting.
        return lines.Take(lines.Length - 1).Select(l => l.Split(',')).ToArray();
    }

    static int I(string s) { return int.Parse(s, CultureInfo.InvariantCulture); }
    /// <summary>
    /// AllowHexSpecifier takes bare hex digits only, with no "0x" prefix: "10012" gives 0x10012,
    /// which is 65554.
    /// </summary>
    static int Hex(string s) { return int.Parse(s, NumberStyles.AllowHexSpecifier); }
    static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
    /// <summary>
    /// Rows of this kind hold key, value pairs side by side, so the value is the column right after
    /// the key's.
    /// </summary>
    static float Param(string[] row, string key) { return F(row[Array.IndexOf(row, key) + 1]); }

    [Fact]
    public void EveryTableLoadsThroughTheGameAndMatchesItsFile()
    {
        // Reset before loading, as TestHost.Start does, so the statics the loaders fill start from
        // their initial values.
        EngineHost.Reset();
        TestHost.ResetStatics();
        new GameObject("LoadScript").AddComponent<LoadScript>();   // Awake loads the 14 tables
        ShopInfo.InitShopInfo();

        // Read right after loading, so the error check sees what these two loaders logged.
        string[] errors = EngineHost.Errors.ToArray();
        Assert.DoesNotContain(errors, e => e.Contains("CSV Load Error") || e.Contains("ReadFileCSV Error"));

        // friendInfo: the 12 pets in shop order; row 11 is 0x10012.
        string[] pet = Rows("friendInfo")[11];
        Assert.Equal(12, GameSceneInfo.FriendInfoTable.Length);
        Assert.Equal(0x10012, GameSceneInfo.FriendInfoTable[11].type);
        Assert.Equal(Hex(pet[0]), GameSceneInfo.FriendInfoTable[11].type);
        Assert.Equal(pet[4], GameSceneInfo.FriendInfoTable[11].name);
        Assert.Equal(I(pet[2]), GameSceneInfo.FriendInfoTable[11].friendLevel.Length);

        // friendLevelInfo: the lion (row 2) at its last level.
        string[] lion = Rows("friendLevelInfo").First(r => Hex(r[0]) == 0x10003 && r[1] == "10");
        // friendLevel[9] is the row whose level column is "10", as levels are held from index 0;
        // paramTable values are objects, so Convert.ToSingle brings them to float for the
        // comparison.
        Assert.Equal(Param(lion, "rush_radius"), Convert.ToSingle(GameSceneInfo.FriendInfoTable[2].friendLevel[9].paramTable["rush_radius"]));

        // friendEquipInfo and the pet shop price built from it: 0x10012 first purchase.
        string[] equip = Rows("friendEquipInfo").First(r => Hex(r[0]) == 0x10012 && r[1] == "1");
        Assert.Equal(I(equip[8]), GameSceneInfo.FriendInfoTable[11].friendEquip[0].cash);
        // Column 7 is the money price the shop list takes, column 8 the cash cost the pet's equip
        // entry takes.
        Assert.Equal(I(equip[7]), ShopInfo.shopFriendList[11].mWeaponPrice[0].mPriceMoney);

        string[] part = Rows("friendEquipModelInfo").Last();
        Assert.Equal(part[1], GameSceneInfo.FriendEquipModelTable[I(part[0])].partName);

        string[] ability = Rows("friendAbilityInfo")[14];
        Assert.Equal(I(ability[0]), GameSceneInfo.FriendAbilityInfoTable[14].type);
        Assert.Equal(F(ability[11]), GameSceneInfo.FriendAbilityInfoTable[14].level[9]);

        // bulletInfo: 25 rows a character; row 26 is the Rabbit at level 2, its upgrade price.
        string[] bullet = Rows("bulletInfo")[26];
        Assert.Equal(125, GameSceneInfo.BulletInfoTable.Length);
        Assert.Equal(Hex(bullet[0]), GameSceneInfo.BulletInfoTable[26].playerType);
        Assert.Equal(F(bullet[4]), GameSceneInfo.BulletInfoTable[26].timeNormal);
        // With 25 rows a character, row 26 is 25 × 1 + 1: character index 1 at level index 1, the
        // same indices used in shopCharList.
        Assert.Equal(I(bullet[12]), ShopInfo.shopCharList[1].mWeaponPrice[1].mPriceMoney);
        Assert.All(GameSceneInfo.BulletMaxLevelTable, m => Assert.Equal(25, m.maxLevel));

        string[] ev = Rows("eventInfo")[6];
        Assert.Equal(I(ev[2]) > 0, GameSceneInfo.EventInfoTable[6].isTime);
        Assert.Equal(F(ev[3]), GameSceneInfo.EventInfoTable[6].length);

        string[] model = Rows("enemyModelInfo")[6];
        Assert.Equal(model[1], GameSceneInfo.EnemyModelInfoTable[6].name);

        string[] enemy = Rows("enemyInfo")[59];
        Assert.Equal(60, GameSceneInfo.EnemyInfoTable.Length);
        Assert.Equal(I(enemy[2]), GameSceneInfo.EnemyInfoTable[59].HP);

        string[] boss = Rows("bossInfo")[3];
        Assert.Equal(I(boss[2]), GameSceneInfo.BossInfoTable[3].type);
        Assert.Equal(I(boss[1]), GameSceneInfo.BossInfoTable[3].killCount);

        // The file's row index is reused as the table's index, so this holds only while
        // BossLevelInfoTable keeps the file's order.
        int king = Array.FindIndex(Rows("bossLevelInfo"), r => r[0] == "2" && r[1] == "3");
        string[] kingRow = Rows("bossLevelInfo")[king];
        Assert.Equal(Param(kingRow, "rush_speed"), Convert.ToSingle(GameSceneInfo.BossLevelInfoTable[king].paramTable["rush_speed"]));

        string[] wave = Rows("waveInfo").Last();
        // Columns from 8 on are the wave's pattern types; Assert.Equal compares the two sequences
        // element by element.
        Assert.Equal(wave.Skip(8).Select(I), GameSceneInfo.WaveInfoTable.Last().patternType);

        string[] pattern = Rows("patternInfo")[22];
        Assert.Equal(I(pattern[0]), GameSceneInfo.PatternInfoTable[22].index);
        Assert.Equal(I(pattern[2]), GameSceneInfo.PatternInfoTable[22].batchType);

        string[] batch = Rows("batchInfo")[3];
        Assert.Equal(batch.Skip(1).Select(I), GameSceneInfo.BatchInfoTable[3].slot);

        // playerleveltable, read by ShopInfo.
        string[] level = Rows("playerleveltable")[9];
        PlayerLevelInfo info = new PlayerLevelInfo();
        // Fills the given object rather than returning one, so the fields are read from info
        // afterwards.
        ShopInfo.GetScriptPlayerLevelInfo(I(level[0]), info);
        Assert.Equal(I(level[1]), info.mExp);
        Assert.Equal(I(level[2]), info.mAwardMoney);
        Assert.Equal(I(level[3]), info.mAwardCash);
    }
}
