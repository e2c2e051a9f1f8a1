namespace WINAPP.Module.Win {
    partial class Support {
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
            this.singleChoiceActionSupport = new DevExpress.ExpressApp.Actions.SingleChoiceAction(this.components);
            this.singleChoiceActionSupport.Caption = "Support";
            this.singleChoiceActionSupport.ConfirmationMessage = null;
            this.singleChoiceActionSupport.EmptyItemsBehavior = DevExpress.ExpressApp.Actions.EmptyItemsBehavior.None;
            this.singleChoiceActionSupport.Id = "singleChoiceActionSupport";
            this.singleChoiceActionSupport.ImageName = "dialogquestion";
            this.singleChoiceActionSupport.ItemType = DevExpress.ExpressApp.Actions.SingleChoiceActionItemType.ItemIsOperation;
            this.singleChoiceActionSupport.Shortcut = null;
            this.singleChoiceActionSupport.Tag = null;
            this.singleChoiceActionSupport.TargetObjectsCriteria = null;
            this.singleChoiceActionSupport.TargetViewId = null;
            this.singleChoiceActionSupport.TargetViewNesting = DevExpress.ExpressApp.Nesting.Root;
            this.singleChoiceActionSupport.ToolTip = "MelnoVel Support";
            this.singleChoiceActionSupport.TypeOfView = null;
            this.singleChoiceActionSupport.Execute += new DevExpress.ExpressApp.Actions.SingleChoiceActionExecuteEventHandler(this.singleChoiceActionSupport_Execute);
        }

        #endregion

        private DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionHomePage;
        private DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionDocsPage;
        private DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionStorePage;
        private DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionCustomerPage;
        private DevExpress.ExpressApp.Actions.ChoiceActionItem choiceActionAbout;
        private DevExpress.ExpressApp.Actions.SingleChoiceAction singleChoiceActionSupport;

    }
}
