/*
 * Holds the employees loaded from the Employees table, together with their groups, cards and
 * offices, and writes single fields back. Select fills mList, falls back to Group.mAny for unknown
 * group ids, and collects each office into the sorted Office list through SetOffice. Card.Select
 * later attaches cards to these objects, so reloading employees leaves them without cards until
 * cards are reloaded. Update pushes one field to the database and refreshes the mUpdated stamp, as
 * Select does after a load.
 */
using System;
using System.Collections.Generic;

namespace PelviRel
{
    public class Employee : SqlBase
    {
        public enum Base
        {
            Name = 0,
            Surname = 1,
            Number = 2,
            Group = 3,
            Office = 4,
            InfoMain = 5,
            InfoAddon = 6,
        }

        private static string mTable = "Employees";
        /// <summary>
        /// Group is bracketed because GROUP is a reserved word in SQL.
        /// </summary>
        private static string[] mFields = { "Name", "Surname", "Number", "[Group]", "Office", "InfoMain", "InfoAddon" };

        public static List<Employee> mList = new List<Employee>();
        public static Int64 mUpdated = 0;

        public String mName = "";
        public String mSurname = "";
        public String mNumber = "";
        public Group mGroup = null;
        public String mOffice = "";
        public String mInfoMain = "";
        public String mInfoAddon = "";
        public System.Drawing.Image mPhoto = null;

        /// <summary>
        /// Filled by Card.Select. GetCard reads only the first entry.
        /// </summary>
        public List<Card> mCards = new List<Card>();

        public String FullName { get { return mSurname != "" ? mSurname + " " + mName : mName; } }
        public String FullNameBreak { get { return mSurname != "" ? mSurname + "\n" + mName : mName; } }
        public String GroupName { get { return mGroup != null ? mGroup.mName : ""; } }

        public Employee()
        {
            mBase = new String[mFields.Length];
            mData = new String[mFields.Length];
        }

        protected override void SetData(Int32 index)
        {
            switch ((Base)index)
            {
                case Base.Name: mData[index] = mName; break;
                case Base.Surname: mData[index] = mSurname; break;
                case Base.Number: mData[index] = mNumber.ToString(); break;
                case Base.Group: mData[index] = mGroup.mId.ToString(); break;
                case Base.Office: mData[index] = mOffice; break;
                case Base.InfoMain: mData[index] = mInfoMain; break;
                case Base.InfoAddon: mData[index] = mInfoAddon; break;
            }
        }

        /// <summary>
        /// Does nothing when the group is unchanged. Otherwise it calls RemoveEmployee for the old
        /// group before assigning the new one and calling AddEmployee.
        /// </summary>
        public void SetGroup(Group group)
        {
            if (mGroup == group)
                return;

            if (mGroup != null)
                Group.RemoveEmployee(this);

            mGroup = group;

            Group.AddEmployee(this);
        }

        /// <summary>
        /// A changed value is also registered in Office, which ignores empty names and names it
        /// already holds.
        /// </summary>
        public void SetOffice(String office)
        {
            if (mOffice == office)
                return;

            mOffice = office;

            Employee.Office.Add(mOffice);
        }

        /// <summary>
        /// Splits at the last space, the reverse of FullName: "Alpha Beta Gamma" gives surname
        /// "Alpha Beta" and name "Gamma". A name with no space, or whose only space is its first
        /// character, becomes the whole surname with an empty name. An empty input changes nothing.
        /// </summary>
        public void SetFullName(String fullName)
        {
            if (fullName == "")
                return;

            // lastIndexOf neni stale jenom jedno slovo ve jmene
            int pos = fullName.LastIndexOf(' ');

            if (pos > 0)
            {
                mSurname = fullName.Substring(0, pos);
                mName = fullName.Substring(pos+1);
            }
            else
            {
                mSurname = fullName;
                mName = "";
            }
        }

        /// <summary>
        /// The photo is fetched once through GetEmployeePhoto and cached. A null result is fetched
        /// again on the next call.
        /// </summary>
        public System.Drawing.Image GetPhoto()
        {
            if (mPhoto == null)
                mPhoto = GetEmployeePhoto();

            return mPhoto;
        }

        /// <summary>
        /// The value is copied into mData first, because the database update that follows receives
        /// only the field index.
        /// </summary>
        public void Update(Base index)
        {
            // update base
            SetData((Int32)index);

            // update in database
            Update(mTable, mFields, (Int32)index);

            // update with timestamp
            Helper.SetUpdated(ref mUpdated);
        }

        public static void Select()
        {
            if (!SqlBase.Select(mTable, mFields))
                return;

            Group group = null;

            mList.Clear();

            while (SqlBase.Read())
            {
                // Column 0 is the row id, so the Group column is read at index 4 and every other
                // field shifts by one.
                group = Group.Get(SqlBase.GetInt(4));

                if (group == null)
                    group = Group.mAny;

                Employee item = new Employee();

                item.mId = SqlBase.GetInt(0);
                item.mName = SqlBase.GetString(1);
                item.mSurname = SqlBase.GetString(2);
                item.mNumber = SqlBase.GetString(3);
                item.mGroup = group;
                // SetOffice is used so that every loaded office lands in Office.mList. An empty
                // office is skipped, because a new employee's mOffice is already "".
                item.SetOffice(SqlBase.GetString(5));
                item.mInfoMain = SqlBase.GetString(6);
                item.mInfoAddon = SqlBase.GetString(7);

                item.SetBase(item.SetData());

                mList.Add(item);
            }

            SqlBase.CloseSelect();

            // update with timestamp
            Helper.SetUpdated(ref mUpdated);
        }

        public static Employee Get(Int32 id)
        {
            foreach (Employee item in mList)
                if (item.mId == id)
                    return item;

            return null;
        }

        public static String GetFullName(Int32 id)
        {
            Employee item = Get(id);
            return item != null ? item.FullName : "";
        }

        public static Int32 GetCard(Int32 id)
        {
            Employee item = Get(id);
            // Gives 0 for an unknown id or for an employee without cards. Otherwise the first
            // card's virtual number goes to Helper.ParseInt with 0 as the second argument.
            return item != null ? item.mCards.Count > 0 ? Helper.ParseInt(item.mCards[0].mVirtualNumber, 0) : 0 : 0;
        }

        public class Office
        {
            public static List<String> mList = new List<String>();

            /// <summary>
            /// Keeps the list unique and sorted by sorting it after each insert. Returns true only
            /// when the name was added.
            /// </summary>
            public static Boolean Add(String office)
            {
                if (office != "" && !Exist(office))
                {
                    mList.Add(office);
                    mList.Sort();

                    return true;
                }

                return false;
            }

            public static Boolean Exist(String office)
            {
                return mList.IndexOf(office) != -1 ? true : false;
            }
        }
    }
}
