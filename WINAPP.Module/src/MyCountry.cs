/*
 * Stores a country as a row keyed by CountryCode, with its provinces gathered through the
 * MyCountry-Provinces association. Its attributes place it in the Settings navigation group, in an
 * inline-editable list with the new-item row at the bottom. On each save, OnSaving records the
 * name of the logged-on user and the local time in two properties that the UI shows read-only.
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
    
    
    public class MyCountry : XPLiteObject {
        string fCountryCode;
        string fCountryName;
        /// <summary>
        /// Pairs with the Province end declared under the same name MyCountry-Provinces. Setting
        /// that reference on a Province adds it to this collection, which is loaded on first
        /// access.
        /// </summary>
        [Association("MyCountry-Provinces", typeof(Province))]
        public XPCollection Provinces
        {
            get
            {
                return GetCollection("Provinces");
            }
        }
        
        string fDescription;
        string fLastUpdateUser;
        DateTime fLastUpdateTime;

        /// <summary>
        /// The only key, because XPLiteObject generates none. Each country code must be distinct.
        /// </summary>
        [VisibleInListView(true)]
        [Key()]
        public string CountryCode {
            get {
                return fCountryCode;
            }
            set {
                SetPropertyValue<string>("CountryCode", ref fCountryCode, value);
            }
        }
        [VisibleInListView(true)]
        [ImmediatePostData]
        public string CountryName {
            get {
                return fCountryName;
            }
            set {
                SetPropertyValue<string>("CountryName", ref fCountryName, value);
            }
        }
        /// <summary>
        /// Unlimited size gives Description a large text column. VisibleInListView false hides it
        /// from the grid but keeps it in the detail view.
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
        /// Written only by OnSaving in this class. The editor is read-only through AllowEdit false.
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
        /// Runs before the write, so the audit values go out with the same save. Setting the fields
        /// directly avoids SetPropertyValue and its change notification. A logged-on user is
        /// needed, because ToString is called on SecuritySystem.CurrentUser.
        /// </summary>
        protected override void OnSaving()
        {
            base.OnSaving();
            this.fLastUpdateUser = SecuritySystem.CurrentUser.ToString();
            this.fLastUpdateTime = DateTime.Now;
        }
        public MyCountry(Session session) : base(session) { }

        /// <summary>
        /// AfterConstruction fires only for new countries. OnLoaded fires only after stored values
        /// are loaded and then calls Reset.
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
