/*
 * Stores a vehicle status as a lookup row keyed by VehicleStatusID, with a name and description
 * and no associations declared here. Its attributes list it under Settings with the statusunknown
 * icon, in an inline-editable list whose new-item row is at the bottom. Each save records the
 * current user's name and the local time in two read-only properties.
 */
namespace WINAPP.Module {
    using System;
    using System.Drawing;
    using DevExpress.Xpo;
    using DevExpress.ExpressApp;
    using DevExpress.ExpressApp.DC;
    using DevExpress.Data.Filtering;
    using DevExpress.Persistent.Base;
    using DevExpress.Xpo.DB;
    using DevExpress.ExpressApp.Model;
    using System.ComponentModel;
    
    [DefaultClassOptions()]
    [CustomAttribute("DefaultListViewAllowEdit", "True")]
    [CustomAttribute("DefaultListViewNewItemRowPosition", "Bottom")] // Top, Bottom, None, UserPreferences
    [CustomAttribute("DefaultListViewShowAutoFilterRow", "False")]
    [CustomAttribute("ImageName", "statusunknown")]
    [NavigationItem("Settings")]
    
    
    public class VehicleStatus : XPLiteObject {
        string fVehicleStatusID;
        string fVehicleStatusName;
        string fDescription;
        string fLastUpdateUser;
        DateTime fLastUpdateTime;

        /// <summary>
        /// The table's primary key, because XPLiteObject adds no generated one. Status IDs must be
        /// unique.
        /// </summary>
        [VisibleInListView(true)]
        [Key()]
        public string VehicleStatusID {
            get {
                return fVehicleStatusID;
            }
            set {
                SetPropertyValue<string>("VehicleStatusID", ref fVehicleStatusID, value);
            }
        }
        /// <summary>
        /// ImmediatePostData pushes the typed name to the object at once, instead of waiting for
        /// the editor to lose focus.
        /// </summary>
        [ImmediatePostData]
        [VisibleInListView(true)]
        public string VehicleStatusName {
            get {
                return fVehicleStatusName;
            }
            set {
                SetPropertyValue<string>("VehicleStatusName", ref fVehicleStatusName, value);
            }
        }
        [Size(SizeAttribute.Unlimited)]
        [ImmediatePostData]
        [VisibleInListView(false)]
        public string Description {
            get {
                return fDescription;
            }
            set {
                SetPropertyValue<string>("Description", ref fDescription, value);
            }
        }
        /// <summary>
        /// Written by OnSaving. AllowEdit false keeps the editor read-only.
        /// </summary>
        [VisibleInListView(false)]
        [CustomAttribute("AllowEdit", "false")]
        public string LastUpdateUser {
            get {
                return fLastUpdateUser;
            }
            set {
                SetPropertyValue<string>("LastUpdateUser", ref fLastUpdateUser, value);
            }
        }
        [CustomAttribute("AllowEdit", "false")]
        [VisibleInListView(false)]
        public DateTime LastUpdateTime {
            get {
                return fLastUpdateTime;
            }
            set {
                SetPropertyValue("LastUpdateTime", ref fLastUpdateTime, value);
            }
        }
        /// <summary>
        /// Executes before the row is written, so the user and local time are stored in the same
        /// save. The direct field writes skip SetPropertyValue and its notification. ToString is
        /// called on SecuritySystem.CurrentUser, so a user must be logged on.
        /// </summary>
        protected override void OnSaving()
        {
            base.OnSaving();
            this.fLastUpdateUser = SecuritySystem.CurrentUser.ToString();
            this.fLastUpdateTime = DateTime.Now;
        }
        public VehicleStatus(Session session) : base(session) { }

        /// <summary>
        /// AfterConstruction runs only for new statuses. OnLoaded runs only after stored values are
        /// read and then calls Reset.
        /// </summary>
        public override void AfterConstruction() {
            base.AfterConstruction();
        }

        protected override void OnLoaded() {
            base.OnLoaded();

            Reset();
        }

        void Reset() {

        }
    }
}
