/*
 * Defines a persisted maintenance type, a lookup record under the Settings navigation group whose
 * primary key is a user-entered string. Its list view is edited inline, with new rows added at the
 * bottom. Before each save, OnSaving writes the current security user and local time into two
 * audit properties that the UI shows but does not let users edit.
 */
using System;
using DevExpress.Xpo;
using DevExpress.ExpressApp;
using DevExpress.Persistent.Base;
using System.ComponentModel;

namespace WINAPP.Module
{
    /// <summary>
    /// Same list-view model defaults as the other Settings lookups: inline editing, a bottom
    /// new-item row and no auto-filter row.
    /// </summary>
    [NavigationItem("Settings")]
    [CustomAttribute("DefaultListViewNewItemRowPosition", "Bottom")]
    [CustomAttribute("ImageName", "statusunknown")]
    [CustomAttribute("DefaultListViewShowAutoFilterRow", "False")]
    [DefaultClassOptions]
    [CustomAttribute("DefaultListViewAllowEdit", "True")]
    public class MaintenanceType : XPLiteObject
    {
        public MaintenanceType(Session session) : base(session) { }

        /// <summary>
        /// No key is generated, because the class derives from XPLiteObject; two records with the
        /// same ID cannot both be stored.
        /// </summary>
        string maintenanceTypeID;
        // This property is the primary key
        [Key]
        [VisibleInListView(true)]
        public string MaintenanceTypeID
        {
            get
            {
                return maintenanceTypeID;
            }
            set
            {
                SetPropertyValue<string>("MaintenanceTypeID", ref maintenanceTypeID, value);
            }
        }

        private string maintenanceTypeName;
        /// <summary>
        /// ImmediatePostData pushes each edit into the object as soon as the editor changes, rather
        /// than when focus leaves it.
        /// </summary>
        [ImmediatePostData]
        [VisibleInListView(true)]
        public string MaintenanceTypeName
        {
            get { return maintenanceTypeName; }
            set { SetPropertyValue("MaintenanceTypeName", ref maintenanceTypeName, value); }
        }


        private string description;
        [Size(SizeAttribute.Unlimited)]
        [VisibleInListView(false)]
        [ImmediatePostData]
        public string Description
        {
            get { return description; }
            set { SetPropertyValue("Description", ref description, value); }
        }


        [VisibleInListView(false)]
        [CustomAttribute("AllowEdit", "false")]
        public string LastUpdateUser
        {
            get { return lastUpdateUser; }
            set { SetPropertyValue("LastUpdateUser", ref lastUpdateUser, value); }
        }
        private string lastUpdateUser;

        [VisibleInListView(false)]
        [CustomAttribute("AllowEdit", "false")]
        public DateTime LastUpdateTime
        {
            get { return lastUpdateTime; }
            set { SetPropertyValue("LastUpdateTime", ref lastUpdateTime, value); }
        }
        private DateTime lastUpdateTime;
        /// <summary>
        /// Overwrites LastUpdateUser and LastUpdateTime on every save, new or changed. Until the
        /// first save, LastUpdateTime holds DateTime.MinValue.
        /// </summary>
        protected override void OnSaving()
        {
            base.OnSaving();
            lastUpdateUser = SecuritySystem.CurrentUser.ToString();
            lastUpdateTime = DateTime.Now;
        }
        public override void AfterConstruction()
        {
            base.AfterConstruction();
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            Reset();
        }
        private void Reset()
        {
        }
    }
}
