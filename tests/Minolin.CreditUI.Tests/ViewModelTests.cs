/*
 * Drives the credit UI's view models directly, with no window, and checks what their bound
 * properties expose: an entrance day shown in the Shamsi calendar, transfer-expiration radios
 * mapped onto one enum setting, amount fields opened by the chosen comparison, and a radio change
 * announced through PropertyChanged. Each test builds a fresh view model, sets properties as a
 * binding would and reads the results back.
 */
using System;
using Minolin.CreditManagement.ClientSocket;
using Minolin.CreditManagement.UI;
using Xunit;

namespace Minolin.CreditUI.Tests
{
    public class ViewModelTests
    {
        [Fact]
        public void IncompleteTrafficShowsTheEntranceDayAsAShamsiDate()
        {
            var traffic = new IncompleteTrafficViewModel();

            // Only EntranceDateTime is set; EntranceDate is read back as text derived from it.
            traffic.EntranceDateTime = new DateTime(2024, 3, 20, 18, 45, 0);

            // 20 March 2024 is 1 Farvardin 1403; the time of day is dropped.
            Assert.Equal("1403/01/01", traffic.EntranceDate);
        }

        [Fact]
        public void TransferExpirationRadiosSetTheSettingThatIsSent()
        {
            var settings = new GeneralSettingsWindowViewModel();
            // A new screen starts on "origin expiration", the value the service knows as OriginExpiration.
            Assert.True(settings.IsOriginExpirationTransfer);
            Assert.Equal(TransferCreditExpirationSpecificationType.OriginExpiration, settings.TransferCreditExpirationSpecificationType);

            // Checking the destination radio changes the enum and also reports the origin radio as
            // unchecked, so the two radios behave as one choice.
            settings.IsDestinationExpiration = true;
            Assert.Equal(TransferCreditExpirationSpecificationType.DestinationExpiration, settings.TransferCreditExpirationSpecificationType);
            Assert.False(settings.IsOriginExpirationTransfer);

            // Unchecking a radio leaves the choice as it is.
            settings.IsDestinationExpiration = false;
            Assert.Equal(TransferCreditExpirationSpecificationType.DestinationExpiration, settings.TransferCreditExpirationSpecificationType);
        }

        [Fact]
        public void TransferSearchOpensTheAmountFieldsOfTheChosenComparison()
        {
            var search = new TransferListViewModel();
            search.AmountCheckBox = true;
            // No comparison chosen yet: both amount fields stay closed.
            Assert.False(search.FromAmountEnabled);
            Assert.False(search.ToAmountEnabled);

            // As traced by the asserts: comparison 1 opens both From and To, as for a range; 0
            // opens only From; 2 opens only To.
            search.AmountComboBox = 1;
            Assert.True(search.FromAmountEnabled && search.ToAmountEnabled);
            search.AmountComboBox = 0;
            Assert.True(search.FromAmountEnabled);
            Assert.False(search.ToAmountEnabled);
            search.AmountComboBox = 2;
            Assert.False(search.FromAmountEnabled);
            Assert.True(search.ToAmountEnabled);

            // With the amount check box cleared, To closes even though comparison 2 had opened it.
            search.AmountCheckBox = false;
            Assert.False(search.ToAmountEnabled);
        }

        [Fact]
        public void GroupGiftCardExpirationRadiosRefreshTheFollowMainSettingsRadio()
        {
            var group = new GroupWindowViewModel();
            var changed = new System.Collections.Generic.List<string>();
            // Records every property name raised, so the test can check that the other radio was
            // told to refresh.
            group.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            group.IsSpecificDays = true;

            // The follow-main-settings radio is told to uncheck itself.
            Assert.Contains(nameof(GroupWindowViewModel.IsFallowMainSettingsCard), changed);
            Assert.False(group.IsFallowMainSettingsCard);
        }
    }
}
