/*
 * Holds the configuration model that XmlSerializer reads from the options file (applications,
 * databases and aliases), the alias pipeline that prepares that file, and the parser for script
 * parameter lines. Options.LoadOptions passes the raw stream to AliasesComposer.ComposeAliases.
 * That method deserializes the stream once and keeps only the aliases that fit the profile. It
 * then applies overrides, registry or environment values and references between aliases, and
 * serializes the result back to XML. ReplaceAliases next swaps "[Name]" tokens throughout that XML
 * text, and LoadOptions deserializes the rewritten stream. Parameter splits lines such as "Name =
 * v1, 'v,2'" into a name, an optional [index] and comma-separated values, possibly quoted, which
 * ParameterList collects.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using System.Data;
using System.Collections.Specialized;
using System.Xml.Serialization;
using System.IO;
using System.Data.SqlClient;
using System.ComponentModel;
using System.Text.RegularExpressions;
using DevExpress.EasyTest.Framework;
using DevExpress.EasyTest.Framework.Commands;
using System.Xml;

namespace DevExpress.EasyTest.Framework {
	/// <summary>
	/// Applied at assembly level to name the adapter type that assembly provides.
	/// </summary>
	[AttributeUsage(AttributeTargets.Assembly, Inherited = false)]
	public class AdapterAttribute : Attribute {
		public Type AdapterType;
		public AdapterAttribute(Type adapterType) {
			this.AdapterType = adapterType;
		}
	}
	
	[Serializable]
	public class TestLogin {
		private string userID;
		private string password;
		public TestLogin(string userID, string password) {
			this.userID = userID;
			this.password = password;
		}
		public TestLogin() { }
		[XmlAttribute]
		public string UserID {
			get { return userID; }
			set { userID = value; }
		}
		[XmlAttribute]
		public string Password {
			get { return password; }
			set { password = value; }
		}
	}

	public class TestDatabase {
		private string dbName;
		private string backupfilename;
		public TestDatabase(string dbname, string backupfilename) {
			this.dbName = dbname;
			this.backupfilename = backupfilename;
		}
		public TestDatabase() {}
		[XmlAttribute]
		public string DBName {
			get {
				return this.dbName;
			}
			set {
				this.dbName = value;
			}
		}
		[XmlAttribute]
		public string Backupfilename {
			get {
				return backupfilename;
			}
			set {
				backupfilename = value;
			}
		}
		public virtual string GetServerName() { return ""; }
		/// <summary>
		/// Chooses the utilities class from the runtime type of the instance. Any other subclass,
		/// such as TestOutlookDataFile, gets an "Unsupported database" exception.
		/// </summary>
		public virtual DatabasesUtils CreateDatabaseUtils() {
			DatabasesUtils utils = null;
			if(this is TestMSSQLDatabase) {
				utils = new MSSQLDatabasesUtils((TestMSSQLDatabase)this);
			}
			else if(this is TestAccessDatabase) {
				utils = new AccessDatabasesUtils((TestAccessDatabase)this);
			}
			else {
				throw new EasyTestException("Unsupported database");
			}
			return utils;
		}
		public virtual string GetConnectionString() { return ""; }
	}

	public class TestMSSQLDatabase : TestDatabase {
		private string server;
		private TestLogin login;
		public override string GetServerName() { return Server; }
		[XmlAttribute]
		public string Server {
			get {
				return this.server;
			}
			set {
				this.server = value;
			}
		}
		public TestMSSQLDatabase(string server, string dbname, string backupfilename, TestLogin login )
			: base(dbname, backupfilename)
		{
			this.server = server;
			this.login = login;
		}
		public TestLogin Login {
			get {
				return this.login;
			}
			set {
				this.login = value;
			}
		}
		public TestMSSQLDatabase() { }
		public override string GetConnectionString() {
			// Login must be set, since its Password and UserID are read here without a null check.
			return "Persist Security Info=False;Password=" + Login.Password + ";User ID=" + Login.UserID + ";Initial Catalog=" + DBName + ";Data Source=" + Server + ";";
		}
	}

	public class TestOutlookDataFile : TestDatabase {
		public TestOutlookDataFile() { }
		/// <summary>
		/// Stores the profile name as DBName and uses an empty backup file name.
		/// </summary>
		public TestOutlookDataFile(string profileName):base(profileName, "") {
		}
	}

	public class TestAccessDatabase : TestDatabase {
		private string dbSourceLocation;
		[XmlAttribute]
		public string DBSourceLocation {
			get { return dbSourceLocation; }
			set { dbSourceLocation = value; }
		}
		public TestAccessDatabase(string dbSourceLocation, string dbname, string backupfilename)
			: base(dbname, backupfilename) {
			this.DBSourceLocation = dbSourceLocation;
		}
		public TestAccessDatabase() {
		}
		public override string GetConnectionString() {
			return "Provider=Microsoft.Jet.OLEDB.4.0;User ID=Admin;Data Source=" + DBSourceLocation + ";Mode=Share Deny None;";
		}
	}

	/// <summary>
	/// The XmlInclude and XmlArrayItem attributes let XmlSerializer write and read each concrete
	/// database subclass in this untyped ArrayList.
	/// </summary>
	[XmlInclude(typeof(TestOutlookDataFile))]
	[XmlInclude(typeof(TestMSSQLDatabase))]
	[XmlInclude(typeof(TestAccessDatabase))]
	public class TestDatabaseList : ArrayList {
		[XmlArrayItem(typeof(TestOutlookDataFile))]
		[XmlArrayItem(typeof(TestMSSQLDatabase))]
		[XmlArrayItem(typeof(TestAccessDatabase))]
		public new TestDatabase this[int index] {
			get {
				return (TestDatabase)base[index];
			}
		}
		/// <summary>
		/// Searches in order and returns the first entry whose DBName matches exactly. It throws
		/// when no entry matches, so it never returns null.
		/// </summary>
		public TestDatabase this[string dbName] {
			get {
				for(int i = 0; i < Count; i++) {
					if(this[i].DBName == dbName) return this[i];
				}
				throw new Exception(String.Format("The database '{0}' not defined within configuration file", dbName));
			}
		}
	}

	[Serializable]
	public class ApplicationLogin : TestLogin {
		private string databaseName;
		public string DatabaseName {
			get { return databaseName; }
			set { databaseName = value; }
		}
		public ApplicationLogin() { }
	}
	[Serializable]
	public class TestApplication {
		private String name;
		private String adapterFileName;
		private bool ignored;
		private StringDictionary attributes;
		private XmlAttribute[] additionalAttributes;
		[XmlAttribute]
		public String Name{
			get {return name;}
			set {name = value;}
		}
		[XmlAttribute]
		public string AdapterFileName{
			get { return adapterFileName; }
			set { adapterFileName = value; }
		}
		[XmlAttribute]
		public bool Ignored {
			get { return ignored; }
			set { ignored = value; }
		}
		public TestApplication() {}
		/// <summary>
		/// The same value goes under two keys each, FileName and PhysicalPath, and Arguments and
		/// Url, so callers can read it under either name.
		/// </summary>
		public TestApplication(String appName, String fileName, String argumentsOrUrl, String adapterFileName) : this(){
			this.Name = appName;
			attributes = new StringDictionary();
			attributes["FileName"] = fileName;
			attributes["PhysicalPath"] = fileName;
			attributes["Arguments"] = argumentsOrUrl;
			attributes["Url"] = argumentsOrUrl;
			this.AdapterFileName = adapterFileName;
		}
		public TestApplication(String appName, String logFileName) : this() {
			Name = appName;
			attributes = new StringDictionary();
			attributes["LogFileName"] = logFileName;
		}
		
		[XmlAnyAttribute]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public XmlAttribute[] AdditionalAttributes{
			get { return additionalAttributes;}
			set{ additionalAttributes = value;}
		}
		
		/// <summary>
		/// The dictionary exists only after one of the two value-taking constructors or a
		/// FindParamValue call has created it.
		/// </summary>
		public void AddParam(String name, String value){
			attributes[name] = value;
		}
		/// <summary>
		/// FindParamValue runs first because it builds the dictionary from the XML attributes. If
		/// the null check came first, an application loaded from XML would always fail.
		/// </summary>
		public String GetParamValue(String name) {
			name.ToLower();
			string ret = FindParamValue(name);
			if(attributes == null || !attributes.ContainsKey(name))
				throw new EasyTestException(String.Format("Cannot retrieve the '{0}' attribute's value for the '{1}' application", name, this.Name));
			return ret;
		}
		/// <summary>
		/// On first use after deserialization, copies every extra XML attribute into a
		/// StringDictionary with lower-cased names. StringDictionary matches keys without regard to
		/// case, so "FileName" and "filename" find the same entry. Returns null when the name is
		/// missing or there are no attributes.
		/// </summary>
		public String FindParamValue(String name) {
			if((attributes == null) && (additionalAttributes != null)) {
				attributes = new StringDictionary();
				foreach(XmlAttribute p in additionalAttributes) {
					attributes[p.Name.ToLower()] = p.Value;
				}
			}
			if(attributes != null)
				return attributes[name];
			return null;
		}
	}
	/// <summary>
	/// Keeps a Hashtable by application name next to the list so lookups by name need no scan.
	/// </summary>
	public class TestApplicationList: CollectionBase{
		public new TestApplication this[int index]{
			get { return (TestApplication)this.List[index];}
		}
		public TestApplication this[string appName] {
			get {
				TestApplication app = (TestApplication)hash[appName];
				if(app == null)
					throw new Exception(String.Format("Application '{0}' not defined within configuration file", appName));
				return app;
			}
		}
		/// <summary>
		/// The hash is updated first, so a duplicate name makes Hashtable.Add throw before the list
		/// changes, and the two stay in step.
		/// </summary>
		public void Add(TestApplication app) {
			hash.Add(app.Name, app);
			List.Add(app);
		}
		Hashtable hash = new Hashtable();
	}

	public class TestAlias {
		private string name;
		private string aliasValue;
		private string profileName;
		[XmlAttribute]
		public string Name {
			get{return name;}
			set{name = value;}
		}
		[XmlAttribute]
		public string Value {
			get { return aliasValue; }
			set { aliasValue = value; }
		}
		[XmlAttribute]
		public string ProfileName {
			get { return profileName; }
			set { profileName = value; }
		}
		public override string ToString() {
			return String.Format("Name: {0}, Value: {1}, ProfileName: {2}", Name, Value, ProfileName);
		}
	}
	public class ProfileValues : CollectionBase {
		public void Add(ProfileValue item) {
			this.InnerList.Add(item);
		}
		public ProfileValue this[int item] {
			get { return (ProfileValue)this.InnerList[item]; }
		}
	}
	public class ProfileValue {
		private string profileName;
		private string aliasValue;
		[XmlAttribute]
		public string ProfileName {
			get{return profileName;}
			set{profileName = value;}
		}
		[XmlAttribute]
		public string Value {
			get { return aliasValue; }
			set { aliasValue = value; }
		}
	}
	/// <summary>
	/// Aliases are keyed by Name plus ProfileName joined together. A null ProfileName adds nothing,
	/// so a profile-less alias "Host" has the key "Host", and "Host" for profile "P" has the key
	/// "HostP".
	/// </summary>
	public class TestAliasList : CollectionBase {
		public void SetProfile(string profileName) {
		}
		public new TestAlias this[int index] {
			get { return (TestAlias)this.InnerList[index]; }
		}
		/// <summary>
		/// Returns null when no alias has that name and profile.
		/// </summary>
		public TestAlias FindAlias(string aliasName, string profileName) {
			return (TestAlias)hash[aliasName + profileName];
		}
		public void Add(TestAlias alias) {
			hash.Add(alias.Name + alias.ProfileName, alias);
			this.InnerList.Add(alias);
		}
		Hashtable hash=new Hashtable(); 
	}
	public class Options{
		string scriptsPath;
		int defaultTimeout;
		int waitForInputIdle;
		string profileName;
		string overrides;
		public void Save(string fileName) {
			using(FileStream f = new FileStream(fileName, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite)) {
				XmlSerializer xs = new XmlSerializer(typeof(Options));
				xs.Serialize(f, this);
			}
		}
		[XmlArrayItem("Alias")]
		public TestAliasList Aliases = new TestAliasList();
		[XmlArrayItem("Application")]
		public TestApplicationList Applications = new TestApplicationList();
		[XmlArrayItem("Database")]
		[XmlArrayItem("AccessDatabase", typeof(TestAccessDatabase))]
		[XmlArrayItem("MSSQLDatabase", typeof(TestMSSQLDatabase))]
		public TestDatabaseList TestDatabases = new TestDatabaseList();
		public Options() {
			DefaultTimeout = 10;
		}
		/// <summary>
		/// Aliases are resolved before deserializing, so every "[Name]" token is already replaced
		/// when the Options object is built. ProfileName and Overrides are XmlIgnore, so they are
		/// set by hand afterwards.
		/// </summary>
		public static Options LoadOptions(Stream optionsStream, string profileName, string overrides) {
			AliasesComposer ac = new AliasesComposer(profileName, overrides);
			Stream newOptionsStream = ac.ComposeAliases(optionsStream);
			XmlSerializer xs = new XmlSerializer(typeof(Options));
			Options options = (Options)xs.Deserialize(newOptionsStream);
			options.profileName = profileName;
			options.overrides = overrides;
			return options;
		}
		[XmlAttribute]
		public int DefaultTimeout {
			get {return defaultTimeout; }
			set { defaultTimeout = value; }
		}
		[XmlAttribute]
		public int WaitForInputIdle {
			get { return waitForInputIdle; }
			set { waitForInputIdle = value; }
		}
		[XmlAttribute]
		public string ScriptsPath {
			get { return scriptsPath; }
			set {scriptsPath = value; }
		}
		[XmlIgnore]
		public string Overrides {
			get { return overrides; }
		}
		[XmlIgnore]
		public string ProfileName {
			get { return profileName; }
		}
	}
	public class AliasesComposer {
		TestAliasList aliases = null;
		Dictionary<string, string> aliasesOverrides;
		string overrides;
		public string profileName;
		public AliasesComposer(TestAliasList aliases, string profileName, string overrides) {
			this.aliases = aliases;
			this.profileName = profileName;
			this.overrides = overrides;
			this.aliasesOverrides = new Dictionary<string, string>();
			// Overrides have the form "name=value;name=value". Empty entries and entries with no
			// '=' are skipped. The split stops at the first '=', so "Host=a=b;Port" gives the
			// single entry Host -> "a=b". A repeated name makes Dictionary.Add throw.
			if(overrides != null) {
				foreach(string s in overrides.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries)) {
					string[] pair = s.Split(new char[] { '=' }, 2);
					if(pair.Length == 2)
						aliasesOverrides.Add(pair[0], pair[1]);
				}
			}
		}
		public AliasesComposer(string profileName, string overrides)
			: this(null, profileName, overrides) 
		{ }
		protected virtual string GetRegistryValue(string keyPath, string valueName) { 
			return RegistryKeyHelper.GetRegistryKey(keyPath).GetValue(valueName).ToString();
		}
		/// <summary>
		/// Needs the aliases list, so only an instance built with the three-argument constructor
		/// can call it. The options XML is read as plain text, and every "[Name]" token is replaced
		/// by the alias value with XML special characters escaped, so the text still parses as XML.
		/// </summary>
		public Stream ReplaceAliases(Stream optionsStream) {
			optionsStream.Position = 0;
			StreamReader sr = new StreamReader(optionsStream, Encoding.UTF8);
			string str = sr.ReadToEnd();
			RemoveAliases(aliases, profileName);
			foreach(TestAlias alias in aliases) {
				str = str.Replace("[" + alias.Name + "]", System.Security.SecurityElement.Escape(alias.Value));
			}
			MemoryStream m = new MemoryStream();
			StreamWriter s = new StreamWriter(m, sr.CurrentEncoding);
			s.Write(str);
			s.Flush(); 
			// Rewinds the stream so the caller can deserialize it from the start.
			m.Position = 0;
			return m;
		}
		/// <summary>
		/// With a profile, keeps that profile's aliases and each profile-less alias whose name the
		/// profile does not redefine, and removes all the others. Example with profile P:
		/// A(none)=1, A(P)=2, B(none)=3, C(Q)=4 leaves A(P)=2 and B(none)=3. With no profile, only
		/// profile-less aliases remain. Removal runs backwards so RemoveAt does not shift indices
		/// that have not been checked yet.
		/// </summary>
		private void RemoveAliases(TestAliasList aliases, string profileName) {
			if(profileName != null) {
				List<TestAlias> saveAliases = new List<TestAlias>(aliases.Count);
				List<string> saveAliasesNames = new List<string>();
				foreach(TestAlias alias in aliases) {
					if(alias.ProfileName == profileName) {
						saveAliasesNames.Add(alias.Name);
						saveAliases.Add(alias);
					}
				}
				foreach(TestAlias alias in aliases) {
					if((alias.ProfileName == null) && (saveAliasesNames.IndexOf(alias.Name) == -1)) {
						saveAliases.Add(alias);
					}
				}
				for(int i = aliases.Count - 1; i >= 0; i--) {
					if(saveAliases.IndexOf(aliases[i]) == -1) {
						aliases.RemoveAt(i);
					}
				}
			}
			else {
				for(int i = aliases.Count - 1; i >= 0; i--) {
					if(aliases[i].ProfileName != null) {
						aliases.RemoveAt(i);
					}
				}
			}
		}
		public Stream ComposeAliases(Stream optionsStream) {
			XmlSerializer xs = new XmlSerializer(typeof(Options));
			Options options = (Options)xs.Deserialize(optionsStream);
			TestAliasList aliases = options.Aliases;
			RemoveAliases(aliases, profileName);
			foreach(TestAlias alias in aliases) {
				// Overrides apply by alias name after the profile filter, so they replace the
				// value of whichever alias survived.
				if(aliasesOverrides.ContainsKey(alias.Name))
					alias.Value = aliasesOverrides[alias.Name];
				// Matches a '%' followed by text up to the next '%'. The text is split at its last
				// backslash into a registry key and a value name. "%TEMP%" has no backslash, so
				// Substring throws and the catch falls back to expanding environment variables.
				// Any failure of the registry read also falls back.
				Match m = new Regex(@"(\%)(?<RegKey>[^\%]+)").Match(alias.Value);
				String path = m.Groups["RegKey"].Value;
				if(m.Success) {
					try {
						string subKey = path.Substring(0, path.LastIndexOf('\\'));
						string valueName = path.Remove(0, path.LastIndexOf('\\') + 1);
						alias.Value = alias.Value.Replace("%" + path + "%", GetRegistryValue(subKey, valueName));
					}
					catch {
						alias.Value = Environment.ExpandEnvironmentVariables(alias.Value);
					}
				}
			}
			// Puts each alias's current value into every other alias's "[Name]" references, in
			// list order. Changes made inside the inner loop are seen by later passes of the outer
			// loop.
			foreach(TestAlias tempAlias in aliases) {
				foreach(TestAlias alias in aliases) {
					if(tempAlias != alias) {
						alias.Value = alias.Value.Replace("[" + tempAlias.Name + "]", tempAlias.Value);
					}
				}
			}
			MemoryStream newOptionsStream = new MemoryStream();
			// Serializing leaves the stream at its end. ReplaceAliases resets Position to 0 before
			// it reads.
			xs.Serialize(newOptionsStream, options);
			AliasesComposer ar = new AliasesComposer(aliases, profileName, overrides);
			return ar.ReplaceAliases(newOptionsStream);
		}
	}

	[Serializable]
	public class MainParameter {
		protected String paramValue;
		private string argument;
		protected String GetMethodParameter(String parameterStr) {
			// Takes the first token as the command and returns the text after it up to '(' or a
			// line break. For "Click Button(OK)" this gives "Button".
			Match m = new Regex(@"([^\s]+)\s(?<Parameter>[^\(|\n]+)").Match(parameterStr);
			return m.Groups["Parameter"].ToString().Trim();
		}
		/// <summary>
		/// Returns the text between the first '(' and the last ')', so "Click Button(OK)" gives
		/// "OK". Returns null when either bracket is missing or ')' comes before '('.
		/// </summary>
		protected String GetMethodExtraParameter(String parameterStr) {
			int start = parameterStr.IndexOf('(');
			int end = parameterStr.LastIndexOf(')');
			if((start > -1) && (end > start)) {
				return parameterStr.Substring(start + 1, end - start - 1);
			}
			return null;
		}


		public MainParameter() { }
		public MainParameter(String paramValue) {
			this.paramValue = paramValue;
		}
		public MainParameter(String paramValue, string argument) {
			this.paramValue = GetMethodParameter(paramValue);
			this.argument = GetMethodExtraParameter(paramValue);
		}
		public String Value {
			get {
				return paramValue;
			}
			set {
				paramValue = value;
			}
		}
		public String Argument {
			get {
				return argument;
			}
			set {
				argument = value;
			}
		}
	}
	[Serializable]
	public class ParameterList : CollectionBase {
		private MainParameter mainParameter = null;
		private MainParameter extraParameter = null;
		public new Parameter this[int index] {
			get {
				return (Parameter)this.InnerList[index];
			}
		}
		/// <summary>
		/// Returns the first parameter whose name matches exactly, or null when there is none.
		/// </summary>
		public Parameter this[String name] {
			get {
				foreach(Parameter param in this) {
					if(param.Name == name) return param;
				}
				return null;
			}
		}
		public int IndexOf(Parameter param) {
			return InnerList.IndexOf(param);
		}
		public MainParameter MainParameter{
			get{
				return mainParameter;
			}
			set{
				mainParameter = value;
			}
		}
		public MainParameter ExtraParameter {
			get {
				return extraParameter;
			}
			set {
				extraParameter = value;
			}
		}
		public void Add(Parameter parameter) {
			this.InnerList.Add(parameter);
		}
		public override string ToString() {
			string str = "";
			if(this.MainParameter != null) {
				str = "  MainParameter = " + this.MainParameter.Value + "\n";
			}
			foreach(Parameter param in InnerList) {
				str += "  " + param.Name + (param.IsEqual ? "=" : "!=") + param.Value + "\n";
			}
			return str;
		}
	}
	[Serializable]
	public class Parameter {
		private string name;
		protected string initParamValue;
		protected string paramValue;
		private bool isEqual;
		private PositionInScript positionInScript;
		private bool isArray;
		private int index;
		/// <summary>
		/// Builds a pattern of whitespace, a name made of characters not in the delimiter class,
		/// whitespace, the delimiter, whitespace, then the rest of the line. The line must
		/// therefore start with whitespace and have spaces around the operator.
		/// </summary>
		private static string RegExString(string delimiter) {
			return String.Format(@"\s(?<ParameterName>[^{0}]+)\s({0})\s(?<ParameterValue>[^\n]+)", delimiter);
		}
		public static bool IsValid(string line) {
			Match m = new Regex(RegExString(@"\!\=|\=")).Match(line);
			return m.Success;
		}
		public Parameter(string Line, PositionInScript position) {
			positionInScript = position;
			Parse(Line);
		}
		public Parameter(string name, string paramValue, bool isEqual, PositionInScript position) {
			this.name = name;
			this.paramValue = paramValue;
			this.isEqual = isEqual;
			positionInScript = position;
		}
		/// <summary>
		/// "Cell[2]" becomes the name "Cell" with Index 2 and IsArray true. If the text in brackets
		/// is not an integer, the name is left as it is and IsArray stays false.
		/// </summary>
		private void ExtractIndex() {
			int start = name.LastIndexOf('[');
			if(start != -1 && name[name.Length - 1] == ']') {
				try {
					index = int.Parse(name.Substring(start + 1, name.Length - start - 2));
					isArray = true;
					name = name.Substring(0, start);
				} catch(Exception) {
					isArray = false;
				}
			}
		}
		void Parse(string line) {
			if(IsValid(line)) {
				Match m = new Regex(RegExString(@"\!\=|\=")).Match(line);
				name = m.Groups["ParameterName"].ToString().Trim();
                ExtractIndex();
				initParamValue = m.Groups["ParameterValue"].ToString().Trim();
				paramValue = initParamValue;
				// ParseValue also sets Value to the raw text with each literal "\r\n" turned into
				// a line break. A single value then replaces it with that value, quotes removed.
				// For several values, Value keeps the raw text.
				string[] values = ParseValue();
				if(values.Length == 1) {
					paramValue = values[0];
				}
				// Matches again with only "=" as the operator. A line using "!=" does not match
				// this form, so IsEqual becomes false.
				m = new Regex(RegExString(@"\=")).Match(line);
				isEqual = m.Success;
			}
			else
				throw new ParserException("Invalid parameter string", positionInScript);
		}
		/// <summary>
		/// Removes the outer single quotes when the value has both, then turns \\ into \ and \'
		/// into '. For example, 'it\'s' becomes it's.
		/// </summary>
		private string ExtractQuotedValue(string value) {
			string result = value;
			if(!string.IsNullOrEmpty(value)) {
				if(value.Length > 1 && value[0] == '\'' && value[value.Length - 1] == '\'') {
					result = value.Substring(1, value.Length - 2);
				}
				result = result.Replace(@"\\", @"\");
				result = result.Replace(@"\'", "'");
			}
			return result;
		}
		public String Name {
			get { return name; }
		}
		public bool IsArray {
			get {return isArray; }
		}
		public int Index {
			get { return index; }
		}
		public PositionInScript PositionInScript {
			get { return positionInScript; }
		}
		/// <summary>
		/// A comma-splitting state machine that respects single quotes. For "'a,b', c" it returns
		/// "a,b" and "c". Empty input gives one empty string, and "a,," gives "a", "" and "". An
		/// unclosed quote keeps its leading quote in the result.
		/// </summary>
		public string[] ParseValue() {
			List<string> values = new List<string>();
			string currentValue = String.Empty;
			bool prevQuotedSymbolIsBackslash = false;
			string str = Value = initParamValue.Replace(@"\r\n", "\r\n");
			ParserState state = ParserState.WaitForValue;
			for(int i = 0; i < str.Length; i++) {
				switch(state) {
					case ParserState.WaitForValue:
						switch(str[i]) {
							case '\'':
								state = ParserState.QuotedValue;
								currentValue += str[i];
								break;
							case ',':
								values.Add("");
								break;
							default:
								if(Char.IsWhiteSpace(str[i])) continue;
								state = ParserState.Value;
								currentValue += str[i];
								break;
						}
						break;
					case ParserState.Value:
						if(str[i] == ',') {
							state = ParserState.WaitForValue;
							values.Add(currentValue.Trim());
							currentValue = String.Empty;
						}
						else {
							currentValue += str[i];
						}
						break;
					case ParserState.QuotedValue:
						switch(str[i]) {
							case '\'':
								if(!prevQuotedSymbolIsBackslash) {
									state = ParserState.EndQuotedValue;
								}
								currentValue += str[i];
								prevQuotedSymbolIsBackslash = false;
								break;
							case '\\':
								// Toggling lets an escaped backslash pair ("\\") be followed by a
								// quote that really closes the value.
								prevQuotedSymbolIsBackslash = !prevQuotedSymbolIsBackslash;
								currentValue += str[i];
								break;
							default:
								currentValue += str[i];
								prevQuotedSymbolIsBackslash = false;
								break;
						}
						break;
					case ParserState.EndQuotedValue:
						if(str[i] == ',') {
							state = ParserState.WaitForValue;
							values.Add(ExtractQuotedValue(currentValue.Trim()));
							currentValue = String.Empty;
						}
						else {
                            // Text other than whitespace after a closing quote makes the whole
                            // token an unquoted value. "'a'b" stays as 'a'b with its quotes.
                            if (!Char.IsWhiteSpace(str[i])) {
                                state = ParserState.Value;
                            }
							currentValue += str[i];
						}
						break;
				}
			}
			switch(state) {
				case ParserState.Value:
					values.Add(currentValue.Trim());
					break;
				case ParserState.QuotedValue:
					values.Add(currentValue.Trim());
					break;
				case ParserState.EndQuotedValue:
					values.Add(ExtractQuotedValue(currentValue.Trim()));
					break;
				case ParserState.WaitForValue:
					values.Add("");
					break;
			}
			return values.ToArray();
		}
		public bool IsEqual {
			get{return isEqual;}
		}
		public string Value {
			get { return paramValue; }
			set { paramValue = value; }
		}
		private enum ParserState {
			WaitForValue,
			Value,
			QuotedValue,
			EndQuotedValue,
		}
	}

	public class TestParameters {
		private TimeSpan timeLimit;
		private TimeSpan waitForInputIdle;
		public TimeSpan TimeLimit {
			get { return timeLimit; }
			set { timeLimit = value; }
		}
		public TimeSpan WaitForInputIdle {
			get { return waitForInputIdle; }
			// Also writes the value in milliseconds to a process environment variable, so 2
			// seconds becomes "2000". Processes started after this call inherit it.
			set { waitForInputIdle = value;
			Environment.SetEnvironmentVariable("EasyTestWinAdapterWaitForInputIdle", waitForInputIdle.TotalMilliseconds.ToString());
			}
		}
		public string ScriptsPath = null;
		public List<string> ApplicationNames = new List<string>();
		public StringCollection DatabasesToRestore = new StringCollection();
		public StringCollection DatabasesToDrop = new StringCollection();
		public List<string> ApplicationParameters = new List<string>();
	}
}
