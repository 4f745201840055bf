/*
 * Checks how ConfigData tracks pending changes. A value set with the flag true is pending. Reading
 * it for sending leaves it pending. ResetTransmission clears it only if the item was not changed
 * again after it was read for sending. The tests also check that NextChangedItem picks the lowest
 * pending id and that ResetAllChangedItems keeps stored values. Ids 6, 9 and 100 are ignored,
 * while 99 is accepted.
 */
using Xunit;

namespace prcManager.Tests
{
    public class ConfigDataTests
    {
        [Fact]
        public void UserChangeIsPendingUntilTheTransmissionIsAnswered()
        {
            ConfigData cd = new ConfigData();
            // Setting with the flag false stores a value as it came from the PRC, without marking
            // it pending.
            cd.SetCfgSettingsValue(12, 3, false);
            cd.SetCfgTextsValue(2, "PA3XYZ", false);
            Assert.False(cd.AnyChangedItem());

            cd.SetCfgSettingsValue(12, 4, true);
            Assert.True(cd.ItemChanged(12));
            Assert.Equal(4, cd.GetCfgSettingsValueForSendingToPrc(12));
            Assert.True(cd.ItemChanged(12));            // sent, still pending

            cd.SetCfgTextsValue(2, "PA0ABC", true);
            Assert.Equal("PA0ABC", cd.GetCfgTextValueForSendingToPrc(2));
            cd.SetCfgTextsValue(2, "PA0DEF", true);     // changed again after sending
            // Item 12 was not changed after it was read for sending, so the reset clears it. Item
            // 2 was changed again, so it stays pending and will be written again.
            cd.ResetTransmission(12);
            cd.ResetTransmission(2);
            Assert.False(cd.ItemChanged(12));
            Assert.True(cd.ItemChanged(2));
        }

        [Fact]
        public void NextChangedItemGivesTheLowestPendingIdAndResetAllKeepsValues()
        {
            ConfigData cd = new ConfigData();
            // With nothing pending, NextChangedItem returns 0.
            Assert.Equal(0, cd.NextChangedItem());
            cd.SetCfgSettingsValue(70, 20, true);
            cd.SetCfgSettingsValue(41, 5, true);
            cd.SetCfgTextsValue(4, "PI1ABC", true);
            // Of the pending ids 70, 41 and 4, the lowest, 4, is returned. Texts and settings
            // share one id space.
            Assert.Equal(4, cd.NextChangedItem());

            cd.ResetAllChangedItems();
            Assert.False(cd.AnyChangedItem());
            Assert.Equal(0, cd.NextChangedItem());
            Assert.Equal(20, cd.GetCfgSettingsValue(70));
            Assert.Equal("PI1ABC", cd.GetCfgTextValue(4));
        }

        [Fact]
        public void IdsOutOfRangeAreIgnoredAndItem51StartsAtOne()
        {
            ConfigData cd = new ConfigData();
            // The wire sends 51 as 0 for disabled, so the starting 1 means not disabled.
            Assert.Equal(1, cd.GetCfgSettingsValue(51));
            cd.SetCfgTextsValue(6, "X", true);
            cd.SetCfgSettingsValue(9, 5, true);
            cd.SetCfgSettingsValue(100, 5, true);
            Assert.Equal("", cd.GetCfgTextValue(6));
            Assert.Equal(0, cd.GetCfgSettingsValue(9));
            Assert.Equal(0, cd.GetCfgSettingsValueForSendingToPrc(100));
            Assert.False(cd.AnyChangedItem());
            cd.SetCfgSettingsValue(99, 7, true);        // the highest id in range
            Assert.Equal(7, cd.GetCfgSettingsValueForSendingToPrc(99));
        }
    }
}
