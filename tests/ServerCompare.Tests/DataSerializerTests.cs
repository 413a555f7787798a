/*
 * Checks that DataSerializer writes a DataTable to a stream and reads back the same values,
 * including a date before 1601, and that it throws ApplicationException for a table with a Guid
 * column.
 */
using System;
using System.Data;
using System.IO;
using Quest.DBAdmin.Common.Sys;
using Xunit;

namespace ServerCompare.Tests
{
	/// <summary>
	/// A table written by DataSerializer reads back with its values; a value it cannot write is refused.
	/// </summary>
	public class DataSerializerTests
	{
		[Fact]
		public void DatesBefore1601RoundTrip()
		{
			DataTable table = new DataTable("dates");
			table.Columns.Add("Value", typeof(DateTime));
			// One date before 1601 and one ordinary date, so both are checked in the same table.
			table.Rows.Add(new DateTime(1500, 1, 1));
			table.Rows.Add(new DateTime(2006, 5, 1, 10, 30, 0));
			table.AcceptChanges();
			MemoryStream stream = new MemoryStream();
			DataSerializer.SerializeDataTable(stream, table);
			// Rewinds the stream; otherwise reading would start at its end.
			stream.Position = 0;
			DataTable read = DataSerializer.DeserializeTable(stream);
			Assert.Equal(new DateTime(1500, 1, 1), read.Rows[0]["Value"]);
			Assert.Equal(new DateTime(2006, 5, 1, 10, 30, 0), read.Rows[1]["Value"]);
		}

		[Fact]
		public void ValueOfAnotherTypeIsRefusedNotLost()
		{
			DataTable table = new DataTable("ids");
			table.Columns.Add("Id", typeof(Guid));
			table.Columns.Add("Count", typeof(int));
			table.Rows.Add(Guid.NewGuid(), 5);
			Assert.Throws<ApplicationException>(() => DataSerializer.SerializeDataTable(new MemoryStream(), table));
		}
	}
}
