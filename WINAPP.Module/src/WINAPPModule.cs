/*
 * Declares the application's XAF module. Creating it registers the system module and the business
 * class library customization module as required modules, and disposing it also disposes its
 * component container.
 */
using System.ComponentModel;
using DevExpress.ExpressApp;
using DevExpress.ExpressApp.Actions;

namespace WINAPP.Module
{
    public sealed class WINAPPModule : ModuleBase
    {
        private System.ComponentModel.IContainer components;
        public WINAPPModule()
        {
            InitializeComponent();
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.RequiredModuleTypes.Add(typeof(DevExpress.ExpressApp.SystemModule.SystemModule));
            this.RequiredModuleTypes.Add(typeof(DevExpress.ExpressApp.Objects.BusinessClassLibraryCustomizationModule));
        }
        
    }
}
