/*
 * Defines the XML form of test results and reads and writes it with XmlSerializer. A Tests root
 * carries a Date attribute and one Test element per LogTest. Each LogTest holds Error and Message
 * children and keeps its other details as attributes. CDATA wraps text so that it is written as a
 * CDATA section. Results load from a stream or a string and save to a file or a string, all as
 * UTF-8.
 */
using System;
using System.Data;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;

namespace DevExpress.EasyTest.Framework {
    [XmlRoot(ElementName = "Tests", Namespace = "", IsNullable = false)]
    public class LogTests {
        [XmlAttribute]
        public string Date;
        [XmlElement(ElementName = "Test")]
        public List<LogTest> Tests = new List<LogTest>();
        public static LogTests LoadTestsResults(Stream testsStream) {
            try {
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(LogTests));
                return xmlSerializer.Deserialize(testsStream) as LogTests;
            }
            catch(Exception e) {
                throw e;
            }
        }
        public void Save(string fileName) {
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(LogTests));
            // FileMode.Create overwrites any earlier log, and FileShare.ReadWrite lets other
            // readers open the file while it is being written.
            using(Stream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.ReadWrite)) {
                xmlSerializer.Serialize(stream, this);
            }
        }
        /// <summary>
        /// Serializes through a MemoryStream. ToArray takes only the written bytes, not the unused
        /// zero bytes of the backing array.
        /// </summary>
        public override string ToString() {
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(LogTests));
            using(MemoryStream ms = new MemoryStream()) {
                xmlSerializer.Serialize(ms, this);
                return Encoding.UTF8.GetString(ms.ToArray());
            }
        }
        public static LogTests Load(string content) {
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(LogTests));            
            return xmlSerializer.Deserialize(new MemoryStream(Encoding.UTF8.GetBytes(content))) as LogTests;
        }        
    }
    public class LogTest {
        [XmlElement(ElementName = "Error")]
        public List<LogError> Errors;
        [XmlElement(ElementName = "Message", Type = typeof(CDATA))]
        public List<CDATA> Messages;
        [XmlAttribute]
        public string Name;
        [XmlAttribute]
        public string ApplicationName;
        [XmlAttribute]
        public string Result;
        [XmlAttribute]
        public string Elapsed;
        [XmlAttribute]
        public string Started;
        [XmlAttribute]
        public string ApplicationViews;
        /// <summary>
        /// Not serialized, so it is lost when results are saved and loaded again.
        /// </summary>
        [XmlIgnore]
        public string TestFileName;
        [XmlAttribute]
        public string MachineName;
        public LogTest() {
            Errors = new List<LogError>();
            Messages = new List<CDATA>();
            // Starting at zero keeps Elapsed parseable by TimeSpan.Parse when a test is summed
            // before it has finished.
            this.Elapsed = TimeSpan.Zero.ToString();
        }
    }
    public class LogTestMessage {
        public string Message;
    }
    public class LogError {
        [XmlAttribute]
        public string Type;
        /// <summary>
        /// Not serialized; only the other fields of an error reach the XML.
        /// </summary>
        [XmlIgnore]
        public PositionInScript PositionInScript;
        /// <summary>
        /// XmlSerializer writes only properties it can also set, so Stack has a setter. The getter
        /// recreates it if the field is ever null.
        /// </summary>
        CDATA stack = new CDATA();
        public CDATA Stack {
            get {
                if (stack == null) {
                    stack = new CDATA();
                }
                return stack;
            }
            set { stack = value; }
        }
        /// <summary>
        /// Created up front so that callers can set Message.Text without a null check.
        /// </summary>
        public CDATA Message = new CDATA();
    }
    public class CDATA : System.Xml.Serialization.IXmlSerializable {
        string text;

        public CDATA() { }
        public CDATA(string text) {
            this.text = text;
        }

        public string Text {
            get { return text; }
            set { text = value; }
        }

        #region IXmlSerializable Members

        System.Xml.Schema.XmlSchema System.Xml.Serialization.IXmlSerializable.GetSchema() {
            return null;
        }

        void System.Xml.Serialization.IXmlSerializable.ReadXml(System.Xml.XmlReader reader) {
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(System.Xml.XmlNode));
            // ReadOuterXml takes the whole element and moves the reader past it. Parsing it as a
            // node and taking InnerText returns the text whether it was stored as CDATA or as
            // plain text.
            System.Xml.XmlNode node = xmlSerializer.Deserialize(new MemoryStream(Encoding.UTF8.GetBytes(reader.ReadOuterXml()))) as System.Xml.XmlNode;
            text = node.InnerText;
        }

        void System.Xml.Serialization.IXmlSerializable.WriteXml(System.Xml.XmlWriter writer) {
            // Null or empty text writes an empty element, which reads back as an empty string, not
            // null.
            if(!string.IsNullOrEmpty(text)) {
                writer.WriteCData(text);
            }
        }

        #endregion
    }
}
