/*
 * Builds an in-memory Inventory table with the columns the multi-picture inventory report binds
 * to, exports the report as text and checks the result. A test database supplies the home's
 * description and address. The rows include one asset listed twice with different pictures. The
 * checks cover group and detail counts, field labels, picture names and the totals. A second
 * export from the same report object must give the same totals.
 */
using System;
using System.Data;
using System.IO;
using TelreRo.Common.DAL;
using TelreRo.HomeManager.Reports;
using Xunit;

namespace TelreRo.HomeManager.Tests
{
    public class ReportTests : UiTest
    {
        /// <summary>
        /// Values are given in the table's column order; description, prices and picture vary, and
        /// the serial and notes carry the id.
        /// </summary>
        static void AddRow(DataTable table, int id, string description, object purchase, object current, object replacement, string picture)
        {
            table.Rows.Add(id, description, "Electronics", "Sony", "X1", "SN" + id, "Owned", "Good", "Den", "Store", "Note " + id,
                purchase, current, replacement, new DateTime(2020, 3, 4), picture);
        }

        [Fact]
        public void InventoryReportPrintsItemsPicturesTotalsAndAddress()
        {
            // Schema version 1 is enough; the report reads only the Homes row.
            TestDatabase.Create("report", false);
            // No WHERE clause, so every home row gets this description and address.
            TestDatabase.Scalar("UPDATE Homes SET HomeDescription = @p0, City = @p1, State = @p2", "Oak House", "Springfield", "IL");

            DataTable table = new DataTable("Inventory");
            table.Columns.Add("AssetID", typeof(int));
            foreach (string column in new string[] { "Description", "AssetType", "Brand", "ModelNumber", "SerialNumber", "Status", "Condition", "Location", "PurchasedAt", "NotesText" })
                table.Columns.Add(column, typeof(string));
            foreach (string column in new string[] { "PurchasePrice", "CurrentValue", "ReplacementValue" })
                table.Columns.Add(column, typeof(decimal));
            table.Columns.Add("PurchaseDate", typeof(DateTime));
            table.Columns.Add("PictureFile", typeof(string));
            AddRow(table, 1, "Television", 100.5m, 80m, 120m, "tv1.jpg");
            // Same asset as the row before, differing only in picture: one group, two detail
            // bands.
            AddRow(table, 1, "Television", 100.5m, 80m, 120m, "tv2.jpg");
            AddRow(table, 2, "Sofa", 50m, DBNull.Value, 70m, "sofa.jpg");
            DataSet data = new DataSet();
            data.Tables.Add(table);

            string output = Path.Combine(TestDatabase.Folder, "report" + Guid.NewGuid().ToString("N") + ".txt");
            using (XtraReportInventoryWithMultiplePictures report = new XtraReportInventoryWithMultiplePictures())
            {
                // Grouping is set up before the data source is assigned.
                report.AddGroupByField("AssetID");
                report.DataSource = data;
                report.DataMember = "Inventory";
                report.ExportToText(output);
                // A second creation of the document, as when printing after a preview.
                report.ExportToText(output + "2");
            }
            string text = File.ReadAllText(output);

            Assert.Contains("Oak House, Springfield, IL", text);
            // Splitting on a marker yields one more piece than the marker occurs: two asset groups
            // and three detail rows.
            Assert.Equal(2, text.Split(new string[] { "[GroupHeader1]" }, StringSplitOptions.None).Length - 1);
            Assert.Equal(3, text.Split(new string[] { "[Detail]" }, StringSplitOptions.None).Length - 1);
            Assert.Contains("Description: Television", text);
            Assert.Contains("Serial: SN2", text);
            Assert.Contains("Notes: Note 1", text);
            Assert.Contains("Purchase Date: " + new DateTime(2020, 3, 4).ToShortDateString(), text);
            Assert.Contains("Purchase: " + string.Format("{0:C}", 100.5m), text);
            Assert.Contains("[Image: tv2.jpg]", text);
            // Totals count each asset once: purchase 100.5 + 50 = 150.5, current 80 plus the
            // Sofa's DBNull = 80, replacement 120 + 70 = 190.
            Assert.Contains(string.Format("{0:C} {1:C} {2:C}", 150.5m, 80m, 190m), text);
            // The second export shows the same totals, so they are not added up again when the
            // document is created a second time.
            Assert.Contains(string.Format("{0:C} {1:C} {2:C}", 150.5m, 80m, 190m), File.ReadAllText(output + "2"));
        }
    }
}
