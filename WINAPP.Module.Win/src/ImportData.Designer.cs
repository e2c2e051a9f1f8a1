namespace WINAPP.Module.Win {
    partial class ImportData {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.singleChoiceActionImport = new DevExpress.ExpressApp.Actions.SingleChoiceAction(this.components);
            // 
            // singleChoiceActionImport
            // 
            this.singleChoiceActionImport.Caption = "Import Data";
            this.singleChoiceActionImport.ConfirmationMessage = null;
            this.singleChoiceActionImport.Id = "singleChoiceActionImport";
            this.singleChoiceActionImport.ImageName = "documentimport";
            this.singleChoiceActionImport.ItemType = DevExpress.ExpressApp.Actions.SingleChoiceActionItemType.ItemIsOperation;
            this.singleChoiceActionImport.Shortcut = null;
            this.singleChoiceActionImport.Tag = null;
            this.singleChoiceActionImport.TargetObjectsCriteria = null;
            this.singleChoiceActionImport.TargetViewId = null;
            this.singleChoiceActionImport.TargetViewNesting = DevExpress.ExpressApp.Nesting.Root;
            this.singleChoiceActionImport.TargetViewType = DevExpress.ExpressApp.ViewType.ListView;
            this.singleChoiceActionImport.ToolTip = "Import Data from Excel";
            this.singleChoiceActionImport.TypeOfView = typeof(DevExpress.ExpressApp.ListView);
            this.singleChoiceActionImport.Execute += new DevExpress.ExpressApp.Actions.SingleChoiceActionExecuteEventHandler(this.singleChoiceActionImport_Execute);
        }

        #endregion

        private DevExpress.ExpressApp.Actions.SingleChoiceAction singleChoiceActionImport;
        private DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionImportVehicle;
        private DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionImportDriver;
        private DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionImportMainCategory;
        private DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionImportCategory;
        private DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionImportSubCategory;
        private DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionImportMyCountry;
        private DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionImportProvince;
        private DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionImportCity;
        private DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionImportDistrict;
    }
}
