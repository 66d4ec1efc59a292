// Stand-in for the user record structures of the Virdi UNION (UCSAPI) wrapper: a user's
// information, credentials (password, cards, fingers, walk-through, iris), picture and access
// rights. The native wrapper copies each part into unmanaged memory owned by a scope; here each
// part keeps a managed copy, so the scope has nothing to free. Only the members the plug-ins use
// are present.
using System.Linq;

namespace Minolin.Utility.Fingerprint.Union
{
    public struct UnmanagedData
    {
        byte[] prvBytes;

        public void SetBytes(byte[] data, UnmanegedMemoryScope scope) { prvBytes = data?.ToArray(); }
        public byte[] GetBytes() { return prvBytes; }
    }

    public struct CardData
    {
        UnmanagedData[] prvCards;

        public void SetCardIDs(UnmanagedData[] cards, UnmanegedMemoryScope scope) { prvCards = cards?.ToArray(); }
        public UnmanagedData[] GetCardIDs() { return prvCards ?? new UnmanagedData[0]; }
    }

    public struct FingerData
    {
        ExportData prvExportData;
        public byte[] DuressFinger;
        public bool IsCheckSimilarFinger;
        public SecurityLevel SecurityLevel;

        public void SetExportData(ExportData data, UnmanegedMemoryScope scope) { prvExportData = data; }
        public ExportData GetExportData() { return prvExportData; }
    }

    public struct WalkThroughInfo
    {
        byte[] prvBytes;
        public uint UserID;
        public WalkThroughType Type;

        public void SetBytes(byte[] data, UnmanegedMemoryScope scope) { prvBytes = data?.ToArray(); }
        public byte[] GetBytes() { return prvBytes; }
    }

    public struct WalkThroughData
    {
        WalkThroughInfo? prvInfo;

        public void SetWalkThroughInfo(WalkThroughInfo info, UnmanegedMemoryScope scope) { prvInfo = info; }
        public WalkThroughInfo? GetWalkThroughInfo() { return prvInfo; }
    }

    public struct IrisInfo
    {
        byte[] prvBytes;

        public void SetBytes(byte[] data, UnmanegedMemoryScope scope) { prvBytes = data?.ToArray(); }
        public byte[] GetBytes() { return prvBytes; }
    }

    public struct IrisData
    {
        IrisInfo? prvIris;

        public void SetIris(IrisInfo iris, UnmanegedMemoryScope scope) { prvIris = iris; }
        public IrisInfo? GetIris() { return prvIris; }
    }

    /// <summary>The credentials of one user; a getter gives null where none was set.</summary>
    public struct UserAuthData
    {
        UnmanagedData? prvPassword;
        CardData? prvCards;
        FingerData? prvFinger;
        WalkThroughData? prvWalkThrough;
        IrisData? prvIris;

        public void SetPassword(UnmanagedData password, UnmanegedMemoryScope scope) { prvPassword = password; }
        public void SetCardIDs(CardData cards, UnmanegedMemoryScope scope) { prvCards = cards; }
        public void SetFingerData(FingerData finger, UnmanegedMemoryScope scope) { prvFinger = finger; }
        public void SetWalkThrough(WalkThroughData walkThrough, UnmanegedMemoryScope scope) { prvWalkThrough = walkThrough; }
        public void SetIris(IrisData iris, UnmanegedMemoryScope scope) { prvIris = iris; }

        public UnmanagedData? GetPassword() { return prvPassword; }
        public CardData? GetCardIDs() { return prvCards; }
        public FingerData? GetFingerData() { return prvFinger; }
        public WalkThroughData? GeWalkThrough() { return prvWalkThrough; }
        public IrisData? GetIris() { return prvIris; }
    }

    public struct AccessDate
    {
    }

    public struct AccessAuthority
    {
        AccessDate prvDate;
        UnmanagedData prvGroup;

        public void SetAccessDate(AccessDate date, UnmanegedMemoryScope scope) { prvDate = date; }
        public void SetAccessGroup(UnmanagedData group, UnmanegedMemoryScope scope) { prvGroup = group; }
        public UnmanagedData GetAccessGroup() { return prvGroup; }
    }

    public struct PictureData
    {
        byte[] prvData;

        public void SetData(byte[] data, UnmanegedMemoryScope scope) { prvData = data?.ToArray(); }
        public byte[] GetData() { return prvData; }
    }

    public struct UserInfo
    {
        UnmanagedData prvUserName;
        UnmanagedData prvUniqueID;
        AccessAuthority prvAccessAuthority;
        public uint UserID;
        public UserProperty Property;
        public UserPropertyEx PropertyEx;
        public AuthType AuthType;
        public AccessFlag AccessFlag;

        public void SetUserName(UnmanagedData name, UnmanegedMemoryScope scope) { prvUserName = name; }
        public void SetUniqueID(UnmanagedData uniqueID, UnmanegedMemoryScope scope) { prvUniqueID = uniqueID; }
        public void SetAccessAuthority(AccessAuthority authority, UnmanegedMemoryScope scope) { prvAccessAuthority = authority; }
        public UnmanagedData GetUserName() { return prvUserName; }
    }

    public struct UserData
    {
        UserAuthData? prvAuthData;
        PictureData? prvPicture;
        public UserInfo UserInfo;

        public void SetAuthData(UserAuthData authData, UnmanegedMemoryScope scope) { prvAuthData = authData; }
        public void SetPictureData(PictureData picture, UnmanegedMemoryScope scope) { prvPicture = picture; }
        public UserAuthData? GetAuthData() { return prvAuthData; }
        public PictureData? GetPictureData() { return prvPicture; }
    }

    public static class ExportDataExtension
    {
        /// <summary>The fingers of a template record, as UCBioApi.ConvertToExportData reads them.</summary>
        public static ExportData ConvertToExportData(this byte[] record, UnmanegedMemoryScope scope)
        {
            return UCBioApi.ConvertToExportData(record, scope);
        }
    }
}
