using System;

namespace Minolin.Time.Silverlight.Web
{
    /// <summary>
    /// Tags a service operation with its method number (the ID the access rules and logs name it by).
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public sealed class MethodIDAttribute : Attribute
    {
        public MethodIDAttribute(int id)
        {
            ID = id;
        }

        public MethodIDAttribute(MethodType method)
            : this((int)method)
        {
        }

        public int ID { get; private set; }
    }

    /// <summary>Method numbers of the activation operations.</summary>
    public enum MethodType
    {
        GetSerialNoTwo = 301,
        GetActivationCode = 302,
        CreateRegistry = 303
    }

    /// <summary>Method numbers of the sign-in (LogIn) operations.</summary>
    public enum EnumMethods
    {
        Login_Register = 311,
        Login_UnRegister = 312,
        Login_UpdateLastCheckIn = 313,
        Login_SignOut = 314,
        Login_RestartService = 315
    }
}
