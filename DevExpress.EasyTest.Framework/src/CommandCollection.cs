/*
 * Typed wrapper over CollectionBase that keeps Command objects in insertion order and returns them
 * by index with a cast.
 */
using System.Xml.Serialization;
using DevExpress.EasyTest.Framework.Loggers;

namespace DevExpress.EasyTest.Framework {
    public class CommandCollection : System.Collections.CollectionBase {
        public Command this[int index] {
            get {
                return ((Command)(InnerList[index]));
            }
        }
        public void Add(Command command) {
            InnerList.Add(command);
        }
    }
}
