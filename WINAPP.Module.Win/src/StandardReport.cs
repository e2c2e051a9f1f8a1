/*
 * Registers a Standard Report action on list views; the constructor registers the action built in
 * the designer part and adds no items to it.
 */
using DevExpress.ExpressApp;
using DevExpress.ExpressApp.Actions;

namespace WINAPP.Module.Win {
    public partial class StandardReport : ViewController {
        public StandardReport() {
            InitializeComponent();
            RegisterActions(components);

        }

        private void singleChoiceActionReport_Execute(object sender, SingleChoiceActionExecuteEventArgs e) {

        }
    }
}
