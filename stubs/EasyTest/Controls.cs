// Stand-in for the test framework's Windows Forms application adapter: its field (an editor of an object's member)
// and table (a list view) controls, and the texts they show and read.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using DevExpress.EasyTest.Framework;
using DevExpress.ExpressApp.Editors;
using DevExpress.ExpressApp.Model;
using DevExpress.ExpressApp.Win.Editors;
using DevExpress.Persistent.Base;
using DevExpress.Xpo;

namespace DevExpress.ExpressApp.EasyTest {
	abstract class TestControl : ITestControl {
		protected TestControl(string name) { Name = name; }
		public string Name { get; }
		public void Dispose() { }
	}
	/// <summary>An editor of an object's member: a detail view's property editor or a list view's cell.</summary>
	class FieldControl : TestControl, IControlText, IControlReadOnlyText, IControlEnabled, IControlAct {
		readonly ObjectSpace objectSpace;
		readonly object target;
		readonly PropertyInfo member;
		readonly bool allowEdit, commit;
		/// <summary>With commit, each change is saved at once (a cell of a root list view).</summary>
		public FieldControl(string name, ObjectSpace objectSpace, object target, PropertyInfo member, bool allowEdit, bool commit) : base(name) {
			this.objectSpace = objectSpace;
			this.target = target;
			this.member = member;
			this.allowEdit = allowEdit;
			this.commit = commit;
		}
		public bool Enabled { get { return allowEdit && member.GetSetMethod() != null && Values.Custom(member, "AllowEdit") != "false"; } }
		public string Text {
			get { return Values.Format(member.GetValue(target, null), member); }
			set { SetValue(Values.Parse(value, member, target, objectSpace)); }
		}
		/// <summary>The editor's Clear button.</summary>
		public void Act(string value) {
			if(value != "Clear")
				throw new AdapterOperationException(string.Format("The '{0}' editor has no '{1}' button", Name, value));
			Type type = member.PropertyType;
			SetValue(type.IsValueType && Nullable.GetUnderlyingType(type) == null ? Activator.CreateInstance(type) : null);
		}
		void SetValue(object value) {
			member.SetValue(target, value, null);
			objectSpace.SetModified();
			if(commit) objectSpace.CommitChanges();
		}
	}
	/// <summary>A list view's column: a model column, or a grid column (which editor state rules can hide).</summary>
	class GridColumn : IGridColumn {
		public GridColumn(string caption, PropertyInfo member, XafGridColumn column) {
			Caption = caption;
			Member = member;
			Column = column;
		}
		public string Caption { get; }
		public bool Visible { get { return Column == null || Column.Visible; } }
		public PropertyInfo Member { get; }
		public XafGridColumn Column { get; }
		public override string ToString() { return Caption; }
	}
	/// <summary>
	/// A list view: the window's current one, or a nested one of the current detail view. Its rows are the list
	/// editor's objects and its selection the editor's. Cells are editable when the class's list views allow editing
	/// (DefaultListViewAllowEdit); a new row, added at BeginEdit(-1), needs a DefaultListViewNewItemRowPosition too.
	/// </summary>
	class TableControl : TestControl, IGridBase, IGridRowsSelection, IGridCellControlCreation, IGridAct, IGridControlAct, IControlExtendableAct {
		readonly WinAdapter adapter;
		readonly ListView view;
		readonly ListPropertyEditor owner;
		object editing;
		public TableControl(WinAdapter adapter, string name, ListView view, ListPropertyEditor owner) : base(name) {
			this.adapter = adapter;
			this.view = view;
			this.owner = owner;
		}
		IList Rows { get { return view.Editor.DataSource; } }
		Type ObjectType { get { return view.ObjectTypeInfo.Type; } }
		bool AllowEdit { get { return string.Equals(Values.Custom(ObjectType, "DefaultListViewAllowEdit"), "True", StringComparison.OrdinalIgnoreCase); } }
		GridListEditor Grid { get { GridListEditor grid = view.Editor as GridListEditor; return grid == null || grid.GridView == null ? null : grid; } }
		public IEnumerable<IGridColumn> Columns {
			get {
				if(Grid != null) return Grid.GridView.Columns.OfType<XafGridColumn>().Select(c => new GridColumn(c.Caption, ObjectType.GetProperty(c.PropertyName), c)).ToList<IGridColumn>();
				return ((IModelListView)view.Model).Columns.Select(c => new GridColumn(c.Caption, ObjectType.GetProperty(c.PropertyName), null)).ToList<IGridColumn>();
			}
		}
		public int GetRowCount() { return Rows.Count; }
		public string GetCellValue(int rowIndex, IGridColumn column) {
			PropertyInfo member = ((GridColumn)column).Member;
			return Values.Format(member.GetValue(Rows[rowIndex], null), member);
		}
		/// <summary>The first selected row becomes the focused one.</summary>
		public void SelectRow(int rowIndex) {
			object row = Rows[rowIndex];
			if(view.SelectedObjects.Count == 0) view.CurrentObject = row;
			else if(!view.SelectedObjects.Contains(row)) view.SelectedObjects.Add(row);
		}
		public void UnselectRow(int rowIndex) { view.SelectedObjects.Remove(Rows[rowIndex]); }
		public bool IsRowSelected(int rowIndex) { return view.SelectedObjects.Contains(Rows[rowIndex]); }
		public void ClearSelection() { view.SelectedObjects.Clear(); }
		public void BeginEdit(int rowIndex) {
			if(rowIndex >= 0) editing = Rows[rowIndex];
			else {
				string position = Values.Custom(ObjectType, "DefaultListViewNewItemRowPosition");
				if(!AllowEdit || position == null || position == "None")
					throw new AdapterOperationException(string.Format("The '{0}' table has no new item row", Name));
				editing = view.ObjectSpace.CreateObject(ObjectType);
				if(owner != null) ((XPCollection)owner.PropertyValue).Add(editing);
				view.Editor.DataSource = view.CollectionSource.List;
			}
			view.CurrentObject = editing;
		}
		public void EndEdit() { editing = null; }
		/// <summary>Row -1: the row being edited, else the focused one. A grid opens the cell's editor unless it is kept closed.</summary>
		public ITestControl CreateCellControl(int rowIndex, IGridColumn column) {
			object row = rowIndex >= 0 ? Rows[rowIndex] : editing ?? view.CurrentObject;
			if(row == null) return null;
			bool allowEdit = AllowEdit;
			if(Grid != null) {
				view.CurrentObject = row;
				Grid.GridView.FocusedColumn = ((GridColumn)column).Column;
				allowEdit &= Grid.GridView.ShowEditor();
			}
			return new FieldControl(column.Caption, view.ObjectSpace, row, ((GridColumn)column).Member, allowEdit, view.IsRoot);
		}
		/// <summary>Without an action name the row (or the focused one) opens in a detail view; else the action acts on it.</summary>
		public void GridAct(string actionName, int rowIndex, IGridColumn column) {
			Focus(rowIndex, actionName);
			if(!string.IsNullOrEmpty(actionName)) {
				adapter.Act(actionName, null);
				return;
			}
			ObjectSpace objectSpace = adapter.Application.CreateObjectSpace();
			object obj = view.CurrentObject == null ? null : objectSpace.GetObject(view.CurrentObject);
			if(obj == null) throw new AdapterOperationException(string.Format("The '{0}' table has no saved row to open", Name));
			adapter.Execute("Open", () => adapter.Application.MainWindow.SetView(adapter.Application.CreateDetailView(objectSpace, obj)));
		}
		/// <summary>Acts with the named action and, as its item, the parameters joined by dots.</summary>
		public void GridActEx(string actionName, int rowIndex, IGridColumn column, string[] parameterValues) {
			Focus(rowIndex, actionName);
			adapter.Act(actionName, string.Join(".", parameterValues));
		}
		public void ActEx(string actionName, string[] parameterValues) {
			GridActEx(actionName, -1, null, parameterValues);
		}
		/// <summary>The window's actions act on its own view, so on a nested table's rows only opening works.</summary>
		void Focus(int rowIndex, string actionName) {
			if(owner != null && !string.IsNullOrEmpty(actionName))
				throw new AdapterOperationException(string.Format("The window's '{0}' action does not act on the nested '{1}' table", actionName, Name));
			if(rowIndex >= 0) view.CurrentObject = Rows[rowIndex];
		}
	}
	static class Values {
		internal static string Custom(MemberInfo member, string name) {
			CustomAttribute attribute = member.GetCustomAttributes(typeof(CustomAttribute), true).Cast<CustomAttribute>().FirstOrDefault(a => a.Name == name);
			return attribute == null ? null : attribute.Value;
		}
		/// <summary>The text an editor shows: the member's DisplayFormat if it has one, an object's default property.</summary>
		internal static string Format(object value, MemberInfo member) {
			if(value is XPBaseObject) {
				PropertyInfo property = DefaultProperty(value.GetType());
				return property == null ? value.ToString() : Format(property.GetValue(value, null), property);
			}
			string format = (member == null ? null : Custom(member, "DisplayFormat")) ?? (value is DateTime ? "{0:d}" : "{0}");
			return value == null ? "" : string.Format(CultureInfo.InvariantCulture, format, value);
		}
		/// <summary>[DefaultProperty], else the first string property with Name in its name, else the first string property.</summary>
		static PropertyInfo DefaultProperty(Type type) {
			DefaultPropertyAttribute attribute = (DefaultPropertyAttribute)Attribute.GetCustomAttribute(type, typeof(DefaultPropertyAttribute));
			if(attribute != null) return type.GetProperty(attribute.Name);
			List<PropertyInfo> strings = type.GetProperties().Where(p => p.PropertyType == typeof(string)).ToList();
			return strings.FirstOrDefault(p => p.Name.Contains("Name")) ?? strings.FirstOrDefault();
		}
		/// <summary>A reference is found by its text among the objects its lookup offers.</summary>
		internal static object Parse(string text, PropertyInfo member, object target, ObjectSpace objectSpace) {
			Type type = Nullable.GetUnderlyingType(member.PropertyType) ?? member.PropertyType;
			if(string.IsNullOrEmpty(text)) return type == member.PropertyType && type.IsValueType ? Activator.CreateInstance(type) : null;
			if(typeof(XPBaseObject).IsAssignableFrom(type)) {
				object obj = Lookup(member, target, objectSpace).Cast<object>().FirstOrDefault(o => Format(o, null) == text);
				if(obj == null) throw new AdapterOperationException(string.Format("The '{0}' lookup has no '{1}'", member.Name, text));
				return obj;
			}
			try {
				if(type.IsEnum) return Enum.Parse(type, text, true);
				if(type == typeof(DateTime)) return DateTime.Parse(text, CultureInfo.InvariantCulture);
				return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
			}
			catch(Exception e) when(e is FormatException || e is InvalidCastException || e is OverflowException || e is ArgumentException) {
				throw new AdapterOperationException(string.Format("'{0}' is not a valid {1} for '{2}'", text, type.Name, member.Name));
			}
		}
		/// <summary>The objects at the member's DataSourceProperty path, else (or by its null mode) every one of its class.</summary>
		static IEnumerable Lookup(PropertyInfo member, object target, ObjectSpace objectSpace) {
			DataSourcePropertyAttribute source = (DataSourcePropertyAttribute)Attribute.GetCustomAttribute(member, typeof(DataSourcePropertyAttribute));
			if(source != null) {
				object list = target;
				foreach(string name in source.DataSourceProperty.Split('.'))
					list = list == null ? null : list.GetType().GetProperty(name).GetValue(list, null);
				if(list != null) return (IEnumerable)list;
				if(source.DataSourcePropertyIsNullMode == DataSourcePropertyIsNullMode.SelectNothing) return new object[0];
			}
			return objectSpace.GetObjects(member.PropertyType);
		}
	}
}
