using System;

namespace Solmevel.Web
{
    /// <summary>
    /// Marks a field of a <see cref="FileDownloadHandlerBase"/> that is filled, before the file is
    /// made, from the request value (query string or form) of the same name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false)]
    public sealed class PostBackFieldAttribute : Attribute
    {
        public PostBackFieldAttribute()
        {
        }

        public PostBackFieldAttribute(string name)
        {
            Name = name;
        }

        /// <summary>The request value's name; the member's own name when null.</summary>
        public string Name { get; private set; }
    }
}
