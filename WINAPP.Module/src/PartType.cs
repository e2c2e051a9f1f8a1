/*
 * Stores a part type as a standalone lookup row keyed by PartTypeID, with a name and a free-text
 * description, and no associations to other classes. Its attributes list it under Settings in an
 * inline-editable list whose new-item row is at the bottom. Each save stamps the current user's
 * name and the local time into two read-only audit properties.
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
    [CustomAttribute("ImageName", "sitemap")]
    [NavigationItem("Settings")]
    
    
    public class PartType : XPLiteObject {
        string fPartTypeID;
        string fPartTypeName;
        string fDescription;
        string fLastUpdateUser;
        DateTime fLastUpdateTime;

        /// <summary>
        /// XPLiteObject provides no key, so this ID is the primary key and two part types cannot
        /// share it.
        /// </summary>
        [VisibleInListView(true)]
        [Key()]
        public string PartTypeID {
            get {
                return fPartTypeID;
            }
            set {
                SetPropertyValue<string>("PartTypeID", ref fPartTypeID, value);
            }
        }
        /// <summary>
        /// ImmediatePostData sends each edit to the object as soon as the editor value changes.
        /// </summary>
        [ImmediatePostData]
        [VisibleInListView(true)]
        public string PartTypeName {
            get {
                return fPartTypeName;
            }
            set {
                SetPropertyValue<string>("PartTypeName", ref fPartTypeName, value);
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
        /// Assigned in OnSaving. The AllowEdit false attribute makes the UI editor read-only.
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
        /// Runs before the row is written, so the stamp is saved along with the other changes. The
        /// fields are set without SetPropertyValue, so no change event is raised.
        /// SecuritySystem.CurrentUser must be set, since ToString is called on it.
        /// </summary>
        protected override void OnSaving()
        {
            base.OnSaving();
            this.fLastUpdateUser = SecuritySystem.CurrentUser.ToString();
            this.fLastUpdateTime = DateTime.Now;
        }
        public PartType(Session session) : base(session) { }

        /// <summary>
        /// AfterConstruction runs only for new part types. OnLoaded runs only for loaded ones and
        /// then calls Reset.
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
