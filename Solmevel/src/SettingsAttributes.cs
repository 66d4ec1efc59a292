using System;
using System.IO;
using System.Reflection;

namespace Solmevel
{
    /// <summary>
    /// How FileSettings writes the values that are not plain text (collections, objects).
    /// </summary>
    public enum SerializationType
    {
        Solmevel,
        Json,
        XML,
        XmlSerialization,
        AllExceptIgnored,
        Jeson = Json
    }

    /// <summary>
    /// Names the settings file of a FileSettings class (".ini" is added).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
    public sealed class IniFileAttribute : Attribute
    {
        public IniFileAttribute(string fileName)
        {
            FileName = string.IsNullOrEmpty(fileName) ? AppDomain.CurrentDomain.FriendlyName.Split('.')[0] : fileName;
        }

        public string FileName { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
    public sealed class SerializationAttribute : Attribute
    {
        public SerializationAttribute(SerializationType serializationType)
        {
            SerializationType = serializationType;
        }

        public SerializationType SerializationType { get; private set; }
    }

    /// <summary>
    /// A setting that is not written to or read from the file.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
    public sealed class IgnoreSavingAttribute : Attribute
    {
    }

    /// <summary>
    /// Makes the settings file per user: the user's name is read from a static property of the
    /// profile type and added to the file name (and, with seperatePath, a folder of that name).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
    public sealed class UserDependentAttribute : Attribute
    {
        private readonly Type prvProfile;
        private readonly string prvUserPropertyName;
        private readonly string prvCommonPath;
        private readonly bool prvSeperatePath;

        public UserDependentAttribute(Type profile)
            : this(profile, "UserName", false)
        {
        }

        public UserDependentAttribute(Type profile, string userPropertyName)
            : this(profile, userPropertyName, false)
        {
        }

        public UserDependentAttribute(Type profile, string userPropertyName, bool seperatePath)
        {
            if (profile == null)
                throw new ArgumentNullException("profile");
            if (string.IsNullOrEmpty(userPropertyName))
                throw new ArgumentNullException("userPropertyName");
            prvProfile = profile;
            prvUserPropertyName = userPropertyName;
            prvSeperatePath = seperatePath;
        }

        public UserDependentAttribute(Type profile, string userPropertyName, string commonPath, bool seperatePath)
            : this(profile, userPropertyName, seperatePath)
        {
            if (string.IsNullOrEmpty(commonPath))
                throw new ArgumentNullException("commonPath");
            prvCommonPath = commonPath;
        }

        internal string GetFullPath(string iniFileName)
        {
            var pi = prvProfile.GetProperty(prvUserPropertyName, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
            var user = Convert.ToString(pi.GetValue(null, null));
            var folder = string.IsNullOrEmpty(prvCommonPath) ? AppDomain.CurrentDomain.BaseDirectory : prvCommonPath;
            if (prvSeperatePath)
                folder = Path.Combine(folder, user);
            return Path.Combine(folder, iniFileName + "." + user + ".ini");
        }
    }
}
