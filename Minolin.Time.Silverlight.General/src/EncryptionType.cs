namespace Minolin.Time.Silverlight.General
{
    /// <summary>
    /// How FileDownload.ashx encrypts a text export (SettingConverter.EncryptionType holds the
    /// number; the names are the web site's EncryptionType).
    /// </summary>
    public enum EncryptionType
    {
        None,
        AES,
        DES,
        RC2,
        TripleDES,
        Rijndael
    }
}
