/*
 * Holds process-wide settings in static fields. Each field starts with a default: empty strings, 1
 * for the integer settings, and null for the server list. A field changes only when its setter is
 * called, and every reader then sees the last value stored. Nothing here loads or saves values, so
 * some other code has to call the setters before the getters return anything meaningful.
 * ServerData is a plain record for one entry of the server list. The database path is built from
 * Unity's persistent data folder when the static fields are initialised.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameConfig {
    /// <summary>
    /// Empty until SetAssetUrl runs. The setter stores whatever it is given without checking, and
    /// the getter hands it back unchanged.
    /// </summary>
    private static string assetUrl = string.Empty;

    public static void SetAssetUrl(string url) {
        assetUrl = url;
    }

    public static string GetAssetUrl() {
        return assetUrl;
    }

    private static string platKey = string.Empty;
    public static void SetPlatKey(string key) {
        platKey = key;
    }

    public static string GetPlatKey() {
        return platKey;
    }

    /// <summary>
    /// Kept only in memory, exactly as passed in. Nothing in this class encrypts it or writes it
    /// anywhere.
    /// </summary>
    private static string platSecret = string.Empty;
    public static void SetPlatSecret(string secret) {
        platSecret = secret;
    }

    public static string GetPlatSecret() {
        return platSecret;
    }

    /// <summary>
    /// Defaults to 1 rather than 0, so anything that reads it before SetGameId runs gets 1.
    /// </summary>
    private static int gameId = 1;
    public static void SetGameId(int gid) {
        gameId = gid;
    }

    public static int GetGameId() {
        return gameId;
    }

    private static string channelId = string.Empty;
    public static void SetChannelId(string cid) {
        channelId = cid;
    }

    public static string GetChannelId() {
        return channelId;
    }

    private static string serverUrl = string.Empty;
    public static void SetServerUrl(string url) {
        serverUrl = url;
    }

    public static string GetServerUrl() {
        return serverUrl;
    }

    /// <summary>
    /// Null until SetServerList runs, so callers of GetServerList must handle null. The list is
    /// held by reference, so later changes made through the caller's list show up here too.
    /// </summary>
    private static List<ServerData> mServerList = null;

    public static void SetServerList(List<ServerData> list) {
        mServerList = list;
    }

    public static List<ServerData> GetServerList() {
        return mServerList;
    }

    /// <summary>
    /// Values of the ChargeType setting: 1 and 2 pick the two kinds of shop the game opens.
    /// </summary>
    public class ChargeType {
        public const int TY = 1;
        public const int DX = 2;
    }

    /// <summary>
    /// Meant to hold one of the ChargeType constants, but SetChargeType stores any int without
    /// checking it.
    /// </summary>
    private static int mChargeType = 1;

    public static void SetChargeType(int type) {
        mChargeType = type;
    }

    public static int GetChargeType() {
        return mChargeType;
    }

    /// <summary>
    /// This field and each mCharge* field after it default to 1, and their setters store any int
    /// unchecked.
    /// </summary>
    private static int mChargeNewUser = 1;

    public static void SetChargeNewUser(int id) {
        mChargeNewUser = id;
    }

    public static int GetChargeNewUser() {
        return mChargeNewUser;
    }

    private static int mChargeUpdate = 1;

    public static void SetChargeUpdate(int id) {
        mChargeUpdate = id;
    }

    public static int GetChargeUpdate() {
        return mChargeUpdate;
    }

   

    private static int mChargeWin = 1;

    public static void SetChargeWin(int id) {
        mChargeWin = id;
    }

    public static int GetChargeWin() {
        return mChargeWin;
    }

    

    private static int mChargeSuper = 1;

    public static void SetChargeSuper(int id) {
        mChargeSuper = id;
    }

    public static int GetChargeSuper() {
        return mChargeSuper;
    }

    private static int mChargeRelive = 1;

    public static void SetChargeRelive(int id) {
        mChargeRelive = id;
    }

    public static int GetChargeRelive() {
        return mChargeRelive;
    }

    private static int mChargeCoinOnline = 1;
    public static void SetChargeCoinOnline(int id) {
        mChargeCoinOnline = id;
    }

    public static int GetChargeCoinOnline() {
        return mChargeCoinOnline;
    }

    private static int mChargeSuit = 1;

    public static void SetChargeSuit(int id) {
        mChargeSuit = id;
    }

    public static int GetChargeSuit() {
        return mChargeSuit;
    }

    private static int mChargeLucky = 1;

    public static void SetChargeLucky(int id) {
        mChargeLucky = id;
    }

    public static int GetChargeLucky() {
        return mChargeLucky;
    }

    private static int mChargeSuperSkill = 1;
    public static void SetChargeSuperSkill(int id) {
        mChargeSuperSkill = id;
    }

    public static int GetChargeSuperSkill() {
        return mChargeSuperSkill;
    }
    
    /// <summary>
    /// Built once by joining the persistent data path and the file name with a forward slash. The
    /// field is public and not readonly, so assigning it anywhere changes the path for every later
    /// reader.
    /// </summary>
    public static string DBUserInfoLocalPath = Application.persistentDataPath + "/UserInfoDB.db";
}

/// <summary>
/// One server entry held as plain public fields with no validation. A list of these is what
/// SetServerList stores.
/// </summary>
public class ServerData {
    public int id;
    public string ip;
    public string desc;
    public int port;
    public int state; 
    public int record;
}
