using System;

namespace Solmevel.Presentation
{
    /// <summary>
    /// Names a property whose value is computed from other properties: a change of any of
    /// DependsOn raises PropertyChanged for PropertyName as well.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class DependencyAttribute : Attribute
    {
        public DependencyAttribute(string propertyName, params string[] dependsOn)
        {
            PropertyName = propertyName;
            DependsOn = dependsOn ?? new string[0];
        }

        public string PropertyName { get; private set; }

        public string[] DependsOn { get; private set; }
    }

    /// <summary>
    /// Names a property holding a collection of entities whose own property changes the owner
    /// receives through PresentationEntity.OnSubPropertyChanged.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class MonitorSubItemPropertyChangeAttribute : Attribute
    {
        public MonitorSubItemPropertyChangeAttribute(string propertyName)
        {
            PropertyName = propertyName;
        }

        public string PropertyName { get; private set; }
    }
}
