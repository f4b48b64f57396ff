/*
 * Calls NORTAVELHelper.DisassembleOrder and its two parameter validators directly, with no
 * gateway, server or settings, so the class needs no collection. It covers fixed splitting,
 * unsplit orders, random splitting within bounds, and validator messages, where an empty string
 * means the values are accepted.
 */
using Quant.Common.Models;
using Quant.EvdeRo;
using System.Linq;
using Xunit;

namespace BackEnd.Tests
{
    /// <summary>
    /// Order splitting and its parameter checks.
    /// </summary>
    public class EvdeRoSplitTests
    {
        [Fact]
        public void FixSplitCutsBuyIntoLimitSizedPiecesAfterRoundingToTheUnit()
        {
            // Quantity 2550, unit 100, fixed limit 1000. A buy rounds 2550 down to 2500, which
            // splits into 1000, 1000 and 500.
            var list = NORTAVELHelper.DisassembleOrder("600000", "浦发银行", 2550, 10.5m, 1, 100, DisassembleTypeEnum.Fix, 1000, 0, 0, TradeSideEnum.Buy);

            Assert.Equal(new[] { 1000, 1000, 500 }, list.Select(p => p.OrderQuantity).ToArray());
            Assert.All(list, p =>
            {
                Assert.Equal("600000", p.StockCode);
                Assert.Equal(10.5m, p.Price);
                Assert.Equal(1, p.MarketID);
                Assert.Equal((int)TradeSideEnum.Buy, p.TradeSide);
            });
        }

        [Fact]
        public void SellKeepsItsOddLot()
        {
            var list = NORTAVELHelper.DisassembleOrder("600000", "浦发银行", 2550, 10.5m, 1, 100, DisassembleTypeEnum.Fix, 1000, 0, 0, TradeSideEnum.Sell);

            // A sell is not rounded: 2550 splits into 1000, 1000 and 550.
            Assert.Equal(new[] { 1000, 1000, 550 }, list.Select(p => p.OrderQuantity).ToArray());
        }

        [Fact]
        public void WithoutASplitTypeTheOrderStaysWhole()
        {
            var list = NORTAVELHelper.DisassembleOrder("000001", "平安银行", 123456, 12m, 2, 100, DisassembleTypeEnum.None, 1000, 0, 0, TradeSideEnum.Buy);

            // With no split type, 123456 is rounded down to 123400 with unit 100 and sent as one
            // piece.
            Assert.Equal(new[] { 123400 }, list.Select(p => p.OrderQuantity).ToArray());
        }

        [Fact]
        public void RandomSplitPiecesAddUpAndStayWithinTheBounds()
        {
            // 1000000 and 200000 are the widest bounds the random validator accepts.
            const int high = 1000000, low = 200000;
            // The pieces are random, so the checks repeat over 20 runs.
            for (int run = 0; run < 20; run++)
            {
                var list = NORTAVELHelper.DisassembleOrder("600000", "浦发银行", 5000050, 10m, 1, 100, DisassembleTypeEnum.Random, 0, high, low, TradeSideEnum.Buy);
                var pieces = list.Select(p => p.OrderQuantity).ToList();

                // The buy rounds 5000050 down to 5000000, and the pieces must add up to exactly
                // that.
                Assert.Equal(5000000, pieces.Sum());
                Assert.All(pieces, p => Assert.Equal(0, p % 100));
                Assert.All(pieces, p => Assert.InRange(p, 1, high));
                // every piece but the last is above the low bound; the last takes what is left
                Assert.All(pieces.Take(pieces.Count - 1), p => Assert.True(p > low));
            }
        }

        [Theory]
        [InlineData(200000, 200000, "随机拆单拆单值上限必须大于200000股")]
        [InlineData(1000100, 200000, "随机拆单拆单值上限不能超过1000000股")]
        [InlineData(500000, 100000, "随机拆单拆单值下限不能小于200000股")]
        [InlineData(1000000, 1000000, "随机拆单拆单值下限必须小于1000000股")]
        [InlineData(300000, 400000, "随机拆单拆单值上限必须大于下限")]
        [InlineData(300050, 200000, "随机拆单拆单值上限必须为100的整数倍")]
        [InlineData(300000, 200050, "随机拆单拆单值下限必须为100的整数倍")]
        [InlineData(1000000, 200000, "")]
        public void RandomParametersAreCheckedInOrder(int high, int low, string message)
        {
            // Each check runs in turn and the first failure's text is returned. For example,
            // (1000000, 1000000) passes both upper-limit checks but fails "low below 1000000"
            // before the high-above-low check is reached.
            Assert.Equal(message, NORTAVELHelper.ValidRandomDisassembleParameter(high, low));
        }

        [Theory]
        [InlineData(100000, "固定值拆单拆单值下限不能小于200000股")]
        [InlineData(1000100, "固定值拆单拆单值上限不能超过1000000股")]
        [InlineData(300050, "固定值拆单拆单值必须为100的整数倍")]
        [InlineData(200000, "")]
        public void FixedParameterIsChecked(int value, string message)
        {
            // A fixed value must be at least 200000, at most 1000000, and a multiple of 100.
            Assert.Equal(message, NORTAVELHelper.ValidLimitDisassembleParameter(value));
        }
    }
}
