using System;
using System.Collections.Generic;

namespace DevExpress.EasyTest.Framework {
    /// <summary>
    /// What commands ask of an application adapter: the controls named in a script, by control type
    /// (see TestControlType) and name.
    /// </summary>
    public interface ICommandAdapter {
        ITestControl CreateTestControl(string controlType, string name);
        bool IsControlExist(string controlType, string name);
    }
    /// <summary>
    /// A control of the tested application. It offers what it can do by implementing the control,
    /// grid and window interfaces below.
    /// </summary>
    public interface ITestControl : IDisposable {
        string Name { get; }
    }
    public static class TestControlExtensions {
        /// <summary>
        /// Returns null when the control does not implement T.
        /// </summary>
        public static T FindInterface<T>(this ITestControl control) where T : class {
            return control as T;
        }
        public static T GetInterface<T>(this ITestControl control) where T : class {
            T result = control.FindInterface<T>();
            if(result == null)
                throw new AdapterOperationException(String.Format("The '{0}' control does not support the {1} interface", control.Name, typeof(T).Name));
            return result;
        }
    }
    public interface IControlAct {
        void Act(string value);
    }
    public interface IControlExtendableAct {
        void ActEx(string actionName, string[] parameterValues);
    }
    public interface IControlEnabled {
        bool Enabled { get; }
    }
    public interface IControlText {
        string Text { get; set; }
    }
    public interface IControlReadOnlyText {
        string Text { get; }
    }
    public interface IControlHint {
        string Hint { get; }
    }
    public interface ITestWindow {
        IntPtr GetActiveWindowHandle();
        void SetWindowSize(int width, int height);
    }
    public interface IGridColumn {
        string Caption { get; }
        bool Visible { get; }
    }
    /// <summary>
    /// Rows are numbered from 0.
    /// </summary>
    public interface IGridBase {
        IEnumerable<IGridColumn> Columns { get; }
        int GetRowCount();
        string GetCellValue(int rowIndex, IGridColumn column);
    }
    public interface IGridRowsSelection {
        void SelectRow(int rowIndex);
        void UnselectRow(int rowIndex);
        bool IsRowSelected(int rowIndex);
        void ClearSelection();
    }
    /// <summary>
    /// Row index -1 means no particular row: a new row, or the column itself.
    /// </summary>
    public interface IGridCellControlCreation {
        void BeginEdit(int rowIndex);
        void EndEdit();
        ITestControl CreateCellControl(int rowIndex, IGridColumn column);
    }
    public interface IGridAct {
        void GridAct(string actionName, int rowIndex, IGridColumn column);
    }
    public interface IGridControlAct {
        void GridActEx(string actionName, int rowIndex, IGridColumn column, string[] parameterValues);
    }
}
