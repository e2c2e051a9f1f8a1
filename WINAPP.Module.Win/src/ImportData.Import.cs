/*
 * Imports the rows of an Excel workbook into persistent objects of one chosen type. Each Import…
 * handler passes its type to ImportFromExcel, which asks for an .xlsx file, runs Import on the
 * view's object space and shows the message Import returns. Import turns every cell of a row into
 * a property value with ToValue, then updates the record that Find matches by its [Key] property,
 * or creates one. Row problems raised as FormatException are collected into the message, and
 * changes are committed once at the end.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.ExpressApp;
using DevExpress.ExpressApp.Actions;
using DevExpress.Xpo;
using MiniExcelLibs;

namespace WINAPP.Module.Win {
    public partial class ImportData {
        /// <summary>
        /// Each handler only fixes the target type for one item of the import action; the work is
        /// shared.
        /// </summary>
        private void ImportVehicle(SingleChoiceActionExecuteEventArgs e) { ImportFromExcel(typeof(Vehicle), e); }
        private void ImportDriver(SingleChoiceActionExecuteEventArgs e) { ImportFromExcel(typeof(Driver), e); }
        private void ImportMainCategory(SingleChoiceActionExecuteEventArgs e) { ImportFromExcel(typeof(MainCategory), e); }
        private void ImportCategory(SingleChoiceActionExecuteEventArgs e) { ImportFromExcel(typeof(Category), e); }
        private void ImportSubCategory(SingleChoiceActionExecuteEventArgs e) { ImportFromExcel(typeof(SubCategory), e); }
        private void ImportMyCountry(SingleChoiceActionExecuteEventArgs e) { ImportFromExcel(typeof(MyCountry), e); }
        private void ImportProvince(SingleChoiceActionExecuteEventArgs e) { ImportFromExcel(typeof(Province), e); }
        private void ImportCity(SingleChoiceActionExecuteEventArgs e) { ImportFromExcel(typeof(City), e); }
        private void ImportDistrict(SingleChoiceActionExecuteEventArgs e) { ImportFromExcel(typeof(District), e); }

        /// <summary>
        /// Asks for the workbook, imports it into the view's object space and tells the user the outcome.
        /// </summary>
        private void ImportFromExcel(Type type, SingleChoiceActionExecuteEventArgs e) {
            using (OpenFileDialog dialog = new OpenFileDialog()) {
                dialog.Title = singleChoiceActionImport.ToolTip + ": " + e.SelectedChoiceActionItem.Caption;
                dialog.Filter = "Excel Workbook (*.xlsx)|*.xlsx";
                if (dialog.ShowDialog() != DialogResult.OK) {
                    return;
                }
                string message;
                try {
                    message = Import(View.ObjectSpace, type, dialog.FileName);
                } catch (Exception ex) {
                    message = "The file could not be read: " + ex.Message;
                }
                MessageBox.Show(message, "Import " + e.SelectedChoiceActionItem.Caption);
            }
        }

        /// <summary>
        /// Imports the first worksheet of the workbook: the first row names the columns by property name,
        /// each later row is one record. The key column finds the record to update, else a new one is made;
        /// a reference column holds the referenced record's key. A row that can't be imported is left out
        /// whole and reported. Returns the message for the user.
        /// </summary>
        public static string Import(ObjectSpace objectSpace, Type type, string path) {
            PropertyInfo key = KeyOf(type);
            List<string> errors = new List<string>();
            // The header is row 1, so the first data row is reported as Row 2; blank rows are
            // still counted, keeping numbers equal to the worksheet's.
            int imported = 0, rowNumber = 1;
            foreach (object o in MiniExcel.Query(path, useHeaderRow: true)) {
                IDictionary<string, object> row = (IDictionary<string, object>)o;
                rowNumber++;
                // A row whose cells are all null or empty is skipped without being counted or
                // reported.
                if (row.Values.All(v => v == null || v.ToString().Length == 0)) {
                    continue;
                }
                try {
                    // All cells are converted before any record is touched, so a row that fails in
                    // one column changes nothing.
                    Dictionary<PropertyInfo, object> values = new Dictionary<PropertyInfo, object>();
                    foreach (KeyValuePair<string, object> cell in row) {
                        // The header must match a public, writable property name exactly;
                        // otherwise each row fails with this message.
                        PropertyInfo property = type.GetProperty(cell.Key);
                        if (property == null || !property.CanWrite) {
                            throw new FormatException(type.Name + " has no member " + cell.Key + ".");
                        }
                        values[property] = ToValue(objectSpace, property, cell.Value);
                    }
                    object id;
                    if (!values.TryGetValue(key, out id) || id == null) {
                        throw new FormatException("no " + key.Name + ".");
                    }
                    // Key values are compared with Equals after ToValue has converted them to the
                    // key's property type.
                    object record = Find(objectSpace, type, id) ?? objectSpace.CreateObject(type);
                    foreach (KeyValuePair<PropertyInfo, object> value in values) {
                        value.Key.SetValue(record, value.Value, null);
                    }
                    imported++;
                } catch (FormatException ex) {
                    errors.Add("Row " + rowNumber + ": " + ex.Message);
                }
            }
            // Rows that failed do not prevent committing the rows that succeeded.
            if (imported > 0) {
                objectSpace.CommitChanges();
            }
            string message = imported + " record(s) imported.";
            // Example: "3 record(s) imported." followed by "1 row(s) not imported:" and "Row 4: no
            // Code." on separate lines.
            return errors.Count == 0 ? message : message + "\n" + errors.Count + " row(s) not imported:\n" + string.Join("\n", errors);
        }

        private static PropertyInfo KeyOf(Type type) {
            return type.GetProperties().First(p => p.IsDefined(typeof(KeyAttribute), true));
        }

        private static object Find(ObjectSpace objectSpace, Type type, object id) {
            PropertyInfo key = KeyOf(type);
            // Scans every object of the type in the object space and returns the first one whose
            // key equals the given value.
            return objectSpace.GetObjects(type).Cast<object>().FirstOrDefault(o => Equals(key.GetValue(o, null), id));
        }

        /// <summary>Converts a cell to the property's type; an empty cell clears the member.</summary>
        private static object ToValue(ObjectSpace objectSpace, PropertyInfo property, object cell) {
            Type type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
            if (cell == null || cell.ToString().Length == 0) {
                // An empty cell gives a non-nullable value type its default (0 for int), and gives
                // null to nullable types, strings and references.
                return type.IsValueType && type == property.PropertyType ? Activator.CreateInstance(type) : null;
            }
            if (typeof(XPBaseObject).IsAssignableFrom(type)) {
                // A reference cell holds the referenced record's key, so it is first converted to
                // that key's type and then looked up with Find.
                object found = Find(objectSpace, type, ToValue(objectSpace, KeyOf(type), cell));
                if (found == null) {
                    throw new FormatException(property.Name + ": there is no " + type.Name + " '" + cell + "'.");
                }
                return found;
            }
            try {
                if (type.IsEnum) {
                    return Enum.Parse(type, cell.ToString(), true);
                }
                // Excel dates can arrive as serial numbers, where the fractional part is the time
                // of day, so .5 means noon.
                if (type == typeof(DateTime) && cell is double) {
                    return DateTime.FromOADate((double)cell);
                }
                return Convert.ChangeType(cell, type, CultureInfo.InvariantCulture);
            } catch (Exception) {
                throw new FormatException(property.Name + ": '" + cell + "' is not a " + type.Name + ".");
            }
        }
    }
}
