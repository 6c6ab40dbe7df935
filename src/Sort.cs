using System.Collections.Generic;

namespace PelviRel
{
	/// <summary>
	/// Orders employees by full name.
	/// </summary>
	public class EmployeeSort : IComparer<Employee>
	{
		public int Compare(Employee x, Employee y)
		{
			return string.Compare(x.FullName, y.FullName);
		}
	}

	/// <summary>
	/// Orders access events from the oldest to the latest, so that a loop over them ends on the
	/// latest one.
	/// </summary>
	public class EventSort : IComparer<AccessControlEvent>
	{
		public int Compare(AccessControlEvent x, AccessControlEvent y)
		{
			return x.mDateTime.CompareTo(y.mDateTime);
		}
	}
}
