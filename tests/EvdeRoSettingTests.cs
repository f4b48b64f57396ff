using Quant.Common.Models;
using Quant.EvdeRo;
using Quant.Services;
using System.IO;
using Xunit;

namespace BackEnd.Tests
{
    /// <summary>
    /// J23: per-account settings kept through ProfileManager.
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
                AccountManager.Account = new AccountInfo { FundID = "F100" };

                Assert.Equal(6, NORTAVELSetting.CPSellPriceLevel);
                Assert.Equal(0, NORTAVELSetting.CPPercentIndex);
                Assert.False(NORTAVELSetting.HideDealConfirm);
                Assert.False(NORTAVELSetting.ClearAfterDeal);
                Assert.False(NORTAVELSetting.QTHideDisassembleComfirm);
                Assert.False(NORTAVELSetting.QTIsSetDisassemble);
                Assert.Equal(DisassembleTypeEnum.None, NORTAVELSetting.QTDisassembleType);
                Assert.Equal(1000000, NORTAVELSetting.QTDisassembleQuantity);
                Assert.Equal(1000000, NORTAVELSetting.QTHighDisassembleQuantity);
                Assert.Equal(200000, NORTAVELSetting.QTLowDisassembleQuantity);
                Assert.Equal(10, NORTAVELSetting.OrderPageSize);
                Assert.Equal(10, NORTAVELSetting.DealPageSize);
                Assert.Equal("", NORTAVELSetting.UserStockList);

                NORTAVELSetting.CPSellPriceLevel = 3;
                NORTAVELSetting.CPPercentIndex = 2;
                NORTAVELSetting.HideDealConfirm = true;
                NORTAVELSetting.ClearAfterDeal = true;
                NORTAVELSetting.QTHideDisassembleComfirm = true;
                NORTAVELSetting.QTIsSetDisassemble = true;
                NORTAVELSetting.QTDisassembleType = DisassembleTypeEnum.Random;
                NORTAVELSetting.QTDisassembleQuantity = 500000;
                NORTAVELSetting.QTHighDisassembleQuantity = 800000;
                NORTAVELSetting.QTLowDisassembleQuantity = 300000;
                NORTAVELSetting.OrderPageSize = 15;
                NORTAVELSetting.DealPageSize = 20;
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
                Assert.Equal(2, NORTAVELSetting.CPPercentIndex);
                Assert.True(NORTAVELSetting.HideDealConfirm);
                Assert.True(NORTAVELSetting.ClearAfterDeal);
                Assert.True(NORTAVELSetting.QTHideDisassembleComfirm);
                Assert.True(NORTAVELSetting.QTIsSetDisassemble);
                Assert.Equal(DisassembleTypeEnum.Random, NORTAVELSetting.QTDisassembleType);
                Assert.Equal(500000, NORTAVELSetting.QTDisassembleQuantity);
                Assert.Equal(800000, NORTAVELSetting.QTHighDisassembleQuantity);
                Assert.Equal(300000, NORTAVELSetting.QTLowDisassembleQuantity);
                Assert.Equal(15, NORTAVELSetting.OrderPageSize);
                Assert.Equal(20, NORTAVELSetting.DealPageSize);
                Assert.Equal("SH.600000", NORTAVELSetting.UserStockList);
                Assert.True(File.Exists(Path.Combine(dir.Path, "data", "profiles", "F100.json")));
            }
        }

        [Theory]
        [InlineData("Fix", DisassembleTypeEnum.Fix)]
        [InlineData("2", DisassembleTypeEnum.Random)]
        [InlineData("garbage", DisassembleTypeEnum.None)]
        public void DisassembleTypeReadsNameOrNumberAndFallsBackOnBadText(string stored, DisassembleTypeEnum expected)
        {
            using (var dir = new TempDir())
            {
                ProfileSetting.DataDir = dir.Path;
                AccountManager.Account = new AccountInfo { FundID = "F300" };
                ProfileManager.SaveProfile("F300", "NORTAVEL_QTDisassembleType", stored);
                Assert.Equal(expected, NORTAVELSetting.QTDisassembleType);
            }
        }
    }
}
