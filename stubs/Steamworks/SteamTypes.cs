// Stand-in for the Steam client (Steamworks): the value types, enums and callback structs the game uses.
using System;

namespace Steamworks
{
    public struct PublishedFileId_t : IEquatable<PublishedFileId_t>
    {
        public static readonly PublishedFileId_t Invalid = new PublishedFileId_t(0);
        public ulong m_PublishedFileId;
        public PublishedFileId_t(ulong value) { m_PublishedFileId = value; }
        public override string ToString() { return m_PublishedFileId.ToString(); }
        public override bool Equals(object other) { return other is PublishedFileId_t o && Equals(o); }
        public bool Equals(PublishedFileId_t other) { return m_PublishedFileId == other.m_PublishedFileId; }
        public override int GetHashCode() { return m_PublishedFileId.GetHashCode(); }
        public static bool operator ==(PublishedFileId_t a, PublishedFileId_t b) { return a.m_PublishedFileId == b.m_PublishedFileId; }
        public static bool operator !=(PublishedFileId_t a, PublishedFileId_t b) { return !(a == b); }
        public static explicit operator PublishedFileId_t(ulong value) { return new PublishedFileId_t(value); }
        public static explicit operator ulong(PublishedFileId_t id) { return id.m_PublishedFileId; }
    }

    /// <summary>
    /// Unlike Steamworks.NET, this handle has no explicit conversion to or from ulong, so its
    /// number is read through m_UGCQueryHandle.
    /// </summary>
    public struct UGCQueryHandle_t : IEquatable<UGCQueryHandle_t>
    {
        public static readonly UGCQueryHandle_t Invalid = new UGCQueryHandle_t(ulong.MaxValue);
        public ulong m_UGCQueryHandle;
        public UGCQueryHandle_t(ulong value) { m_UGCQueryHandle = value; }
        public override string ToString() { return m_UGCQueryHandle.ToString(); }
        public override bool Equals(object other) { return other is UGCQueryHandle_t o && Equals(o); }
        public bool Equals(UGCQueryHandle_t other) { return m_UGCQueryHandle == other.m_UGCQueryHandle; }
        public override int GetHashCode() { return m_UGCQueryHandle.GetHashCode(); }
        public static bool operator ==(UGCQueryHandle_t a, UGCQueryHandle_t b) { return a.m_UGCQueryHandle == b.m_UGCQueryHandle; }
        public static bool operator !=(UGCQueryHandle_t a, UGCQueryHandle_t b) { return !(a == b); }
    }

    public struct UGCUpdateHandle_t : IEquatable<UGCUpdateHandle_t>
    {
        public static readonly UGCUpdateHandle_t Invalid = new UGCUpdateHandle_t(ulong.MaxValue);
        public ulong m_UGCUpdateHandle;
        public UGCUpdateHandle_t(ulong value) { m_UGCUpdateHandle = value; }
        public override string ToString() { return m_UGCUpdateHandle.ToString(); }
        public override bool Equals(object other) { return other is UGCUpdateHandle_t o && Equals(o); }
        public bool Equals(UGCUpdateHandle_t other) { return m_UGCUpdateHandle == other.m_UGCUpdateHandle; }
        public override int GetHashCode() { return m_UGCUpdateHandle.GetHashCode(); }
        public static bool operator ==(UGCUpdateHandle_t a, UGCUpdateHandle_t b) { return a.m_UGCUpdateHandle == b.m_UGCUpdateHandle; }
        public static bool operator !=(UGCUpdateHandle_t a, UGCUpdateHandle_t b) { return !(a == b); }
    }

    /// <summary>
    /// Steamworks.NET also declares explicit conversions to and from ulong for this type; here only
    /// m_SteamAPICall gives the number.
    /// </summary>
    public struct SteamAPICall_t : IEquatable<SteamAPICall_t>
    {
        public static readonly SteamAPICall_t Invalid = new SteamAPICall_t(0);
        public ulong m_SteamAPICall;
        public SteamAPICall_t(ulong value) { m_SteamAPICall = value; }
        public override string ToString() { return m_SteamAPICall.ToString(); }
        public override bool Equals(object other) { return other is SteamAPICall_t o && Equals(o); }
        public bool Equals(SteamAPICall_t other) { return m_SteamAPICall == other.m_SteamAPICall; }
        public override int GetHashCode() { return m_SteamAPICall.GetHashCode(); }
        public static bool operator ==(SteamAPICall_t a, SteamAPICall_t b) { return a.m_SteamAPICall == b.m_SteamAPICall; }
        public static bool operator !=(SteamAPICall_t a, SteamAPICall_t b) { return !(a == b); }
    }

    public struct AppId_t : IEquatable<AppId_t>
    {
        public static readonly AppId_t Invalid = new AppId_t(0);
        public uint m_AppId;
        public AppId_t(uint value) { m_AppId = value; }
        public override string ToString() { return m_AppId.ToString(); }
        public override bool Equals(object other) { return other is AppId_t o && Equals(o); }
        public bool Equals(AppId_t other) { return m_AppId == other.m_AppId; }
        public override int GetHashCode() { return m_AppId.GetHashCode(); }
        public static bool operator ==(AppId_t a, AppId_t b) { return a.m_AppId == b.m_AppId; }
        public static bool operator !=(AppId_t a, AppId_t b) { return !(a == b); }
        public static explicit operator AppId_t(uint value) { return new AppId_t(value); }
        public static explicit operator uint(AppId_t id) { return id.m_AppId; }
    }

    /// <summary>
    /// Steamworks.NET also converts this to and from uint explicitly; here only m_AccountID gives
    /// the number.
    /// </summary>
    public struct AccountID_t : IEquatable<AccountID_t>
    {
        public uint m_AccountID;
        public AccountID_t(uint value) { m_AccountID = value; }
        public override string ToString() { return m_AccountID.ToString(); }
        public override bool Equals(object other) { return other is AccountID_t o && Equals(o); }
        public bool Equals(AccountID_t other) { return m_AccountID == other.m_AccountID; }
        public override int GetHashCode() { return m_AccountID.GetHashCode(); }
        public static bool operator ==(AccountID_t a, AccountID_t b) { return a.m_AccountID == b.m_AccountID; }
        public static bool operator !=(AccountID_t a, AccountID_t b) { return !(a == b); }
    }

    /// <summary>A 64-bit Steam id; the low 32 bits are the account id.</summary>
    public struct CSteamID : IEquatable<CSteamID>
    {
        public ulong m_SteamID;
        public CSteamID(ulong value) { m_SteamID = value; }
        public AccountID_t GetAccountID() { return new AccountID_t((uint)(m_SteamID & 0xFFFFFFFFul)); }
        public override string ToString() { return m_SteamID.ToString(); }
        public override bool Equals(object other) { return other is CSteamID o && Equals(o); }
        public bool Equals(CSteamID other) { return m_SteamID == other.m_SteamID; }
        public override int GetHashCode() { return m_SteamID.GetHashCode(); }
        public static bool operator ==(CSteamID a, CSteamID b) { return a.m_SteamID == b.m_SteamID; }
        public static bool operator !=(CSteamID a, CSteamID b) { return !(a == b); }
        public static explicit operator CSteamID(ulong value) { return new CSteamID(value); }
        public static explicit operator ulong(CSteamID id) { return id.m_SteamID; }
    }

    /// <summary>A game id; for a plain app it is the app id itself.</summary>
    public struct CGameID : IEquatable<CGameID>
    {
        public ulong m_GameID;
        public CGameID(AppId_t appId) { m_GameID = appId.m_AppId; }
        public override string ToString() { return m_GameID.ToString(); }
        public override bool Equals(object other) { return other is CGameID o && Equals(o); }
        public bool Equals(CGameID other) { return m_GameID == other.m_GameID; }
        public override int GetHashCode() { return m_GameID.GetHashCode(); }
        public static bool operator ==(CGameID a, CGameID b) { return a.m_GameID == b.m_GameID; }
        public static bool operator !=(CGameID a, CGameID b) { return !(a == b); }
        public static explicit operator ulong(CGameID id) { return id.m_GameID; }
    }

    /// <summary>
    /// Only a few of Steamworks' results are named, each with the library's number; any other code
    /// still fits in the enum but prints as a bare number.
    /// </summary>
    public enum EResult
    {
        k_EResultOK = 1,
        k_EResultFail = 2,
        k_EResultInvalidParam = 8,
        k_EResultFileNotFound = 9,
    }

    /// <summary>
    /// This is a subset of the library's item-state flags; other bits, such as the ones for
    /// downloading, have no name here.
    /// </summary>
    [Flags]
    public enum EItemState
    {
        k_EItemStateNone = 0,
        k_EItemStateSubscribed = 1,
        k_EItemStateInstalled = 4,
        k_EItemStateNeedsUpdate = 8,
    }

    public enum EUGCQuery
    {
        k_EUGCQuery_RankedByPublicationDate = 1,
        k_EUGCQuery_RankedByVotesUp = 10,
        k_EUGCQuery_RankedByTotalUniqueSubscriptions = 12,
    }

    public enum EUGCMatchingUGCType { k_EUGCMatchingUGCType_Items = 0 }

    public enum EUserUGCList { k_EUserUGCList_Subscribed = 6 }

    public enum EUserUGCListSortOrder { k_EUserUGCListSortOrder_CreationOrderDesc = 0 }

    public enum EWorkshopFileType { k_EWorkshopFileTypeCommunity = 0 }

    public enum ERemoteStoragePublishedFileVisibility
    {
        k_ERemoteStoragePublishedFileVisibilityPublic = 0,
        k_ERemoteStoragePublishedFileVisibilityPrivate = 2,
    }

    public struct SteamUGCDetails_t
    {
        public PublishedFileId_t m_nPublishedFileId;
        public EResult m_eResult;
        public EWorkshopFileType m_eFileType;
        public AppId_t m_nCreatorAppID;
        public AppId_t m_nConsumerAppID;
        /// <summary>
        /// These are plain string fields; Steamworks.NET keeps these texts in fixed-size byte
        /// buffers behind properties of the same names.
        /// </summary>
        public string m_rgchTitle;
        public string m_rgchDescription;
        public ulong m_ulSteamIDOwner;
        public uint m_rtimeCreated;
        public uint m_rtimeUpdated;
        public uint m_rtimeAddedToUserList;
        public ERemoteStoragePublishedFileVisibility m_eVisibility;
        public bool m_bBanned;
        public bool m_bAcceptedForUse;
        public bool m_bTagsTruncated;
        public string m_rgchTags;
        public ulong m_hFile;
        public ulong m_hPreviewFile;
        public string m_pchFileName;
        public int m_nFileSize;
        public int m_nPreviewFileSize;
        public string m_rgchURL;
        public uint m_unVotesUp;
        public uint m_unVotesDown;
        public float m_flScore;
        public uint m_unNumChildren;
    }

    public struct SteamUGCQueryCompleted_t
    {
        public const int k_iCallback = 3401;
        public UGCQueryHandle_t m_handle;
        public EResult m_eResult;
        public uint m_unNumResultsReturned;
        public uint m_unTotalMatchingResults;
        public bool m_bCachedData;
    }

    public struct SteamUGCRequestUGCDetailsResult_t
    {
        public const int k_iCallback = 3402;
        public SteamUGCDetails_t m_details;
        public bool m_bCachedData;
    }

    public struct CreateItemResult_t
    {
        public EResult m_eResult;
        public PublishedFileId_t m_nPublishedFileId;
        public bool m_bUserNeedsToAcceptWorkshopLegalAgreement;
    }

    public struct SubmitItemUpdateResult_t
    {
        public EResult m_eResult;
        public bool m_bUserNeedsToAcceptWorkshopLegalAgreement;
        public PublishedFileId_t m_nPublishedFileId;
    }

    public struct ItemInstalled_t
    {
        public AppId_t m_unAppID;
        public PublishedFileId_t m_nPublishedFileId;
    }

    public struct DownloadItemResult_t
    {
        public AppId_t m_unAppID;
        public PublishedFileId_t m_nPublishedFileId;
        public EResult m_eResult;
    }

    public struct RemoteStorageSubscribePublishedFileResult_t
    {
        public EResult m_eResult;
        public PublishedFileId_t m_nPublishedFileId;
    }

    public struct RemoteStorageUnsubscribePublishedFileResult_t
    {
        public EResult m_eResult;
        public PublishedFileId_t m_nPublishedFileId;
    }

    public struct SetUserItemVoteResult_t
    {
        public PublishedFileId_t m_nPublishedFileId;
        public EResult m_eResult;
        public bool m_bVoteUp;
    }

    public struct UserStatsReceived_t
    {
        public ulong m_nGameID;
        public EResult m_eResult;
        public CSteamID m_steamIDUser;
    }

    public struct UserStatsStored_t
    {
        public ulong m_nGameID;
        public EResult m_eResult;
    }

    public struct UserAchievementStored_t
    {
        public ulong m_nGameID;
        public string m_rgchAchievementName;
        public uint m_nCurProgress;
        public uint m_nMaxProgress;
    }
}
