/*
 * Checks how DataManager maps stored values to the window's properties, using models joined as in
 * the program with no port opened. The Set...Value methods bring PRC values in but leave an item
 * alone while a user change to it is pending. Index setters and the Call edit store pending
 * changes in ConfigData. xUnit builds a new instance for each test, so each fact gets fresh
 * models.
 */
using Xunit;

namespace prcManager.Tests
{
    public class DataManagerTests
    {
        private DataManager dm = SerialComms.JoinModels();

        [Fact]
        public void PrcValueIsAppliedUnlessAUserChangeIsPending()
        {
            // Stored 3 shows as index 2, because this list's index is the value minus one.
            dm.SetCfg12CallToneValue(3);
            dm.SetCfgTextValue(1, "PA3XYZ");
            Assert.Equal(2, dm.Cfg12CallToneIndex);
            Assert.Equal("PA3XYZ", dm.Call1);
            Assert.False(dm.cd.AnyChangedItem());

            // Index 5 stores 6 as a pending change, so the PRC values set next are not applied.
            dm.Cfg12CallToneIndex = 5;
            dm.cd.SetCfgTextsValue(1, "PA0ABC", true);
            dm.SetCfg12CallToneValue(2);
            dm.SetCfgTextValue(1, "PA3XYZ");
            Assert.Equal(5, dm.Cfg12CallToneIndex);
            Assert.Equal(6, dm.cd.GetCfgSettingsValue(12));
            Assert.Equal("PA0ABC", dm.Call1);
        }

        [Fact]
        public void ComboBoxIndexesMapToStoredValues()
        {
            dm.SetCfg11CallValue(3);
            Assert.Equal(2, dm.Cfg11CallIndex);
            dm.Cfg21BeaconCallIndex = 2;
            Assert.Equal(3, dm.cd.GetCfgSettingsValue(21));

            // Stored 0 shows index 0 and stored 3 shows index 2 for these lists.
            Assert.Equal(0, dm.Cfg74Aux1Index);        // stored 0
            Assert.Equal(0, dm.Cfg75Aux2Index);
            dm.SetCfg74Aux1Value(3);
            Assert.Equal(2, dm.Cfg74Aux1Index);

            Assert.Equal(0, dm.Cfg70LowBatteryValuesIndex);
            // For this list the index is the value minus 14: value 20 gives index 6, and index 0
            // stores 14. The starting stored 0 also shows index 0.
            dm.SetCfg70LowBatteryValuesValue(20);
            Assert.Equal(6, dm.Cfg70LowBatteryValuesIndex);
            dm.Cfg70LowBatteryValuesIndex = 0;
            Assert.Equal(14, dm.cd.GetCfgSettingsValue(70));
        }

        [Fact]
        public void BlockedAndDisabledBitFieldsStoreBitZero()
        {
            Assert.False(dm.Cfg51DisabledOnOffState);
            // A PRC bit field of 1 means disabled. Item 51 then stores 0, the value the PC sends
            // for disabled.
            dm.SetDisabledStatusValue(1);
            Assert.Equal(0, dm.cd.GetCfgSettingsValue(51));
            Assert.True(dm.Cfg51DisabledOnOffState);
            // Only bit 0 of the blocked field is kept, so 3 stores 1.
            dm.SetBlockedStatusValue(3);
            Assert.Equal(1, dm.cd.GetCfgSettingsValue(50));
            Assert.True(dm.Cfg50BlockedOnOffState);
        }

        [Fact]
        public void CallEditThenSaveStoresAPendingChange()
        {
            dm.SetCfgTextValue(1, "PA3XYZ");
            dm.Call1 = "IGNORED";                       // not editing: the binding's write is discarded
            Assert.Equal("PA3XYZ", dm.Call1);

            // The first Call1Action starts editing. Text written during the edit reaches
            // ConfigData only on the second Call1Action, which stores it as pending.
            dm.Call1Action(null);
            Assert.Equal("Save", dm.Call1ButtonText);
            dm.Call1 = "PA0ABC";
            Assert.Equal("PA3XYZ", dm.cd.GetCfgTextValue(1));
            dm.Call1Action(null);
            Assert.Equal("Edit", dm.Call1ButtonText);
            Assert.Equal("PA0ABC", dm.cd.GetCfgTextValue(1));
            Assert.True(dm.cd.ItemChanged(1));
        }

        [Fact]
        public void ZoomIndexGivesItsFactor()
        {
            // Index 3 gives 1.5 and index 0 gives 0.75. An index outside the list, such as 9,
            // falls back to 1.0.
            dm.WindowZoomIndex = 3;
            Assert.Equal(1.5, dm.WindowZoomFactor);
            dm.WindowZoomIndex = 0;
            Assert.Equal(0.75, dm.WindowZoomFactor);
            dm.WindowZoomIndex = 9;
            Assert.Equal(1.0, dm.WindowZoomFactor);
        }

        [Fact]
        public void WithoutDataStatusShowsQuestionMarkAndConfigurationIsLocked()
        {
            // No port is open, so the link is not receiving data. Values set from the PRC show as
            // "?", and the configuration stays locked even with PC configuration allowed.
            dm.SetRptVoltageRawValue(125);
            dm.PcConfigAllowed = true;
            dm.RptTxStatus = true;
            Assert.Equal("?", dm.RptVoltageText);
            Assert.Equal("?", dm.RptTxText);
            Assert.Equal("?", dm.CmdStatusText);
            Assert.Equal("?", dm.cfg60VolRxMainText);
            Assert.False(dm.CfgItemsEnabled);
        }
    }
}
