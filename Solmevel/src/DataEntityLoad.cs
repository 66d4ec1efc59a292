// DataEntity.Load, which 026, 027 and 071 call: an edited copy loaded back into the instance a list shows.
namespace Solmevel
{
    public static class DataEntityLoadExtension
    {
        /// <summary>
        /// Takes over the source's values, property by property, with change notification: an
        /// edited copy is loaded back into the instance a list shows.
        /// </summary>
        public static void Load(this DataEntity target, DataEntity source)
        {
            var properties = target.GetProperties();
            foreach (var property in source.GetProperties().Values)
            {
                if (properties.TryGetValue(property.Name, out var targetProperty) && targetProperty.CanWrite && property.CanRead && targetProperty.GetIndexParameters().Length == 0)
                    targetProperty.SetValue(target, property.GetValue(source));
            }
        }
    }
}
