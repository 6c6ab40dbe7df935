using System;
using Xunit;

namespace PelviRel.Tests
{
	public class PresenceTests
	{
		[Fact]
		public void TheLatestEventOfAnAttendanceReader_DecidesPresence()
		{
			Desk.NewDatabase();
			Desk.Add("ScannerItems", "Device,Reader,ModeKD,ModeOutside", "0", "1", "2", "1");
			Desk.Add("ScannerItems", "Device,Reader,ModeKD,ModeOutside", "0", "2", "3", "1");
			Desk.Add("ScannerItems", "Device,Reader,ModeKD,ModeOutside", "1", "3", "0", "1");
			Desk.Add("ScannerItems", "Device,Reader,ModeKD,ModeOutside", "1", "4", "2", "1");
			Desk.Add("ScannerItems", "Device,Reader,ModeKD,ModeOutside", "0", "5", "3", "0");
			// 1: out an hour ago, written before the earlier entry.
			Desk.Event(-1, 1, 2, 0);
			Desk.Event(-3, 1, 1, 0);
			// 2: the latest event is an entry, whatever the order they were written in.
			Desk.Event(-3, 2, 2, 0);
			Desk.Event(-2, 2, 1, 0);
			// 3: a two-way entry/exit reader, state 0 in, then 1 out.
			Desk.Event(-2, 3, 3, 0);
			Desk.Event(-1, 3, 3, 1);
			// 4: a two-way reader of another mode counts a non-zero state as in.
			Desk.Event(-1, 4, 4, 1);
			// 5: an exit on a reader that is not for attendance, and an event of another type, count not.
			Desk.Event(-2, 5, 1, 0);
			Desk.Event(-1, 5, 5, 0);
			Desk.Add("AccessControlEvents", "DateTime,Employee,ScannerItem,State,Type", Desk.Time(-0.5), "5", "2", "0", "1");
			// 6: an entry more than a day ago is out of the range.
			Desk.Event(-30, 6, 1, 0);

			ScannerItem.Select();
			AccessControlEvent.Select(DateTime.Now.AddDays(-1), DateTime.Now.AddHours(6));
			Assert.False(AccessControlEvent.GetPresence(1));
			Assert.True(AccessControlEvent.GetPresence(2));
			Assert.False(AccessControlEvent.GetPresence(3));
			Assert.True(AccessControlEvent.GetPresence(4));
			Assert.True(AccessControlEvent.GetPresence(5));
			Assert.False(AccessControlEvent.GetPresence(6));
		}
	}
}
