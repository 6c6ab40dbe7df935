/*
 * Declares shared enums and delegate signatures with no logic of their own: choices for alignment,
 * data and sort kinds, page layout, zoom and state kinds, plus callback shapes for cell edits,
 * cell copies, selections and font-and-color picks.
 */
namespace PelviRel {
    using System;
    using System.Drawing;
    using System.Windows.Forms;


    public enum Align {  
        Left, Center, Right 
    };

    public enum DataType {
        Text, Time, Bool, Mixed, Custom
    }

    public enum ModeKD { 
        EntryExit, ExitEntry, Entry, Exit, None 
    };

    public enum Device { 
        Single, Double 
    };
       
    public enum PageOrientation { 
        Horizontal, Vertical 
    };

    public enum Sort { 
        None, Asceding, Desceding 
    };

    public enum SortType 
    { 
        None, 
        Text, 
        Number, 
        Time, 
        DateTime, 
        TagInt, 
        TagDateTime, 
        Custom 
    };

    public enum TypeState { 
        Card, Door, Controller, Barcode 
    };

    public delegate void EventDataViewEditCell(object sender, DataViewCell cell, string data);

    /// <summary>
    /// Handlers receive both the source cell and the target cell of a copy.
    /// </summary>
    public delegate void EventDataViewCopyCell(object sender, DataViewCell copy, DataViewCell paste);

    public delegate void EventDataViewSelection(object sender, DataViewItem item);

    public delegate void EventSelection(Font font, Color color);

    /// <summary>
    /// Declared without an access modifier, so this enum and the two delegates below are internal
    /// to the assembly.
    /// </summary>
    enum ZoomMode { 
        ActualSize, FullPage, PageWidth, TwoPages, Custom 
    };

    delegate void EventCallback();

    delegate void EventCallbackData(string data);


    
}
