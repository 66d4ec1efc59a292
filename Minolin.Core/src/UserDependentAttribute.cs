using System;
using System.Linq;
using System.Reflection;

namespace Minolin.Core;

/// <summary>
/// Specifies that the ini file is specific for current user in current machine.
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
public sealed class UserDependentAttribute : Attribute
{
    #region Private Fields

    private readonly bool prvSeperatePath;
    /// <summary>
    /// Not readonly because GetFullPath replaces an empty value with the base directory on its
    /// first call.
    /// </summary>
    private string prvCommonPath;
    private readonly string prvUserPropertyName;
    private readonly Type prvProfile;

    #endregion

    #region Constructors

    /// <summary>
    /// Specifies that the ini file is specific for current user in current machine.
    /// </summary>
    /// <param name="profile">A 'Type' object that contains the property which specifies the user</param>
    public UserDependentAttribute(Type profile)
    {
        if (profile == null)
            throw new ArgumentNullException("profile");
        prvProfile = profile;
        // Defaults: a static UserName property, no per-user folder, and an empty common path that
        // resolves to the base directory later.
        prvUserPropertyName = "UserName";
        prvSeperatePath = false;
        prvCommonPath = "";
    }

    /// <summary>
    /// Specifies that the ini file is specific for current user in current machine.
    /// </summary>
    /// <param name="profile">A 'Type' object that contains the property which specifies the user.</param>
    /// <param name="userPropertyName">The name of the property that specifies the user.</param>
    public UserDependentAttribute(Type profile, string userPropertyName)
    {
        if (profile == null)
            throw new ArgumentNullException("profile");
        if (string.IsNullOrEmpty(userPropertyName))
            throw new ArgumentNullException("userPropertyName");
        prvProfile = profile;
        prvUserPropertyName = userPropertyName;
        prvSeperatePath = false;
        prvCommonPath = "";
    }

    /// <summary>
    /// Specifies that the ini file is specific for current user in current machine.
    /// </summary>
    /// <param name="profile">A 'Type' object that contains the property which specifies the user.</param>
    /// <param name="userPropertyName">The name of the property that specifies the user.</param>
    /// <param name="seperatePath">States that when the 'SaveData' method is called,
    /// in addition to saving ini file beside the exe file, it is also saved in a directory
    /// with the name of the user. This will help the non-administrative users to have access
    /// to the ini file beside the exe file (if application is deployed in program files folder)</param>
    public UserDependentAttribute(Type profile, string userPropertyName, bool seperatePath)
    {
        if (profile == null)
            throw new ArgumentNullException("profile");
        if (string.IsNullOrEmpty(userPropertyName))
            throw new ArgumentNullException("userPropertyName");
        prvProfile = profile;
        prvUserPropertyName = userPropertyName;
        prvSeperatePath = seperatePath;
        prvCommonPath = "";
    }

    /// <summary>
    /// Specifies that the ini file is specific for current user in current machine.
    /// </summary>
    /// <param name="profile">A 'Type' object that contains the property which specifies the user.</param>
    /// <param name="userPropertyName">The name of the property that specifies the user.</param>
    /// <param name="commonPath">The 2nd path to save the data of different users</param>
    /// <param name="seperatePath">States that when the 'SaveData' method is called,
    /// in addition to saving ini file beside the exe file, it is also saved in a directory
    /// with the name of the user. This will help the non-administrative users to have access
    /// to the ini file beside the exe file (if application is deployed on a shared directory
    /// not readable by all)</param>
    public UserDependentAttribute(Type profile, string userPropertyName, string commonPath, bool seperatePath)
    {
        if (profile == null)
            throw new ArgumentNullException("profile");
        if (string.IsNullOrEmpty(userPropertyName))
            throw new ArgumentNullException("userPropertyName");
        if (string.IsNullOrEmpty(commonPath))
            throw new ArgumentNullException("commonPath");
        prvProfile = profile;
        prvUserPropertyName = userPropertyName;
        prvSeperatePath = seperatePath;
        prvCommonPath = commonPath;
    }

    #endregion

    #region Internal/Private Methods

    internal string GetFullPath(string iniFileName)
    {
        // The user property must be static on the profile type, since it is read with a null
        // target. Its value's ToString becomes part of the path.
        var pi = prvProfile.GetProperty(prvUserPropertyName, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
        var user = pi.GetValue(null, null).ToString();
        var prnFullPath = "";
        // This replacement persists in the field, so later calls reuse the base directory.
        if (prvCommonPath == "")
            prvCommonPath = AppDomain.CurrentDomain.BaseDirectory;
        // With commonPath C:\Data, user bob and iniFileName Settings, this gives
        // C:\Data\bob\Settings.bob.ini. Without the per-user folder it gives
        // C:\Data\Settings.bob.ini.
        if (prvSeperatePath)
        {
            // Only a trailing backslash is checked, to avoid a doubled separator. The path is
            // never empty here, because it was set just above.
            if (prvCommonPath.Last() == '\\')
                prnFullPath = prvCommonPath + user + "\\" + iniFileName + "." + user + ".ini";
            else
                prnFullPath = prvCommonPath + "\\" + user + "\\" + iniFileName + "." + user + ".ini";
        }
        else
        {
            if (prvCommonPath.Last() == '\\')
                prnFullPath = prvCommonPath + iniFileName + "." + user + ".ini";
            else
                prnFullPath = prvCommonPath + "\\" + iniFileName + "." + user + ".ini";
        }
        return prnFullPath;
    }

    #endregion

}
