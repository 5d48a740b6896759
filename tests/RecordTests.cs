/*
 * Tests the comma-field record type Element and the key=value settings store Configurations
 * through what they write and read back. Element tests check field padding, separator handling,
 * typed reads and culture independence. Configurations tests check copying from a defaults file,
 * adding missing keys when they are read, handling of duplicate keys, and key order. The tests run
 * one at a time because the assembly turns off parallelization, and one test changes the thread
 * culture.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;
using FENNEVAN.Configuration;

namespace FENNEVAN.Tests {
    public class RecordTests {
        [Fact]
        public void ElementParsesAndWritesDroppingTrailingEmptyFields() {
            Element element = new Element("a,b,,");
            Assert.Equal("b", element.Get(1));
            // Reading past the end gives "" rather than throwing, and ToString drops the two
            // trailing empty fields, so "a,b,," is written back as "a,b".
            Assert.Equal("", element.Get(9));
            Assert.Equal("a,b", element.ToString());
            // GetRange behaves as start-inclusive and end-exclusive: (1,3) yields fields 1 and 2,
            // and (3,1), whose start is past its end, yields an empty array.
            Assert.Equal(new[] { "b", "" }, element.GetRange(1, 3));
            Assert.Equal(new string[0], element.GetRange(3, 1));
        }

        [Fact]
        public void ElementSetReplacesTheSeparatorInANewField() {
            Element element = new Element("a,b");
            // Setting index 5 on a two-field element pads fields 2 to 4 with empty text, so the
            // reparsed Count is 6. The comma inside the value becomes a space so it cannot split
            // the field.
            element.Set(5, "x,y");
            Element read = new Element(element.ToString());
            Assert.Equal(6, read.Count);
            Assert.Equal("x y", read.Get(5));
        }

        [Fact]
        public void ElementReadsTypedFields() {
            Element element = new Element("");
            element.Set(0, 42);
            element.Set(1, 2.5);
            element.Set(2, true);
            element.Set(3, "True");
            element.Set(4, "x");
            element.Set(5, new DateTime(2024, 3, 5, 14, 7, 9));
            // Reparsing from text makes each typed read work on the written form, not on a value
            // held in memory.
            element = new Element(element.ToString());
            Assert.Equal(42, element.GetInt(0));
            Assert.Equal(2.5, element.GetDouble(1));
            Assert.True(element.GetBool(2));
            // The plain text "True" reads as false, so GetBool accepts only the form that
            // Set(bool) writes.
            Assert.False(element.GetBool(3));
            Assert.Equal(0, element.GetInt(4));
            Assert.Equal(0, element.GetDouble(4));
            Assert.Equal(new DateTime(2024, 3, 5, 14, 7, 9), element.GetDateTime(5));

            // A comma-decimal culture writes and reads a fraction in one field.
            System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // German culture uses a comma as its decimal mark, which would split 2.5 into two
            // fields if the number were written with the current culture. This round trip checks
            // that it stays one field.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try {
                element.Set(1, 2.5);
                Assert.Equal(2.5, new Element(element.ToString()).GetDouble(1));
            } finally {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void ElementReadsSlashDatesAndRefusesUnreadableText() {
            Element element = new Element("5/3/2567,3/5/2024 14:07:09,2024-13-40,today");
            // Both slash forms are expected to read as the same day, while text that is not a
            // valid date falls back to 1 January of year 1.
            Assert.Equal(new DateTime(2024, 3, 5), element.GetDateTime(0));
            Assert.Equal(new DateTime(2024, 3, 5, 14, 7, 9), element.GetDateTime(1));
            Assert.Equal(new DateTime(1, 1, 1), element.GetDateTime(2));
            Assert.Equal(new DateTime(1, 1, 1), element.GetDateTime(3));
        }

        [Fact]
        public void ElementDefaultViewHasHiddenKeyAndAColumnPerField() {
            System.Windows.Forms.DataGridView view = new Element("a,b,c").DefaultView();
            Assert.Equal(4, view.Columns.Count);
            // Column 0 is a hidden Key column, so field i sits at column i+1 and gets the header
            // "Header" followed by i.
            Assert.Equal("Key", view.Columns[0].Name);
            Assert.False(view.Columns[0].Visible);
            Assert.Equal("Header2", view.Columns[3].HeaderText);
        }

        [Fact]
        public void ConfigurationsCopiesTheDefaultFileWhenMissing() {
            string file = Helpers.TempFile(), defaults = Helpers.TempFile("default.txt");
            File.WriteAllLines(defaults, new[] { "a=1" });
            // The target file does not exist yet, so the constructor copies the defaults file to
            // it before reading.
            Configurations config = new Configurations(file, defaults, '=', false);
            Assert.Equal(1, config.GetInt("a"));
            Assert.True(File.Exists(file));

            Configurations none = new Configurations(Helpers.TempFile(), Helpers.TempFile(), '=', false);
            Assert.Empty(none.KeysList);
            Assert.False(none.ContainKey("a"));
            // With neither file present the store starts empty, and reading a missing key returns
            // "" and saves it to the file as an empty entry.
            Assert.Equal("", none.Get("a"));
            Assert.Equal(new[] { "a=" }, File.ReadAllLines(none.Filename));
        }

        [Fact]
        public void ConfigurationsKeepsTheSeparatorInValuesOnly() {
            string file = Helpers.TempFile();
            Configurations config = new Configurations(file);
            config.Set("url", "a=b");
            // The separator is removed from keys but kept in values, so "x=y" becomes the key
            // "xy", while "url=a=b" splits only at its first '='.
            config.Set("x=y", "1");
            Configurations read = new Configurations(file);
            Assert.Equal("a=b", read.Get("url"));
            Assert.Equal("1", read.Get("xy"));
            Assert.Equal(new[] { "url=a=b", "xy=1" }, File.ReadAllLines(file));
        }

        [Fact]
        public void ConfigurationsReadingAMissingKeyAddsIt() {
            string file = Helpers.TempFile();
            File.WriteAllLines(file, new[] { "a=1", "no separator", "a=2" });
            Configurations config = new Configurations(file);
            // For the duplicate key the first value wins. The rewritten file keeps that value,
            // drops the later duplicate and the line with no separator, and adds the newly read
            // key b.
            Assert.Equal("1", config.Get("a"));
            Assert.Equal("", config.Get("b"));
            Assert.Equal(new[] { "a=1", "b=" }, File.ReadAllLines(file));
        }

        [Fact]
        public void ConfigurationsDeletesClearsAndListsKeys() {
            string file = Helpers.TempFile();
            Configurations config = new Configurations(file);
            config.Set("n", "x");
            config.Set("m", "1.5");
            config.Set("k", "v");
            // Values that cannot be parsed read as 0 for both int and double.
            Assert.Equal(0, config.GetInt("n"));
            Assert.Equal(0, config.GetDouble("n"));
            Assert.Equal(1.5, config.GetDouble("m"));
            config.Delete("n");
            // Delete keeps the remaining keys in the order they were added and saves the file
            // straight away.
            Assert.Equal(new[] { "m", "k" }, config.KeysList);
            Assert.Equal(new[] { "m=1.5", "k=v" }, File.ReadAllLines(file));
            config.Clear();
            Assert.Empty(config.KeysList);
            Assert.Empty(File.ReadAllLines(file));
        }

        [Fact]
        public void ConfigurationsStoresRegistrationUnderReservedNames() {
            string file = Helpers.TempFile();
            Memo memo = new Memo(file);
            memo.RegistedEmail = "user@sweet.example";
            memo.ActivationKey = "ABC";
            // Memo's registration properties are stored as ordinary keys named after the
            // properties, and Configurations reads one of them back through its own ActivationKey.
            Assert.Equal(new[] { "RegistedEmail=user@sweet.example", "ActivationKey=ABC" }, File.ReadAllLines(file));
            Assert.Equal("ABC", new Configurations(file).ActivationKey);
        }
    }
}
