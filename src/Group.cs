/*
 * Keeps an in-memory tree of employee groups, stored in the Groups table through SqlBase, along
 * with the employees of each group. Root groups live in mList and children in mSubgroup, and each
 * child points to its parent through mParent. Select loads and links the whole tree, while Insert,
 * Update and Delete change a row and the tree together. Two static groups, mAny and mExempt, stand
 * outside the table. The tree fills TreeView controls and answers the employee queries at the end.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

namespace PelviRel
{
	public class Group : SqlBase
	{
		/// <summary>
		/// Each value is a position in mFields and mData, so the order here must match mFields.
		/// </summary>
		public enum Base
		{
			Name,
			Parent,
		}

		static string mTable = "Groups";
		static string[] mFields = { "Name", "Parent" };

		public static Group mAny = new Group("- Dowolna -");
		public static Group mExempt = new Group("- Zwolnieni -");
		public static List<Group> mList = new List<Group>();
		public static long mUpdated = 0;

		public string mName = "";
		public Group mParent = null;
		/// <summary>
		/// The parent id as read from the table. Select resolves it into mParent once all rows are
		/// loaded.
		/// </summary>
		public int mParentId = 0;

		public List<Group> mSubgroup = new List<Group>();
		public List<Employee> mEmployees = new List<Employee>();

		public Group()
		{
			mBase = new string[mFields.Length];
			mData = new string[mFields.Length];
		}

		/// <summary>
		/// Used for the sentinels mAny and mExempt. It leaves mBase and mData unallocated.
		/// </summary>
		public Group(string name)
		{
			mName = name;
		}

		protected override void SetData(int index)
		{
			switch ((Base)index)
			{
				case Base.Name: mData[index] = mName; break;
				// A root group is stored with parent 0.
				case Base.Parent: mData[index] = mParent != null ? mParent.mId.ToString() : "0"; break;
			}
		}

		/// <summary>
		/// The parent is looked up in the flat list of all loaded groups. If no id matches, mParent
		/// stays null and the group becomes a root.
		/// </summary>
		private void Add(int parent, List<Group> list)
		{
			if (parent != 0)
				Find(list, parent, ref mParent);
			Add();
		}

		private void Add()
		{
			if (mParent == null)
				mList.Add(this);
			else
				mParent.mSubgroup.Add(this);
		}

		private void Remove()
		{
			if (mParent == null)
				mList.Remove(this);
			else
				mParent.mSubgroup.Remove(this);
		}

		public bool IsAny()
		{
			return this == mAny;
		}

		/// <summary>
		/// Returns true when the argument is mAny, this group, or one of its ancestors. Example: if
		/// A is the parent of B, then B.Contain(A) is true and A.Contain(B) is false.
		/// </summary>
		public bool Contain(Group group)
		{
			if (group.IsAny())
				return true;
			for (Group p = this; p != null; p = p.mParent)
				if (p == group)
					return true;
			return false;
		}

		public void Insert()
		{
			Insert(mTable, mFields, SetData());
			Add();
			Helper.SetUpdated(ref mUpdated);
		}

		public void Update(Base index)
		{
			SetData((int)index);
			Update(mTable, mFields, (int)index);
			Helper.SetUpdated(ref mUpdated);
		}

		public void Delete()
		{
			Delete(mTable);
			Remove();
			Helper.SetUpdated(ref mUpdated);
		}

		public static void Select()
		{
			if (!SqlBase.Select(mTable, mFields))
				return;

			// Rows are collected first and linked afterwards, so a child that is read before its
			// parent still finds it.
			List<Group> list = new List<Group>();
			while (SqlBase.Read())
			{
				Group group = new Group();
				group.mId = SqlBase.GetInt(0);
				group.mName = SqlBase.GetString(1);
				group.mParentId = SqlBase.GetInt(2);
				list.Add(group);
			}
			SqlBase.CloseSelect();

			foreach (Group group in list)
			{
				group.Add(group.mParentId, list);
				group.SetBase(group.SetData());
			}
			Helper.SetUpdated(ref mUpdated);
		}

		/// <summary>
		/// Replaces mAny with the given group and makes that group the only root, so later trees
		/// and GetAny(0) start from it.
		/// </summary>
		public static void SetRoot(Group group)
		{
			if (group == mAny)
				return;
			mAny = group;
			mList.Clear();
			mList.Add(group);
		}

		/// <summary>
		/// An id of 0, or an id missing from the tree, gives mAny here but null in Get, because
		/// Find leaves the ref argument untouched when nothing matches.
		/// </summary>
		public static Group GetAny(int id)
		{
			Group group = mAny;
			if (id != 0)
				Find(mList, id, ref group);
			return group;
		}

		public static Group Get(int id)
		{
			Group group = null;
			if (id != 0)
				Find(mList, id, ref group);
			return group;
		}

		/// <summary>
		/// Searches depth first: each group is checked, then its subgroups, then the next sibling.
		/// </summary>
		private static bool Find(List<Group> list, int id, ref Group group)
		{
			foreach (Group g in list)
			{
				if (g.mId == id)
				{
					group = g;
					return true;
				}
				if (Find(g.mSubgroup, id, ref group))
					return true;
			}
			return false;
		}

		#region TreeView

		public static void FillCreatedTree(TreeView treeView)
		{
			FillTree(treeView.Nodes, mList);
		}

		/// <summary>
		/// The mAny node is added beside the top-level groups, not above them. The mExempt node is
		/// appended only when requested and when it has employees.
		/// </summary>
		public static void FillTree(TreeView treeView, bool addExempt)
		{
			TreeNode root = new TreeNode(mAny.mName);
			root.Tag = mAny;
			treeView.Nodes.Add(root);
			FillTree(treeView.Nodes, mList);
			if (addExempt && mExempt.mEmployees.Count > 0)
			{
				TreeNode exempt = new TreeNode(mExempt.mName);
				exempt.Tag = mExempt;
				treeView.Nodes.Add(exempt);
			}
		}

		private static void FillTree(TreeNodeCollection nodes, List<Group> list)
		{
			foreach (Group group in list)
			{
				TreeNode node = new TreeNode(group.mName);
				node.Tag = group;
				// Image 1 marks groups that have subgroups. Groups without subgroups keep the
				// tree's default image.
				if (group.mSubgroup.Count > 0)
				{
					node.ImageIndex = 1;
					node.SelectedImageIndex = 1;
					FillTree(node.Nodes, group.mSubgroup);
				}
				nodes.Add(node);
			}
		}

		#endregion

		#region Employees

		/// <summary>
		/// mAny collects every employee only while its id is 0. An employee whose group has id 0,
		/// such as that sentinel, is not added a second time.
		/// </summary>
		public static void AddEmployee(Employee employee)
		{
			if (mAny.mId == 0)
			{
				mAny.mEmployees.Add(employee);
				mAny.mEmployees.Sort(new EmployeeSort());
			}
			if (employee.mGroup.mId != 0)
				employee.mGroup.mEmployees.Add(employee);
		}

		public static void AddExemptEmployee(Employee employee)
		{
			Helper.SetUpdated(ref mUpdated);
			mExempt.mEmployees.Add(employee);
			mExempt.mEmployees.Sort(new EmployeeSort());
		}

		public static void RemoveEmployee(Employee employee)
		{
			mAny.mEmployees.Remove(employee);
			if (!employee.mGroup.IsAny())
				employee.mGroup.mEmployees.Remove(employee);
		}

		public static void RemoveExemptEmployee(Employee employee)
		{
			mExempt.mEmployees.Remove(employee);
			Helper.SetUpdated(ref mUpdated);
		}

		public static List<Employee> GetEmployees(Group group)
		{
			// A null group returns mAny's own list rather than a copy, so any change to the result
			// changes mAny.
			if (group == null)
				return mAny.mEmployees;
			return GetEmployees(group, new List<Employee>());
		}

		/// <summary>
		/// Adds this group's employees, then recurses into every subgroup. The list is re-sorted at
		/// each level, so the final result is ordered by EmployeeSort.
		/// </summary>
		public static List<Employee> GetEmployees(Group group, List<Employee> list)
		{
			list.AddRange(group.mEmployees);
			foreach (Group subgroup in group.mSubgroup)
				GetEmployees(subgroup, list);
			list.Sort(new EmployeeSort());
			return list;
		}

		#endregion
	}
}
