/*
 * Checks the check-all logic of TemplateManagmentViewModel. Setting IsAllChecked marks or clears
 * every item in SubItems, and SelectedCount follows. After SubItems is replaced, only the new list
 * is checked and counted.
 */
using Solmevel.Presentation;
using Xunit;

namespace Minolin.DeviceConsole.UI.Tests
{
    public class SelectViewModelTests
    {
        [Fact]
        public void UncheckingAllCountsNoneSelected()
        {
            var model = new TemplateManagmentViewModel();
            model.SubItems = new ObservableCollection<TemplateManagmentViewData> { new TemplateManagmentViewData(), new TemplateManagmentViewData() };
            model.IsAllChecked = true;
            Assert.Equal(2, model.SelectedCount);
            model.IsAllChecked = false;
            Assert.Equal(0, model.SelectedCount);
        }

        [Fact]
        public void CheckAllActsOnTheNewListOnly()
        {
            var model = new TemplateManagmentViewModel();
            // If the old list's preselected item were still counted, SelectedCount below would be
            // 2 instead of 1.
            model.SubItems = new ObservableCollection<TemplateManagmentViewData> { new TemplateManagmentViewData { InternallyIsSelected = true } };
            var shown = new TemplateManagmentViewData();
            model.SubItems = new ObservableCollection<TemplateManagmentViewData> { shown };
            model.IsAllChecked = true;
            Assert.True(shown.IsSelected);
            Assert.Equal(1, model.SelectedCount);
        }
    }
}
