/*
 * Tests the PresentationEntity base class through small entity types: values kept by
 * GetValue/SetValue, change notices, and dependent properties declared with the Dependency
 * attribute. A counted switch turns off notifications, and the tests check which of them still
 * reach listeners and which reach the overridable hook. Changes inside items of a collection named
 * by MonitorSubItemPropertyChange are watched and reported through OnSubPropertyChanged while
 * those items belong to the current collection. The collection type used here has AddRange and an
 * ItemCommandExecute event tied to each item's Command. The last test copies same-named properties
 * between entities and plain objects.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Solmevel.Presentation;
using Xunit;

namespace Minolin.Presentation.Tests
{
    public class PresentationEntityTests
    {
        /// <summary>
        /// The first name depends on the rest: a change to TotalRecord or Page also raises
        /// EnableNextButton.
        /// </summary>
        [Dependency("EnableNextButton", "TotalRecord", "Page")]
        [MonitorSubItemPropertyChange("Rows")]
        public class PageModel : PresentationEntity
        {
            public readonly List<string> OverrideCalls = new List<string>();
            public readonly List<string> SubChanges = new List<string>();

            public int TotalRecord { get { return GetValue<int>(); } set { SetValue(value); } }

            public int Page { get { return GetValue<int>(); } set { SetValue(value); } }

            /// <summary>
            /// Example: Page 0 and TotalRecord 25 give 0 &lt; 25, so the button is enabled.
            /// </summary>
            public bool EnableNextButton { get { return Page * 10 < TotalRecord; } }

            public ObservableCollection<Row> Rows { get { return GetValue<ObservableCollection<Row>>(); } set { SetValue(value); } }

            /// <summary>
            /// Records which names reach the override, so the test can tell the override apart from
            /// event listeners.
            /// </summary>
            protected override void OnPropertyChanged(PropertyChangedEventArgs arg)
            {
                OverrideCalls.Add(arg.PropertyName);
                base.OnPropertyChanged(arg);
            }

            protected override void OnSubPropertyChanged(object instance, PropertyChangedEventArgs arg)
            {
                // Records entries as "RowName.Property", such as "a.IsSelected".
                SubChanges.Add(((Row)instance).Name + "." + arg.PropertyName);
            }
        }

        public class Row : PresentationEntity
        {
            public string Name { get { return GetValue<string>(); } set { SetValue(value); } }

            public bool IsSelected { get { return GetValue<bool>(); } set { SetValue(value); } }
        }

        public class RowData
        {
            public string Name { get; set; }

            public string IsSelected { get; set; }

            public int Other { get; set; }
        }

        private static List<string> Listen(INotifyPropertyChanged entity)
        {
            var names = new List<string>();
            entity.PropertyChanged += (s, e) => names.Add(e.PropertyName);
            return names;
        }

        [Fact]
        public void ChangeNotifiesThePropertyAndItsDependents()
        {
            var model = new PageModel();
            var names = Listen(model);
            model.TotalRecord = 25;
            // Setting the same value again raises nothing, so only two names are recorded.
            model.TotalRecord = 25;
            Assert.Equal(new[] { "TotalRecord", "EnableNextButton" }, names);
            Assert.True(model.EnableNextButton);
        }

        [Fact]
        public void WhileDisabledListenersAreToldButOverridesAreSkipped()
        {
            var model = new PageModel();
            var names = Listen(model);
            model.DisablePropertyChanged();
            // Disabling is counted: two calls need two enables, and after the first enable it is
            // still disabled.
            model.DisablePropertyChanged();
            model.Page = 1;
            model.EnablePropertyChanged();
            Assert.True(model.IsPropertyChangedDisabled());
            model.EnablePropertyChanged();
            model.TotalRecord = 5;
            Assert.False(model.IsPropertyChangedDisabled());
            // Listeners heard the change to Page made while disabled. The override got only the
            // later TotalRecord change and its dependent.
            Assert.Equal(new[] { "Page", "EnableNextButton", "TotalRecord", "EnableNextButton" }, names);
            Assert.Equal(new[] { "TotalRecord", "EnableNextButton" }, model.OverrideCalls);
        }

        [Fact]
        public void ItemsOfTheMonitoredCollectionReportTheirChangesWhileTheyBelongToIt()
        {
            var model = new PageModel();
            var first = new Row { Name = "a" };
            var added = new Row { Name = "b" };
            var list = new ObservableCollection<Row> { first };
            model.Rows = list;
            // Reported as "a.IsSelected", because first was in the list when Rows was set.
            first.IsSelected = true;
            list.Add(added);
            added.IsSelected = true;
            // Removing or clearing an item stops its reports. After Rows is replaced, the old list
            // and its items are ignored, even first, which was added back.
            list.Remove(first);
            first.IsSelected = false;
            list.Clear();
            added.IsSelected = false;
            list.Add(first);
            model.Rows = new ObservableCollection<Row>();
            first.Name = "ignored";
            Assert.Equal(new[] { "a.IsSelected", "b.IsSelected" }, model.SubChanges);
        }

        [Fact]
        public void RemoveCommandTakesTheItemOutOfItsCollection()
        {
            var first = new Row { Name = "a" };
            var second = new Row { Name = "b" };
            var list = new ObservableCollection<Row>();
            list.AddRange(new[] { first, second });
            var seen = new List<object>();
            // The handler records the list count when the event fires; "a:Command:Remove:1" shows
            // the item is removed before the event is raised.
            list.ItemCommandExecute += (s, e) => seen.Add(((Row)s).Name + ":" + e.Parameters + ":" + list.Count);
            first.Command.Execute("Edit");
            first.Command.Execute("Command:Remove");
            // first is no longer in the list, so this second Remove raises no event and changes
            // nothing.
            first.Command.Execute("Command:Remove");
            Assert.Equal(new[] { second }, list);
            Assert.Equal(new object[] { "a:Edit:2", "a:Command:Remove:1" }, seen);
        }

        [Fact]
        public void LoadAndSaveCopySameNamedPropertiesConvertingTheirValues()
        {
            var data = new RowData { Name = "x", IsSelected = "true", Other = 7 };
            var row = new Row();
            var names = Listen(row);
            // The string "true" converts to bool. Other has no counterpart on Row and is skipped,
            // and each loaded property raises a notice.
            row.LoadObject(data);
            Assert.Equal("x", row.Name);
            Assert.True(row.IsSelected);
            Assert.Equal(new[] { "Name", "IsSelected" }, names);

            row.Name = "y";
            row.IsSelected = false;
            row.SaveToObject(data);
            Assert.Equal("y", data.Name);
            // The bool false is saved into the string property as "False".
            Assert.Equal("False", data.IsSelected);
            Assert.Equal(7, data.Other);

            var copy = new Row();
            // Load copies same-named values from another entity.
            copy.Load(row);
            Assert.Equal("y", copy.Name);
        }
    }
}
