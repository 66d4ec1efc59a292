using System.Linq;
using Minolin.Time.Silverlight;
using Xunit;

// Mono loads the screens' assemblies unreliably when test classes run in parallel.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Minolin.SilverlightScreens2.Tests
{
    // 089: the shell saves the toolbar selection as one integer (UpdateLocalDataAsync) and restores
    // it from the profile's LocalSettings at sign-in (MainPage.prvUserClient_GetUserProfileCompleted).
    public class MainMenuTests
    {
        [Fact]
        public void SavedToolbarSelectionRestoresTheSameVisibleItems()
        {
            var saved = new MenuItemCollectionClass();
            for (int i = 0; i < 4; i++)
                saved.Add(new MenuItemClass { Tag = "Item" + i });
            saved[1].Visible = false;
            saved[3].Visible = false;
            int value = saved.Value;

            var restored = new MenuItemCollectionClass();
            for (int i = 0; i < 4; i++)
                restored.Add(new MenuItemClass { Tag = "Item" + i });
            restored.Value = int.Parse(value.ToString());

            Assert.Equal(5, value);
            Assert.Equal(new[] { "Item0", "Item2" }, restored.FilteredMenuItems.Select(n => n.Tag));
        }
    }
}
