using System.Collections.Generic;
using System.Linq;
using DevExpress.ExpressApp.ConditionalEditorState.Core;
using DevExpress.ExpressApp.Localization;
using DevExpress.ExpressApp.Model;

namespace DevExpress.ExpressApp.ConditionalEditorState {
    /// <summary>
    /// The platform-independent module; a platform module requires it.
    /// </summary>
    public class ConditionalEditorStateModuleBase : ModuleBase {
        /// <summary>Collects the rules of the business classes in the model, replacing those collected before.</summary>
        public static void CollectRulesFromModel(IModelApplication model) {
            EditorStateRuleManager.CollectRules(model.BOModel.Select(c => c.TypeInfo.Type));
        }
    }
    public enum ConditionalEditorStateExceptionId {
        HiddenControlBaseNotFound
    }
    /// <summary>
    /// The messages of ConditionalEditorStateExceptionId, by name.
    /// </summary>
    public class ConditionalEditorStateExceptionResourceLocalizer : ExceptionLocalizer {
        static readonly Dictionary<string, string> messages = new Dictionary<string, string> {
            { "HiddenControlBaseNotFound", "The {0} of the '{1}' property was not found: its editor state is not customized." }
        };
        protected override string GetLocalizedString(string name) {
            return messages[name];
        }
    }
}
