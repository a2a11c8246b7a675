/*
 * Runs each Common.Common helper once on fixed input and prints its result: a relative-date
 * filter, the letters for column 28 and the sum of a two-row string column.
 */
using System;
using System.Data;

namespace Example
{
    public static class Program
    {
        // Calls each job of Common.Common once; the manual to open is the first argument.
        public static void Main(string[] args)
        {
            Console.WriteLine("GetFilter: " + Common.Common.GetFilter("OrderDate", ">=@TODAY-7"));
            Console.WriteLine("GetColumnName(28): " + Common.Common.GetColumnName(28));

            DataTable table = new DataTable();
            table.Columns.Add("Amount", typeof(string));
            table.Rows.Add("12.5");
            table.Rows.Add("7.5");
            // The Amount column holds strings, so GetAmount parses each cell; here 12.5 plus 7.5
            // gives 20.
            Console.WriteLine("GetAmount: " + Common.Common.GetAmount(table.Select(), "Amount"));

            if (args.Length > 0) Common.Common.LoadManualFile(args[0]);
            else Console.WriteLine("LoadManualFile: skipped, no manual file given");
        }
    }
}
