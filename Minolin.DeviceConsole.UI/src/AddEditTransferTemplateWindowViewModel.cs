/*
 * Backs the add/edit transfer template window. It holds the caption, template name, an
 * all-traffics flag, a SQL connection sub-model, the available devices and groups, and the
 * collection of template rows, each an AddEditTransferTemplateWindowDataView.
 */
using Solmevel;
using Solmevel.Presentation;
using Minolin.DeviceConsole.ClientSocket;
using System.Collections.Generic;

using System.Windows;

namespace Minolin.DeviceConsole.UI
{
    public class AddEditTransferTemplateWindowViewModel : DataEntity
    {
        public string WindowCaption
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public string TemplateName
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public bool AllTraffics
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// Creating the SQL sub-model here means SqlControleViewModel is not null after
        /// construction, and its connection fields start with that class's defaults.
        /// </summary>
        public AddEditTransferTemplateWindowViewModel() : base()
        {
            SqlControleViewModel = new SqlControleViewModel();
        }


        public SqlControleViewModel SqlControleViewModel
        {
            get { return GetValue<SqlControleViewModel>(); }
            set { SetValue(value); }
        }

        public List<Device> Devices { get; set; }
        


        public ObservableCollection<AddEditTransferTemplateWindowDataView> TransferTemplates
        {
            get { return GetValue<ObservableCollection<AddEditTransferTemplateWindowDataView>>(); }
            set { SetValue(value); }
        }

        public ObservableCollection<ItemTreeEntity> Groups
        {
            get { return GetValue<ObservableCollection<ItemTreeEntity>>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// Starts false, so the add/remove row controls stay hidden until something sets it.
        /// </summary>
        [Default(false)]
        public bool IsAddRemoveRowVisible
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }
    }
}
