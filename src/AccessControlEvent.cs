/*
 * Loads access-control events for a time range and works out from them whether an employee is
 * present. Select must run first. It fills the shared static mList, keeping only events from
 * scanners with mModeOutside set. GetPresence then copies one employee's events from that list
 * into the reused mEvents list, sorts them and replays them, so the newest event decides. SetData
 * turns each field back into the strings kept in mData, in mFields order.
 */
using System;
using System.Collections.Generic;

namespace PelviRel
{
    public class AccessControlEvent : SqlBase
    {
        public enum Base
        {
            DateTime,
            Employee,
            ScannerItem,
            State,
        }

        private static string mTable = "AccessControlEvents";
        private static string[] mFields = { "DateTime","Employee","ScannerItem","State" };

        public DateTime mDateTime = new DateTime(1900,1,1);
        public Int32 mEmployee = 0;
        public ScannerItem mScannerItem = null;
        public Int32 mState = 0;

        /// <summary>
        /// Holds the events of the last Select call. GetPresence reads only this list, so it finds
        /// nothing until Select has run.
        /// </summary>
        public static List<AccessControlEvent> mList = new List<AccessControlEvent>();
        /// <summary>
        /// Scratch list that each GetPresence call clears and refills with one employee's events.
        /// </summary>
        public static List<AccessControlEvent> mEvents = new List<AccessControlEvent>();

        public AccessControlEvent()
        {
            mBase = new String[mFields.Length];
            mData = new String[mFields.Length];
        }

        public AccessControlEvent(DateTime date)
        {
            mDateTime = date;
        }

        protected override void SetData(Int32 index)
        {
            switch ((Base)index)
            {
                case Base.DateTime:     mData[index] = Helper.ToDateTimeFull(mDateTime); break;
                case Base.Employee:     mData[index] = mEmployee.ToString(); break;
                // The scanner is written as its id, or as "0" when no scanner is attached, which
                // matches the id that Select passes to ScannerItem.Get.
                case Base.ScannerItem:  mData[index] = mScannerItem != null ? mScannerItem.mId.ToString() : "0"; break;
                case Base.State:        mData[index] = mState.ToString(); break;
            }
        }

        public static void Select(DateTime from, DateTime to)
        {
            mList.Clear();

            // Both ends of the range are inclusive. The Type='0' condition filters on a column
            // that mFields does not read.
            String _filter = "DateTime>='" + Helper.ToDateTimeFull(from) + "' and DateTime<='" + Helper.ToDateTimeFull(to) + "' and Type='0'";

            if (SqlBase.Select(mTable, mFields, _filter))
            {
                while (SqlBase.Read())
                {
                    AccessControlEvent item = new AccessControlEvent();
                    
                    // Column 0 is the row id, so each mFields column is read one index later:
                    // ScannerItem comes from column 3 and State from column 4.
                    item.mId = SqlBase.GetInt(0);
                    item.mDateTime = SqlBase.GetDateTime(1);
                    item.mEmployee = SqlBase.GetInt(2);
                    item.mScannerItem = ScannerItem.Get(SqlBase.GetInt(3));
                    item.mState = SqlBase.GetShort(4);

                    // kontrolovat jenom dochazkove readery
                    if (item.mScannerItem != null && item.mScannerItem.mModeOutside)
                        mList.Add(item);
                }

                SqlBase.CloseSelect();
            }
        }

        public static bool GetPresence(Int32 employeeId)
        {
            mEvents.Clear();

            foreach (AccessControlEvent item in mList)
                if (item.mEmployee == employeeId)
                    mEvents.Add(item);

            // serazeni od nejstarsiho po nejnovejsi
            mEvents.Sort(new EventSort());

            if (mEvents.Count == 0)
                return false;

            Boolean presence = false;

            // presence is overwritten on every pass, so only the last event in sorted order
            // counts. For example, on a standard reader a state 1 event followed by a state 0
            // event gives false. The scanner is never null here, because Select drops events
            // without one.
            foreach (AccessControlEvent item in mEvents)
            {
                // jednosmerny reader
                if (item.mScannerItem.mDevice == Device.Single)
                    presence = item.mScannerItem.mModeKD == ModeKD.Entry;

                else
                {
                    // vstupni/odchodovy
                    if (item.mScannerItem.mModeKD == ModeKD.EntryExit)
                        presence = item.mState == 0;

                    // standardni
                    else
                        presence = item.mState != 0 ? true : false;
                }
            }

            return presence;
        }
    }
}
