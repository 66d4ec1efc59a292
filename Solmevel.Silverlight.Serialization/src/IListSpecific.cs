/*
 * List naming settings shared by XmlElementAttribute and XmlSerializableAttribute; each FullName
 * getter joins an optional prefix to its name.
 */
namespace Solmevel.Silverlight.Serialization
{
    interface IListSpecific
    {
        string ListContainerElementName { get; set; }

        string ListContainerPrefix { get; set; }

        string ListContainerFullName { get; }

        string ItemElementName { get; set; }

        string ItemPrefix { get; set; }

        string ItemFullName { get; }
    }
}
