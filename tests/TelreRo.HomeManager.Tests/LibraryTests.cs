/*
 * Tests of the shared library: license key checks and saved licenses, startup checks, error
 * logging, encryption, file naming, the browser fallback and the property comparer. Several tests
 * change static state (LicenseManager, ApplicationStartupSupport, the thread culture), so each
 * sets what it needs before it asserts. Tests that expect message boxes first queue answers with
 * Ui.Answer, because the tested call blocks until its box is closed. Each box is then answered in
 * the order it appears.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using TelreRo.Common;
using Xunit;

namespace TelreRo.HomeManager.Tests
{
    public class LibraryTests : UiTest
    {
        [Fact]
        public void LicenseKeysThatTheCheckRefuses()
        {
            // An empty key counts as not entered yet, not as a refused one.
            Assert.Equal(LicenseType.Uninitialized, new License("", 1).Type);
            // Keys of eight, ten and nine digits are all refused for product 1, so digit count
            // alone does not make a key acceptable.
            Assert.Equal(LicenseType.Invalid, new License("12345678", 1).Type);
            Assert.Equal(LicenseType.Invalid, new License("1234567890", 1).Type);
            Assert.Equal(LicenseType.Invalid, new License("912345678", 1).Type);
            // A key with a non-digit character fails in the constructor with FormatException
            // instead of producing an Invalid license.
            Assert.Throws<FormatException>(() => new License("12a", 1));
            License license = new License("12", 1);
            // A rejected assignment throws and leaves the earlier key in place, as the next
            // assertion checks.
            Assert.Throws<FormatException>(() => license.KeyValue = "1 2");
            Assert.Equal("12", license.KeyValue);
        }

        [Fact]
        public void LicenseManagerKeepsNothingButAFullLicense()
        {
            ApplicationStartupSupport.InitializeLicenseManager(1, "TestKey1");
            // A product name made unique with a GUID gives a license folder under AppData that no
            // earlier run has used; the finally block deletes it.
            LicenseManager.ProductName = "TelreRoTests" + Guid.NewGuid().ToString("N");
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), LicenseManager.ProductName);
            try
            {
                // With no license file saved yet, the manager reports a demo license.
                Assert.Equal(LicenseType.Demo, LicenseManager.CurrentLicense.Type);

                // The refused key is still written, encrypted with the key passed at
                // initialization, but the current license stays demo.
                LicenseManager.SaveLicense(new License("912345678", 1));
                string saved = File.ReadAllText(Path.Combine(folder, "license.dat"));
                Assert.Equal("912345678", Encryption64.Decrypt(saved, "TestKey1"));
                Assert.Equal(LicenseType.Demo, LicenseManager.CurrentLicense.Type);

                // A damaged license file must fall back to demo, not throw.
                File.WriteAllText(Path.Combine(folder, "license.dat"), "altered" + saved);
                Assert.Equal(LicenseType.Demo, LicenseManager.CurrentLicense.Type);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void StartupChecksInAProgramsOrder()
        {
            ApplicationStartupSupport.CreateAppMutex();
            ApplicationStartupSupport.InitializeLicenseManager(6, "TestKey6");
            Assert.Equal(6, LicenseManager.ProductId);

            // The thread culture is shared with later tests, so it is saved here and restored in
            // the finally block.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo("tr-TR");
                // The argument lists the refused languages; under tr-TR the check throws, under
                // en-US the same list is accepted.
                Assert.Throws<UnsupportedLanguageException>(() => ApplicationStartupSupport.CheckLanguage("Turkish (Turkey), Azerbaijani"));
                Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                ApplicationStartupSupport.CheckLanguage("Turkish (Turkey), Azerbaijani");
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }

            List<string> seen = new List<string>();
            // Five answers for five boxes, in order: the two space warnings, No then Yes for the
            // update prompt, and OK for the newer-database warning.
            Ui.Answer(seen, DialogResult.OK, DialogResult.OK, DialogResult.No, DialogResult.Yes, DialogResult.OK);
            // Second and third arguments at long.MaxValue give the extremely-low warning; only the
            // second gives the plain low warning; both at 1 show no box.
            ApplicationStartupSupport.CheckDiskFreeSpace("/", long.MaxValue, long.MaxValue);
            ApplicationStartupSupport.CheckDiskFreeSpace("/", long.MaxValue, 1);
            ApplicationStartupSupport.CheckDiskFreeSpace("/", 1, 1);
            // Answering No to the update prompt throws; the Yes on the next call lets it return.
            Assert.Throws<UserCancelledDatabaseUpdateException>(() => ApplicationStartupSupport.ShowDatabaseUpdateWarning());
            ApplicationStartupSupport.ShowDatabaseUpdateWarning();
            // Equal versions show nothing; database 3 with client 2 shows a box and records the
            // versions for error reports.
            ApplicationStartupSupport.CheckIfDatabaseIsNewer(2, 2);
            ApplicationStartupSupport.CheckIfDatabaseIsNewer(3, 2);
            Assert.Contains("extremely low on free space", seen[0]);
            Assert.Contains("low on free space", seen[1]);
            Assert.Contains("Update database?", seen[2]);
            Assert.Contains("newer version than the software", seen[4]);
            // Five boxes in total proves the (1, 1) disk check and the equal-version check showed
            // none.
            Assert.Equal(5, seen.Count);
            Assert.EndsWith(Environment.NewLine + "Client version 2 connected to database version 3", ApplicationStartupSupport.ExtraExceptionInformation);
        }

        [Fact]
        public void UnreadableDriveIsLoggedAndStartupGoesOn()
        {
            // The log's length before the call lets the test read only what this call appends.
            long before = File.Exists(ExceptionLogger.LogFileName) ? new FileInfo(ExceptionLogger.LogFileName).Length : 0;
            // "Q" is not a usable drive path; the ArgumentException must be logged and swallowed
            // so startup continues.
            ApplicationStartupSupport.CheckDiskFreeSpace("Q");
            string log = File.ReadAllText(ExceptionLogger.LogFileName).Substring((int)before);
            Assert.Contains("ArgumentException", log);
            // The extra startup information is written with the logged error; it may still be null
            // when no earlier test set it.
            Assert.Contains(ApplicationStartupSupport.ExtraExceptionInformation ?? "", log);
        }

        [Fact]
        public void EncryptionRoundTrip()
        {
            string secret = Encryption64.Encrypt("Home inventory 123", "Key12345");
            Assert.NotEqual("Home inventory 123", secret);
            Assert.Equal("Home inventory 123", Encryption64.Decrypt(secret, "Key12345"));
            string other;
            // Decrypting with the wrong key may throw or return other text; both are accepted, and
            // null makes the inequality hold.
            try { other = Encryption64.Decrypt(secret, "OtherKey"); }
            catch (System.Security.Cryptography.CryptographicException) { other = null; }
            Assert.NotEqual("Home inventory 123", other);
        }

        [Fact]
        public void FileManagerNamesAndCreatesFiles()
        {
            string folder = Path.Combine(Path.GetTempPath(), "telrero" + Guid.NewGuid().ToString("N"));
            string file = Path.Combine(folder, "sub", "photo.jpg");
            // A name that is free comes back unchanged.
            Assert.Equal(file, FileManager.UniqueFileName(file));
            // CreateFile makes the missing "sub" folder and returns the path it wrote.
            Assert.Equal(file, FileManager.CreateFile(new byte[] { 1, 2, 3 }, file));
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(file));
            // Once photo.jpg exists, a number is put before the extension: photo1.jpg, then
            // photo2.jpg once that exists too.
            Assert.Equal(Path.Combine(folder, "sub") + "\\photo1.jpg", FileManager.UniqueFileName(file));
            File.WriteAllText(Path.Combine(folder, "sub", "photo1.jpg"), "");
            Assert.Equal(Path.Combine(folder, "sub") + "\\photo2.jpg", FileManager.UniqueFileName(file));
            Directory.Delete(folder, true);
        }

        [Fact]
        public void DefaultBrowserWithoutABrowserTellsWhereToGo()
        {
            List<string> seen = new List<string>();
            Ui.Answer(seen, DialogResult.OK);
            // When no browser can be started, the call shows a box containing the address instead
            // of throwing.
            DefaultBrowser.Open("https://example.com/help");
            Assert.Contains("Unable to open a web browser", seen[0]);
            Assert.Contains("https://example.com/help", seen[0]);
        }

        /// <summary>
        /// Plain objects for the comparer to sort by property name.
        /// </summary>
        public class Item
        {
            public string Name { get; set; }
            public int Value { get; set; }
        }

        [Fact]
        public void GenericComparerSortsByAPropertyBothWays()
        {
            List<Item> items = new List<Item>();
            items.Add(new Item { Name = "b", Value = 2 });
            items.Add(new Item { Name = "c", Value = 1 });
            items.Add(new Item { Name = "a", Value = 3 });
            GenericComparer comparer = new GenericComparer();
            comparer.ObjectType = typeof(Item);
            comparer.SortColumn = "Name";
            comparer.SortingOrder = (int)GenericComparer.SortOrder.Ascending;
            // The comparer is used through its Compare method as a sort delegate, reading the
            // property named by SortColumn.
            items.Sort(comparer.Compare);
            Assert.Equal("abc", items[0].Name + items[1].Name + items[2].Name);

            comparer.SortColumn = "Value";
            comparer.SortingOrder = (int)GenericComparer.SortOrder.Descending;
            items.Sort(comparer.Compare);
            // Sorted descending by Value (a=3, b=2, c=1) the order is again a, b, c; the check on
            // items[0].Value confirms the descending sort.
            Assert.Equal("abc", items[0].Name + items[1].Name + items[2].Name);
            Assert.Equal(3, items[0].Value);
        }
    }
}
