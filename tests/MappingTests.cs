/*
 * Checks how NSList fills NSEntityBase subclasses from DataTable rows. Values arrive as their own
 * type, as text, as other numeric types, as DBNull and as unparseable text. Rows builds four rows
 * with IDs 1 to 4 in object-typed columns. It adds an Unknown column with no matching property and
 * leaves out a column for Weight, and the mapping tolerates both.
 */
using System;
using System.Collections.Generic;
using System.Data;
using BelleRia.Base;
using Xunit;

namespace BelleRia.Tests
{
    public class MappingTests
    {
        public enum Colour { Red = 1, Green = 2 }

        public class Sample : NSEntityBase
        {
            public string Name { get; set; }
            public int Count { get; set; }
            public long Big { get; set; }
            public bool Flag { get; set; }
            public DateTime When { get; set; }
            public double Ratio { get; set; }
            public decimal Price { get; set; }
            public char Letter { get; set; }
            public byte Small { get; set; }
            public Colour Paint { get; set; }
            public float Weight { get; set; }
        }

        private static DataTable Rows()
        {
            DataTable dt = new DataTable();
            foreach (string name in new[] { "ID", "Name", "Count", "Big", "Flag", "When", "Ratio", "Price", "Letter", "Small", "Paint", "Unknown" })
                dt.Columns.Add(name, typeof(object));
            // Row 1 gives most values as text that must be parsed, such as 'true', '1.5', '200',
            // and the enum by its name 'Green'.
            dt.Rows.Add(1L, "one", 5, 9000000000L, "true", new DateTime(2026, 5, 6), "1.5", "12.34", "Y", "200", "Green", "x");
            // Row 2 swaps the forms: numbers as text, Flag as "1", an ISO date string, double and
            // decimal values, a char, and Paint as the number 1, which maps to Red.
            dt.Rows.Add(2L, "two", "6", "7", "1", "2026-07-08", 2.25, 3.5m, 'Z', (byte)3, 1, "x");
            // Row 3 is DBNull throughout, and Flag is "0". Strings become empty, numbers zero,
            // DateTime MinValue, and the enum its default 0, which has no named member.
            dt.Rows.Add(3L, DBNull.Value, DBNull.Value, DBNull.Value, "0", DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value, "x");
            // Row 4 holds unparseable text, which yields each type's default rather than an
            // exception; Paint 'Red' still parses by name.
            dt.Rows.Add(4L, "four", "bad", "bad", "", "bad", "bad", "bad", "", "bad", "Red", "x");
            return dt;
        }

        [Fact]
        public void RowsFillEveryMappedPropertyType()
        {
            List<Sample> list = new NSList<Sample>(Rows());
            Assert.Equal(4, list.Count);
            Sample first = list[0], second = list[1], empty = list[2], bad = list[3];

            Assert.Equal("one", first.Name);
            Assert.Equal(5, first.Count);
            Assert.Equal(9000000000L, first.Big);
            Assert.True(first.Flag);
            Assert.Equal(new DateTime(2026, 5, 6), first.When);
            Assert.Equal(1.5, first.Ratio);
            Assert.Equal(12.34m, first.Price);
            Assert.Equal('Y', first.Letter);
            Assert.Equal((byte)200, first.Small);
            Assert.Equal(Colour.Green, first.Paint);

            Assert.Equal(6, second.Count);
            Assert.Equal(7L, second.Big);
            Assert.True(second.Flag);
            Assert.Equal(new DateTime(2026, 7, 8), second.When);
            Assert.Equal(2.25, second.Ratio);
            Assert.Equal('Z', second.Letter);
            Assert.Equal(Colour.Red, second.Paint);

            Assert.Equal("", empty.Name);
            Assert.Equal(0, empty.Count);
            Assert.False(empty.Flag);
            Assert.Equal(DateTime.MinValue, empty.When);
            Assert.Equal(default(Colour), empty.Paint);

            Assert.Equal(0, bad.Count);
            Assert.Equal(0L, bad.Big);
            Assert.False(bad.Flag);
            Assert.Equal(DateTime.MinValue, bad.When);
            Assert.Equal(0m, bad.Price);
            Assert.Equal(Colour.Red, bad.Paint);
        }

        [Fact]
        public void RangeAndRowArrayConstructorsTakeTheirRows()
        {
            DataTable dt = Rows();
            // The two numbers select rows 2 to 3, counted from 1 and inclusive, giving IDs 2 and
            // 3; RecodeCount still reports the table's full 4 rows.
            NSList<Sample> range = new NSList<Sample>(dt, 2, 3);
            Assert.Equal(new long[] { 2, 3 }, range.ConvertAll(s => s.ID).ToArray());
            Assert.Equal(4, range.RecodeCount);

            // An end past the last row is clipped: rows 3 to 10 yield only IDs 3 and 4.
            Assert.Equal(new long[] { 3, 4 }, new NSList<Sample>(dt, 3, 10).ConvertAll(s => s.ID).ToArray());
            Assert.Equal(new long[] { 4 }, new NSList<Sample>(dt.Select("ID > 3")).ConvertAll(s => s.ID).ToArray());
        }
    }
}
