/*
 * Names of control kinds passed to the command adapter, such as Table for the grid commands, to
 * say which kind of control to find or create.
 */
using System;
using System.Data.SqlClient;

namespace DevExpress.EasyTest.Framework {
	public class TestControlType {
		public const string Action = "Action";
		public const string Field = "Field";
		public const string Table = "Table";
		public const string Dialog = "Dialog";
	}
}
