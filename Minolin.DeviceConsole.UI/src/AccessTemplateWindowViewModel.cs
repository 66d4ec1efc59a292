/*
 * Holds the window's bindable state: the template name the user types and the root nodes of the
 * access tree. Both are stored under string keys through the base class's GetValue and SetValue.
 */
namespace Minolin.DeviceConsole.UI
{
    using Solmevel;
    using System.Data;
    using System.Windows;
    using System.Collections.ObjectModel;
    public class AccessTemplateWindowViewModel : DataEntity
    {
        public string AccessTemplateName
        {
            get { return this.GetValue<string>("AccessTemplateName"); }
            set { this.SetValue("AccessTemplateName", value); }
        }
        public ObservableCollection<ItemTreeEntity> AccessTree
        {
            get { return this.GetValue<ObservableCollection<ItemTreeEntity>>("AccessTree"); }
            set { this.SetValue("AccessTree", value); }
        }




    }
}
