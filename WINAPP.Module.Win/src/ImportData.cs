/*
 * Adds an Import Data drop-down to root list views and runs the import chosen from it, after a
 * role check. The designer part creates the action, and the constructor then fills it with nine
 * items. Their captions are the only link to behavior: the Execute handler switches on the
 * selected caption both to pick the import method and to build the role name that SecurityPass
 * looks for among the current user's roles. Renaming a caption therefore means changing the
 * matching case label and the roles granted to users.
 */
using System;
using System.ComponentModel;
using DevExpress.ExpressApp;
using DevExpress.ExpressApp.Actions;
using DevExpress.Xpo;
using DevExpress.Persistent.BaseImpl;


namespace WINAPP.Module.Win {
    public partial class ImportData : ViewController {
        /// <summary>
        /// InitializeComponent must run first because it creates components and
        /// singleChoiceActionImport, which RegisterActions and every Items.Add below depend on.
        /// </summary>
        public ImportData() {
            InitializeComponent();
            RegisterActions(components);


            //choiceActionImportVehicle
            this.choiceActionImportVehicle = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            // The Execute handler matches this caption exactly, and it also becomes part of the
            // role name IMPORT:Vehicle, so it must stay in step with both.
            this.choiceActionImportVehicle.Caption = "Vehicle";
            this.choiceActionImportVehicle.ImageName = "car";
            this.singleChoiceActionImport.Items.Add(this.choiceActionImportVehicle);


            //choiceActionImportDriver
            this.choiceActionImportDriver = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            this.choiceActionImportDriver.Caption = "Driver";
            this.choiceActionImportDriver.ImageName = "people";
            this.singleChoiceActionImport.Items.Add(this.choiceActionImportDriver);

            //choiceActionImportMainCategory
            this.choiceActionImportMainCategory = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            // Spaces in a caption carry into the role name, so this item needs a role named
            // exactly IMPORT:Main Category.
            this.choiceActionImportMainCategory.Caption = "Main Category";
            this.choiceActionImportMainCategory.ImageName = "editprofile";
            this.singleChoiceActionImport.Items.Add(this.choiceActionImportMainCategory);
            
            //choiceActionImportCategory
            this.choiceActionImportCategory = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            this.choiceActionImportCategory.Caption = "Category";
            this.choiceActionImportCategory.ImageName = "editprofile";
            this.singleChoiceActionImport.Items.Add(this.choiceActionImportCategory);

            //choiceActionImportSubCategory
            this.choiceActionImportSubCategory = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            this.choiceActionImportSubCategory.Caption = "Sub Category";
            this.choiceActionImportSubCategory.ImageName = "editprofile";
            this.singleChoiceActionImport.Items.Add(this.choiceActionImportSubCategory);

            //choiceActionImportMyCountry
            this.choiceActionImportMyCountry = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            this.choiceActionImportMyCountry.Caption = "Country";
            this.choiceActionImportMyCountry.ImageName = "sitemap";
            this.singleChoiceActionImport.Items.Add(this.choiceActionImportMyCountry);

            //choiceActionImportProvince
            this.choiceActionImportProvince = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            this.choiceActionImportProvince.Caption = "Province";
            this.choiceActionImportProvince.ImageName = "sitemap";
            this.singleChoiceActionImport.Items.Add(this.choiceActionImportProvince);

            //choiceActionImportCity
            this.choiceActionImportCity = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            this.choiceActionImportCity.Caption = "City";
            this.choiceActionImportCity.ImageName = "sitemap";
            this.singleChoiceActionImport.Items.Add(this.choiceActionImportCity);

            //choiceActionImportDistrict
            this.choiceActionImportDistrict = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            this.choiceActionImportDistrict.Caption = "District";
            this.choiceActionImportDistrict.ImageName = "sitemap";
            this.singleChoiceActionImport.Items.Add(this.choiceActionImportDistrict);
        }

        /// <summary>
        /// The permission check comes before the switch, so a user without the role sees only the
        /// denial message and no import method runs.
        /// </summary>
        private void singleChoiceActionImport_Execute(object sender, SingleChoiceActionExecuteEventArgs e) {
            if (SecurityPass(e.SelectedChoiceActionItem.Caption)) {
                // A caption with no case label falls to default and does nothing, even after
                // passing the check.
                switch (e.SelectedChoiceActionItem.Caption) {
                    case "Vehicle":
                        ImportVehicle(e);
                        break;
                    case "Driver":
                        ImportDriver(e);
                        break;
                    case "Main Category":
                        ImportMainCategory(e);
                        break;
                    case "Category":
                        ImportCategory(e);
                        break;
                    case "Sub Category":
                        ImportSubCategory(e);
                        break;
                    case "Country":
                        ImportMyCountry(e);
                        break;
                    case "Province":
                        ImportProvince(e);
                        break;
                    case "City":
                        ImportCity(e);
                        break;
                    case "District":
                        ImportDistrict(e);
                        break;
                    default:
                        break;
                }
            } else {
                System.Windows.Forms.MessageBox.Show("You do not have permission to access this function.");
            }

        }

        /// <summary>
        /// Returns true on the first role named IMPORT: plus the caption, or named Administrators.
        /// CompareTo is case-sensitive, so a role named import:Vehicle would not match. The current
        /// user must be a User, because the cast throws otherwise.
        /// </summary>
        private bool SecurityPass(string importName) {
            foreach (Role myRole in ((User)SecuritySystem.CurrentUser).Roles) {
                if (myRole.Name.CompareTo("IMPORT:" + importName) == 0 || myRole.Name.CompareTo("Administrators") == 0) {
                    return true;
                }
            }
            // Reached when no role matched, including when the user has no roles at all.
            return false;
        }
    }
}
