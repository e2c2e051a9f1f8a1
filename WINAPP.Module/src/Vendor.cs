/*
 * Stores a vendor as a row keyed by VendorID, linked through the Vendor-Parts association to the
 * Part rows it supplies. Its attributes list it under Settings in an inline-editable list that
 * adds new rows at the bottom. Every save stamps the current user's name and the local time into
 * two read-only audit properties.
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
    
    [DefaultClassOptions()]
    [CustomAttribute("DefaultListViewAllowEdit", "True")]
    [CustomAttribute("DefaultListViewNewItemRowPosition", "Bottom")] // Top, Bottom, None, UserPreferences
    [CustomAttribute("DefaultListViewShowAutoFilterRow", "False")]
    [CustomAttribute("ImageName", "sitemap")]
    [NavigationItem("Settings")]
    
    
    public class Vendor : XPLiteObject {
        string fVendorID;
        string fVendorName;

        /// <summary>
        /// Matched with the Part end declared under the same name Vendor-Parts. Assigning a part's
        /// vendor adds the part here, and GetCollection loads the rows on first access.
        /// </summary>
        [Association("Vendor-Parts", typeof(Part))]
        public XPCollection Parts
        {
            get
            {
                return GetCollection("Parts");
            }
        }
        
        string fDescription;
        string fLastUpdateUser;
        DateTime fLastUpdateTime;

        /// <summary>
        /// Primary key, since XPLiteObject supplies none. Each vendor ID must be unique.
        /// </summary>
        [VisibleInListView(true)]
        [Key()]
        public string VendorID {
            get {
                return fVendorID;
            }
            set {
                SetPropertyValue<string>("VendorID", ref fVendorID, value);
            }
        }
        [ImmediatePostData]
        [VisibleInListView(true)]
        public string VendorName {
            get {
                return fVendorName;
            }
            set {
                SetPropertyValue<string>("VendorName", ref fVendorName, value);
            }
        }
        /// <summary>
        /// Unlimited size maps Description to a large text column. It is hidden in the list view
        /// but shown in the detail view.
        /// </summary>
        [Size(SizeAttribute.Unlimited)]
        [VisibleInListView(false)]
        [ImmediatePostData]
        public string Description {
            get {
                return fDescription;
            }
            set {
                SetPropertyValue<string>("Description", ref fDescription, value);
            }
        }
        /// <summary>
        /// Filled by OnSaving. AllowEdit false makes the editor read-only.
        /// </summary>
        [CustomAttribute("AllowEdit", "false")]
        [VisibleInListView(false)]
        public string LastUpdateUser {
            get {
                return fLastUpdateUser;
            }
            set {
                SetPropertyValue<string>("LastUpdateUser", ref fLastUpdateUser, value);
            }
        }
        [VisibleInListView(false)]
        [CustomAttribute("AllowEdit", "false")]
        public DateTime LastUpdateTime {
            get {
                return fLastUpdateTime;
            }
            set {
                SetPropertyValue("LastUpdateTime", ref fLastUpdateTime, value);
            }
        }
        
        /// <summary>
        /// Called before the row is written, so the audit values are part of the same save.
        /// Assigning the fields directly bypasses SetPropertyValue, so no change notification is
        /// raised. SecuritySystem.CurrentUser must be set, because ToString is called on it.
        /// </summary>
        protected override void OnSaving()
        {
            base.OnSaving();
            this.fLastUpdateUser = SecuritySystem.CurrentUser.ToString();
            this.fLastUpdateTime = DateTime.Now;
        }
        
        public Vendor(Session session) : base(session) { }

        /// <summary>
        /// AfterConstruction runs only for new vendors. OnLoaded runs only for vendors read from
        /// storage and then calls Reset.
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
