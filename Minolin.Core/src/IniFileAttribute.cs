using System;

namespace Minolin.Core;

/// <summary>
/// Set IniFile Name for a class 
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
public sealed class IniFileAttribute : Attribute
{

    private readonly string prnIniFile;

    /// <summary>
    /// Set IniFile Name for a class 
    /// </summary>
    /// <param name="iniFile">The name of ini file where the class data will be written</param>
    public IniFileAttribute(string iniFile)
    {
        // A null or empty name falls back to the app domain name up to its first dot, e.g.
        // "Tool.exe" gives "Tool".
        if (string.IsNullOrEmpty(iniFile))
            prnIniFile = AppDomain.CurrentDomain.FriendlyName.Split('.')[0];
        else
            prnIniFile = iniFile;
    }

    public string FileName
    {
        get { return prnIniFile; }
    }

}
