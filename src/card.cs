/*
 * Keeps an in-memory list of cards loaded from the Cards table and links each card to its employee
 * in both directions. Select looks up owners through Employee.Get, so employees must be loaded
 * before cards, or every card ends up without an owner. Lookups by id or by card number scan mList
 * in order and return null when nothing matches.
 */
using System;
using System.Collections.Generic;

namespace PelviRel
{
    public class Card : SqlBase
    {
        public enum Base
        {
            Number,
            VirtualNumber,
            Type,
            Employee,

            LastDateTime,
            LastEvent,
            UseCount,
        }

        private static string mTable = "Cards";
        private static string[] mFields = { "Number","VirtualNumber","Employee" };

        public static List<Card> mList = new List<Card>();
        public static Int64 mUpdated = 0;

        public Int64 mNumber;
        public String mVirtualNumber;
        public Employee mEmployee;

        public String VirtualNumber { get { return mVirtualNumber; } }
        public String EmployeeFullName { get { return mEmployee != null ? mEmployee.FullName : ""; } }

        public Card()
        {
            mBase = new String[mFields.Length];
            mData = new String[mFields.Length];
        }

        protected override void SetData(Int32 index)
        {
            switch(index)
            {
                // The switch uses plain positions in mFields order rather than the Base enum,
                // whose entries differ from mFields after Number. A card without an employee
                // stores an empty string.
                case 0: mData[0] = mNumber.ToString(); break;
                case 1: mData[1] = mVirtualNumber; break;
                case 2: mData[2] = mEmployee != null ? mEmployee.mId.ToString() : ""; break;
            }
        }

        public static void Select()
        {
            if (!SqlBase.Select(mTable, mFields))
                return;

            // Cards of an earlier load leave their employees, so a second load adds no duplicates.
            foreach (Card card in mList)
                if (card.mEmployee != null)
                    card.mEmployee.mCards.Remove(card);

            mList.Clear();

            while (SqlBase.Read())
            {
                Card item = new Card();

                // Column 0 is the row id, so Number, VirtualNumber and Employee are read from
                // columns 1 to 3.
                item.mId = SqlBase.GetInt(0);
                item.mNumber = SqlBase.GetLong(1);
                item.mVirtualNumber = SqlBase.GetString(2);

                int employeeId = SqlBase.GetInt(3);
                item.mEmployee = Employee.Get(employeeId);
                if (item.mEmployee != null)
                    item.mEmployee.mCards.Add(item);

                item.SetBase(item.SetData());

                mList.Add(item);
            }

            SqlBase.CloseSelect();
        }

        public static Card Get(Int32 id)
        {
            foreach (Card item in mList)
                if (item.mId == id)
                    return item;

            return null;
        }

        /// <summary>
        /// If several cards share a number, the first one in load order is returned.
        /// </summary>
        public static Card Get(Int64 number)
        {
            foreach (Card item in mList)
                if (item.mNumber == number)
                    return item;

            return null;
        }

        /// <summary>
        /// Returns null both for an unknown number and for a card that has no employee.
        /// </summary>
        public static Employee GetEmployee(Int64 number)
        {
            Card card = Get(number);
            return card != null ? card.mEmployee : null;
        }
    }
}
