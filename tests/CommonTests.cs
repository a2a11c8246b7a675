/*
 * Pins down Common.Common's behaviour with xUnit: the rules by which GetFilter turns filter text
 * into SQL-style where fragments, the letters GetColumnName gives, how GetAmount sums a string
 * column, and how LoadManualFile opens a file, checked by capturing the console line that
 * Documents.Open writes.
 */
using System;
using System.Data;
using System.IO;
using Xunit;

namespace CommonTests
{
    public class CommonTests
    {
        [Fact]
        public void GetFilter_TurnsPlainTextIntoEquality()
        {
            Assert.Equal(" and Name = 'Smith' ", Common.Common.GetFilter("Name", "Smith"));
        }

        [Theory]
        [InlineData("", "")]
        [InlineData("@TODAY-7", " and D = getdate()-7 ")]
        [InlineData(">=@TODAY-7", " and D >= getdate()-7 ")]
        [InlineData("<=@TODAY", " and D <= getdate() ")]
        [InlineData(">@TODAY+1", " and D > getdate()+1 ")]
        [InlineData("<@TODAY", " and D < getdate() ")]
        [InlineData("@TODAY;x", " and D = '@TODAY;x' ")]
        [InlineData("@TODAY--1", " and D = '@TODAY--1' ")]
        [InlineData("=", " and D = '' ")]
        [InlineData("<>", " and D != '' ")]
        [InlineData("A..B", " and D >= 'A' and D <= 'B' ")]
        [InlineData("A..", " and D = 'A..' ")]
        [InlineData("A^B", " and D = 'A'  and D = 'B' ")]
        [InlineData("A|B", " and (D = 'A'  or D = 'B'  )")]
        [InlineData("A*", " and D like 'A%' ")]
        [InlineData("<>A*", " and D not like 'A%' ")]
        [InlineData("<>A", " and D <> 'A' ")]
        [InlineData("!=A", " and D <> 'A' ")]
        [InlineData(">=A", " and D >= 'A' ")]
        [InlineData("<=A", " and D <= 'A' ")]
        [InlineData(">A", " and D > 'A' ")]
        [InlineData("<A", " and D < 'A' ")]
        [InlineData("O'Brien", " and D = 'O''Brien' ")]
        public void GetFilter_AppliesEachRule(string filter, string expected)
        {
            Assert.Equal(expected, Common.Common.GetFilter("D", filter));
        }

        [Fact]
        public void GetColumnName_GivesSpreadsheetLetters()
        {
            Assert.Equal("AB", Common.Common.GetColumnName(28));
        }

        /// <summary>
        /// Letters work as bijective base 26: 26 is Z rather than a carry, 52 is 1*26+26 and so AZ,
        /// and 703 is 676+26+1 and so AAA.
        /// </summary>
        [Theory]
        [InlineData(26, "Z")]
        [InlineData(52, "AZ")]
        [InlineData(703, "AAA")]
        public void GetColumnName_BorrowsForZAndGrowsToThreeLetters(int index, string expected)
        {
            Assert.Equal(expected, Common.Common.GetColumnName(index));
        }

        /// <summary>
        /// Builds a one-column string table so that GetAmount sees string cells, padding included,
        /// as real data would give it.
        /// </summary>
        private static DataRow[] Rows(params string[] amounts)
        {
            DataTable table = new DataTable();
            table.Columns.Add("Amount", typeof(string));
            foreach (string amount in amounts) table.Rows.Add(amount);
            return table.Select();
        }

        [Fact]
        public void GetAmount_SumsTheColumn()
        {
            Assert.Equal(3.5, Common.Common.GetAmount(Rows(" 1.5 ", "2"), "Amount"));
        }

        [Fact]
        public void GetAmount_ThrowsOnNonNumericCell()
        {
            // A cell that is not a number fails the whole sum instead of being skipped.
            Assert.Throws<FormatException>(() => Common.Common.GetAmount(Rows("1", "n/a"), "Amount"));
        }

        [Fact]
        public void LoadManualFile_OpensReadOnlyAndVisible()
        {
            string file = Path.GetTempFileName();
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            // Console output is redirected so the line printed by Documents.Open can be checked;
            // the finally block restores it and deletes the temp file even if opening throws.
            Console.SetOut(output);
            try
            {
                Common.Common.LoadManualFile(file);
            }
            finally
            {
                Console.SetOut(console);
                File.Delete(file);
            }
            Assert.Contains(file + " (read-only: True, visible: True)", output.ToString());
        }

        [Fact]
        public void LoadManualFile_RefusesMissingFile()
        {
            // A fresh GUID name gives a path that does not exist, so the file check in
            // Documents.Open throws.
            Assert.Throws<FileNotFoundException>(() => Common.Common.LoadManualFile(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".docx")));
        }
    }
}
