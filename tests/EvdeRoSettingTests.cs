/*
 * Checks that NORTAVELSetting properties give defaults when nothing is stored. Values are kept per
 * AccountManager.Account.FundID and written to profiles/{FundID}.json under
 * ProfileSetting.DataDir, and they are read back from that file after DataDir changes. A second
 * test checks how raw stored text for the split type is parsed.
 */
using Quant.Common.Models;
using Quant.EvdeRo;
using Quant.Services;
using System.IO;
using Xunit;

namespace BackEnd.Tests
{
    /// <summary>
    /// Per-account settings kept through ProfileManager.
    /// </summary>
    [Collection("EvdeRo")]
    public class EvdeRoSettingTests
    {
        [Fact]
        public void SettingsReadDefaultsAndKeepSavedValuesPerAccountOnDisk()
        {
            using (var dir = new TempDir())
            {
                ProfileSetting.DataDir = dir.Sub("data");
                // The FundID picks which profile file the settings read and write.
                AccountManager.Account = new AccountInfo { FundID = "F100" };

                // The defaults are 6, false, None and an empty string.
                Assert.Equal(6, NORTAVELSetting.CPSellPriceLevel);
                Assert.False(NORTAVELSetting.HideDealConfirm);
                Assert.Equal(DisassembleTypeEnum.None, NORTAVELSetting.QTDisassembleType);
                Assert.Equal("", NORTAVELSetting.UserStockList);

                NORTAVELSetting.CPSellPriceLevel = 3;
                NORTAVELSetting.HideDealConfirm = true;
                NORTAVELSetting.QTDisassembleType = DisassembleTypeEnum.Random;
                NORTAVELSetting.UserStockList = "SH.600000";

                // another account still sees the defaults
                AccountManager.Account = new AccountInfo { FundID = "F200" };
                Assert.Equal(6, NORTAVELSetting.CPSellPriceLevel);
                Assert.Equal(DisassembleTypeEnum.None, NORTAVELSetting.QTDisassembleType);
                Assert.Equal("", NORTAVELSetting.UserStockList);

                // the values come back from the files, also after the data folder was switched away and back
                ProfileSetting.DataDir = dir.Sub("other");
                ProfileSetting.DataDir = Path.Combine(dir.Path, "data");
                AccountManager.Account = new AccountInfo { FundID = "F100" };
                Assert.Equal(3, NORTAVELSetting.CPSellPriceLevel);
                Assert.True(NORTAVELSetting.HideDealConfirm);
                Assert.Equal(DisassembleTypeEnum.Random, NORTAVELSetting.QTDisassembleType);
                Assert.Equal("SH.600000", NORTAVELSetting.UserStockList);
                // The profile is one JSON file per FundID in a profiles folder.
                Assert.True(File.Exists(Path.Combine(dir.Path, "data", "profiles", "F100.json")));
            }
        }

        [Theory]
        [InlineData("2", DisassembleTypeEnum.Random)]
        [InlineData("garbage", DisassembleTypeEnum.None)]
        public void DisassembleTypeReadsANumberAndFallsBackOnBadText(string stored, DisassembleTypeEnum expected)
        {
            using (var dir = new TempDir())
            {
                ProfileSetting.DataDir = dir.Path;
                AccountManager.Account = new AccountInfo { FundID = "F300" };
                // Stores raw text under the setting's key, bypassing the typed setter. "2" must
                // read as Random, and non-numeric text falls back to None.
                ProfileManager.SaveProfile("F300", "NORTAVEL_QTDisassembleType", stored);
                Assert.Equal(expected, NORTAVELSetting.QTDisassembleType);
            }
        }
    }
}
