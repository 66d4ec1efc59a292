/*
 * Holds the state for an operator dialog: per-field enable flags and label texts, search
 * conditions for the three name fields, group trees, access-template choices and the selected
 * operator, typed through SpecialDataEntity<OperatorDataView>. Every property is stored and read
 * through GetValue/SetValue, and no property depends on another, so any reaction to a change lives
 * outside this class.
 */
using Solmevel;
using Minolin.DeviceConsole.ClientSocket;
using Minolin.Presentation.Markup;
using System.Collections.ObjectModel;

namespace Minolin.DeviceConsole.UI
{
    public class OperatorViewModel : SpecialDataEntity<OperatorDataView>
    {
        public bool IsFirstNameEnable { get => this.GetValue<bool>(); set => this.SetValue(value); }
        public bool IsLastNameEnable { get => this.GetValue<bool>(); set => this.SetValue(value); }
        public bool IsUserNameEnable { get => this.GetValue<bool>(); set => this.SetValue(value); }
        public bool IsGroupEnable { get => this.GetValue<bool>(); set => this.SetValue(value); }
        /// <summary>
        /// These two are nullable, so null is a third state distinct from false, and readers must
        /// handle all three values.
        /// </summary>
        public bool? IsActive { get => this.GetValue<bool?>(); set => this.SetValue(value); }
        public bool? IsNotLocked { get => this.GetValue<bool?>(); set => this.SetValue(value); }
        public bool IsAccessTemplateEnable { get => this.GetValue<bool>(); set => this.SetValue(value); }
        public string PhraseFirstName { get => this.GetValue<string>(); set => this.SetValue(value); }
        public string PhraseLastName { get => this.GetValue<string>(); set => this.SetValue(value); }
        public string PhraseUserName { get => this.GetValue<string>(); set => this.SetValue(value); }
        public string PhaseGroup { get => this.GetValue<string>(); set => this.SetValue(value); }

        public string Text { get => this.GetValue<string>(); set => this.SetValue(value); }

        /// <summary>
        /// The setter is written as a block but only calls SetValue, the same as the other
        /// properties.
        /// </summary>
        public bool IsClosePupop
        {
            get => this.GetValue<bool>(); set
            {
                this.SetValue(value);
            }
        }

        /// <summary>
        /// Each name field has its own NameIDPair condition, alongside the matching enable flag and
        /// phrase text for that field.
        /// </summary>
        public NameIDPair ConditionFirstName { get => this.GetValue<NameIDPair>(); set => this.SetValue(value); }
        public NameIDPair ConditionLastName { get => this.GetValue<NameIDPair>(); set => this.SetValue(value); }
        public NameIDPair ConditionUserName { get => this.GetValue<NameIDPair>(); set => this.SetValue(value); }

        public bool IsSearchSubGroups { get => this.GetValue<bool>(); set => this.SetValue(value); }

        /// <summary>
        /// Unlike OperatorDataView.Groups, no CollectionChanged handler is attached to these
        /// collections, so only replacing a whole collection passes through SetValue.
        /// </summary>
        public ObservableCollection<ItemTreeEntity> Groups { get => this.GetValue<ObservableCollection<ItemTreeEntity>>(); set => this.SetValue(value); }
        public ObservableCollection<ItemTreeEntity> GroupsList { get => this.GetValue<ObservableCollection<ItemTreeEntity>>(); set => this.SetValue(value); }
        public ObservableCollection<AccessTemplate> AccseeTemplates { get => this.GetValue<ObservableCollection<AccessTemplate>>(); set => this.SetValue(value); }

        /// <summary>
        /// No check is made that the selected group or template is an item in the matching
        /// collection.
        /// </summary>
        public ItemTreeEntity SelectedItemGroup { get => this.GetValue<ItemTreeEntity>(); set => this.SetValue(value); }
        public AccessTemplate SeletedItemAccess { get => this.GetValue<AccessTemplate>(); set => this.SetValue(value); }

        public OperatorDataView SelectedOperator { get => this.GetValue<OperatorDataView>(); set => this.SetValue(value); }
        /// <summary>
        /// Stored on its own rather than counted from any collection here, so whoever sets it must
        /// keep it in step with the data.
        /// </summary>
        public int OperatorCount { get => this.GetValue<int>(); set => this.SetValue(value); }
    }
}
