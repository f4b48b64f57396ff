/*
 * Builds an SH file of '|'-separated lines in code page 936 and an SZ XML file, both named for
 * today, under a served folder. It starts a local UpdateServer over that folder and checks that
 * NORTAVELManager.NewStockListQuery, under the WM login type, downloads both files and lists the
 * SH records before the SZ ones. The query must skip the header and the expired line and convert
 * quantities. The downloaded files must be kept in the data folder, so a second query sends no
 * more requests. The test sets static client settings, so it sits in the EvdeRo collection with
 * the other tests that set them.
 */
using Quant.Common.Models;
using Quant.EvdeRo;
using Quant.Services;
using System;
using System.IO;
using System.Linq;
using System.Text;
using UpdateServerStandIn;
using Xunit;

namespace BackEnd.Tests
{
    /// <summary>
    /// Today's IPO list (WM path) from the exchanges' files on the update server.
    /// </summary>
    [Collection("EvdeRo")]
    public class EvdeRoNewStockFileTests
    {
        /// <summary>
        /// One line of the SH file: 28 '|'-separated fields; the ones the client reads are set.
        /// </summary>
        private static string ShLine(string code, string name, string underlying, DateTime start, DateTime end, int unit, int min, int limit, string price, string type)
        {
            // Every field the helper leaves alone stays a single space, never an empty string;
            // joining 28 fields gives 27 separators.
            var f = Enumerable.Repeat(" ", 28).ToArray();
            f[0] = "PIV";
            // The code carries a trailing space, yet the list is asserted to hold "732888", so the
            // client has to trim it.
            f[1] = code + " ";
            f[2] = name;
            f[3] = underlying;
            f[4] = name;
            f[5] = "IN";
            f[6] = start.ToString("yyyyMMdd");
            f[7] = end.ToString("yyyyMMdd");
            f[8] = unit.ToString();
            f[9] = min.ToString();
            f[10] = limit.ToString();
            // Field 17 holds the price text; "12.50" is expected back as 12.5.
            f[17] = price;
            // The type field starts with a space; the asserts below expect "001" to give
            // FundType.Fund and "003" to give FundType.FixedBond.
            f[26] = " " + type;
            return string.Join("|", f) + "\n";
        }

        /// <summary>
        /// Builds one SZ record with a fixed price of 23.45 and a quantity upper limit of
        /// 150000000, which is large enough to test the cap.
        /// </summary>
        private static string SzSecurity(string code, string name, DateTime start, DateTime end)
        {
            return "<Security><SecurityID>" + code + "</SecurityID><Symbol>" + name + "</Symbol><UnderlyingSecurityID>" + code
                + "</UnderlyingSecurityID><PriceUpperLimit>23.45</PriceUpperLimit><QtyLowerLimit>500</QtyLowerLimit>"
                + "<QtyUpperLimit>150000000</QtyUpperLimit><Unit>500</Unit><StartDate>" + start.ToString("yyyyMMdd")
                + "</StartDate><EndDate>" + end.ToString("yyyyMMdd") + "</EndDate></Security>";
        }

        [Fact]
        public void WmIpoListComesFromTheDownloadedExchangeFiles()
        {
            using (var dir = new TempDir())
            {
                // The date is taken once so that file names, start dates and end dates all agree
                // even if the clock passes midnight.
                DateTime today = DateTime.Now.Date;
                string day = today.ToString("yyyyMMdd");
                // The server is rooted at "served", so the client has to request these files under
                // newstock.
                string served = dir.Sub(Path.Combine("served", "newstock"));
                // GBK without registering the provider: registering it is the client's own job
                File.WriteAllBytes(Path.Combine(served, "fjy" + day + ".txt"), CodePagesEncodingProvider.Instance.GetEncoding(936).GetBytes(
                    "HEADER|not a record\n"
                    + ShLine("732888", "新股申购", "688888", today.AddDays(-1), today.AddDays(1), 500, 500, 20000, "12.50", "001")
                    + ShLine("783777", "转债申购", "113777", today, today, 1, 1, 1000, "100.00", "003")
                    + ShLine("732666", "过期申购", "688666", today.AddDays(-5), today.AddDays(-1), 500, 500, 20000, "8.00", "001")));
                // File.WriteAllText writes UTF-8 by default, which matches the encoding the XML
                // header declares.
                File.WriteAllText(Path.Combine(served, "issueparams_" + day + ".xml"),
                    "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Securities>" + SzSecurity("301888", "创新股份", today, today.AddDays(2)) + "</Securities>");
                // The client stores downloaded files here; a later assert checks for the SH file.
                ProfileSetting.DataDir = dir.Sub("data");
                GlobalCache.CurrentLoginType = LoginTypeEnum.WM;

                using (var server = new UpdateServer(Path.Combine(dir.Path, "served")))
                {
                    // A single update server entry, so every download goes to this local server.
                    ServerManager.UpdateServers = new[] { new ServerInfo { Url = server.Url } };

                    var list = NORTAVELManager.NewStockListQuery();

                    // Two requests: one for the SH file and one for the SZ file.
                    Assert.Equal(2, server.Served);
                    // The line that ended yesterday is dropped. The bond that starts and ends
                    // today and the stock spanning today are kept, in file order, followed by the
                    // SZ record.
                    Assert.Equal(new[] { "732888", "783777", "301888" }, list.Select(p => p.SecurityID).ToArray());
                    var stock = list[0];
                    Assert.Equal("新股申购", stock.SecurityName);
                    Assert.Equal('1', stock.MarketID);
                    Assert.Equal("688888", stock.UnderlyingSecurityID);
                    Assert.Equal(12.5, stock.Price);
                    Assert.Equal(FundType.Fund, stock.FundType);
                    // Stock quantities pass through unchanged from fields 8, 9 and 10.
                    Assert.Equal(new[] { 500, 500, 20000 }, new[] { stock.OnlineVolUnit, stock.OnlineMinVol, stock.OnlineLimit });
                    // the bond line counts in the client's unit, ten times the file's
                    var bond = list[1];
                    Assert.Equal(FundType.FixedBond, bond.FundType);
                    Assert.Equal(new[] { 10, 10, 10000 }, new[] { bond.OnlineVolUnit, bond.OnlineMinVol, bond.OnlineLimit });
                    var sz = list[2];
                    Assert.Equal('2', sz.MarketID);
                    Assert.Equal("创新股份", sz.SecurityName);
                    Assert.Equal(23.45, sz.Price);
                    // quantities above 99999000 are capped
                    Assert.Equal(new[] { 500, 500, 99999000 }, new[] { sz.OnlineVolUnit, sz.OnlineMinVol, sz.OnlineLimit });
                    // EndDate comes from the XML EndDate, two days ahead.
                    Assert.Equal(today.AddDays(2), sz.EndDate);
                    // The SH file is saved in the data folder under its served name.
                    Assert.True(File.Exists(Path.Combine(ProfileSetting.DataDir, "fjy" + day + ".txt")));

                    // downloaded files are used again without asking the server
                    Assert.Equal(3, NORTAVELManager.NewStockListQuery().Count);
                    // The count is still 2, so the three items were read from the saved files.
                    Assert.Equal(2, server.Served);
                }
            }
        }
    }
}
