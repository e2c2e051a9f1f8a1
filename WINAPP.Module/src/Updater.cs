/*
 * Runs after XAF updates the database schema and brings the security data to a fixed state. It
 * makes sure an administrator user and two roles, Administrators and Users, exist. It deletes
 * every stored permission of both roles and writes the permission set below again. It then links
 * the administrator to Administrators and saves. Because the permissions are rebuilt on each run,
 * changes made to these two roles elsewhere do not survive an update.
 */
using System;
using DevExpress.Xpo;
using DevExpress.ExpressApp;
using DevExpress.Persistent.Base;
using DevExpress.Persistent.BaseImpl;
using DevExpress.ExpressApp.Updating;
using DevExpress.ExpressApp.Security;
using DevExpress.ExpressApp.Reports;
using DevExpress.Xpo.DB;
using DevExpress.ExpressApp.Utils;
using DevExpress.Data.Filtering;

namespace WINAPP.Module {
    public class Updater : ModuleUpdater {
        public Updater(Session session, Version currentDBVersion) :
            base(session, currentDBVersion) {
        }
        public override void UpdateDatabaseAfterUpdateSchema() {
            base.UpdateDatabaseAfterUpdateSchema();
            User administratorUser = Session.FindObject<User>(new BinaryOperator("UserName", "administrator"));
            // Only a newly created administrator gets a password; an existing one keeps whatever
            // password it already has.
            if (administratorUser == null) {
                administratorUser = new User(Session);
                administratorUser.UserName = "administrator";
                administratorUser.FirstName = "administrator";
                // Set a password if the standard authentication type is used
                administratorUser.SetPassword("000000");
            }
            // If a role with the Administrators name doesn't exist in the database, create this role
            Role defaultRole = Session.FindObject<Role>(new BinaryOperator("Name", "Administrators"));
            if (defaultRole == null) {
                defaultRole = new Role(Session);
                defaultRole.Name = "Administrators";
            }
            Role userRole = Session.FindObject<Role>(new BinaryOperator("Name","Users"));
            if (userRole == null) {
                userRole = new Role(Session);
                userRole.Name = "Users";
            }
            // Always deletes index 0; the loop ends only because each Session.Delete takes the
            // permission out of the role's PersistentPermissions collection.
            while (defaultRole.PersistentPermissions.Count > 0) {
                Session.Delete(defaultRole.PersistentPermissions[0]);
            }
            while (userRole.PersistentPermissions.Count > 0) {
                Session.Delete(userRole.PersistentPermissions[0]);
            }
            // Administrators get every object access on all types plus permission to edit the
            // application model.
            defaultRole.AddPermission(new ObjectAccessPermission(typeof(System.Object), ObjectAccess.Create | ObjectAccess.Delete | ObjectAccess.Navigate | ObjectAccess.Read | ObjectAccess.Write));
            defaultRole.AddPermission(new EditModelPermission(ModelAccessModifier.Allow));
            defaultRole.Save();

            // Users start from full access to every object, and narrower denies then adjust it.
            // Delete is removed everywhere. User records stay viewable but cannot be written,
            // created or deleted. Role is blocked for every access, and model editing is denied.
            userRole.AddPermission(new EditModelPermission(ModelAccessModifier.Deny));
            userRole.AddPermission(new ObjectAccessPermission(typeof(System.Object), ObjectAccess.Create | ObjectAccess.Delete | ObjectAccess.Navigate | ObjectAccess.Read | ObjectAccess.Write));
            userRole.AddPermission(new ObjectAccessPermission(typeof(System.Object), ObjectAccess.Delete, ObjectAccessModifier.Deny));
            userRole.AddPermission(new ObjectAccessPermission(typeof(User), ObjectAccess.Navigate, ObjectAccessModifier.Allow));
            userRole.AddPermission(new ObjectAccessPermission(typeof(User), ObjectAccess.Write | ObjectAccess.Create | ObjectAccess.Delete, ObjectAccessModifier.Deny));
            userRole.AddPermission(new ObjectAccessPermission(typeof(Role), ObjectAccess.Navigate | ObjectAccess.Read | ObjectAccess.Write | ObjectAccess.Create | ObjectAccess.Delete, ObjectAccessModifier.Deny));
            userRole.Save();

            // Associate our users with a role we've created
            administratorUser.Roles.Add(defaultRole);
            // Save them to the database
            administratorUser.Save();
        }
        //This method demonstrates how to add a default report into the database
        private void CreateReport(string reportName)
        {
            // Creates the report only when none with this name exists, so repeated calls add no
            // duplicates. For a reportName of "Drivers", the layout is read from the embedded
            // resource WINAPP.Module.EmbeddedReports.Drivers.repx.
            ReportData defaultReportData = Session.FindObject<ReportData>(new BinaryOperator("Name", reportName));
            if (defaultReportData == null)
            {
                defaultReportData = new ReportData(Session);
                XafReport report = new XafReport();
                report.ReportName = reportName;
                // The report gets its own ObjectSpace over a fresh UnitOfWork on the same data
                // layer as the updater's Session.
                report.ObjectSpace = new ObjectSpace(new UnitOfWork(Session.DataLayer), XafTypesInfo.Instance);
                report.LoadLayout(GetType().Assembly.GetManifestResourceStream("WINAPP.Module.EmbeddedReports." + reportName + ".repx"));
                defaultReportData.SaveXtraReport(report);
                defaultReportData.Save();
            }
        }
    }
}
