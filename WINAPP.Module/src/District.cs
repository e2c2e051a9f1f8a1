/*
 * Stores a district as a row keyed by DistrictCode. The City-Districts association attaches it to
 * one City, and assigning City also updates that city's Districts collection. The class attributes
 * place it in the Settings navigation group, in an inline-editable list with its new-item row at
 * the bottom. On every save, OnSaving records the current user's name and the local time in two
 * read-only properties.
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
    
    
    public class District : XPLiteObject {
        string fDistrictCode;
        string fDistrictName;
        City fCity;
        string fDescription;
        string fLastUpdateUser;
        DateTime fLastUpdateTime;

        /// <summary>
        /// Primary key of the row, because XPLiteObject adds no generated key. Two districts with
        /// the same code cannot both be stored.
        /// </summary>
        [VisibleInListView(true)]
        [Key()]
        public string DistrictCode {
            get {
                return fDistrictCode;
            }
            set {
                SetPropertyValue<string>("DistrictCode", ref fDistrictCode, value);
            }
        }
        [ImmediatePostData]
        [VisibleInListView(true)]
        public string DistrictName {
            get {
                return fDistrictName;
            }
            set {
                SetPropertyValue<string>("DistrictName", ref fDistrictName, value);
            }
        }
        /// <summary>
        /// Other end of City.Districts. Both ends must keep the identical name City-Districts for
        /// XPO to treat them as one relationship. A null value leaves the district outside every
        /// city's collection.
        /// </summary>
        [ImmediatePostData]
        [Association("City-Districts", typeof(City))]
        public City City {
            get {
                return fCity;
            }
            set {
                SetPropertyValue<City>("City", ref fCity, value);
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
        /// Written by OnSaving on each save. The AllowEdit false attribute keeps the UI editor
        /// read-only.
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
        /// Executes before the data is sent to the database, so the stamped user and time are saved
        /// with the rest of the changes. Assigning the backing fields directly skips
        /// SetPropertyValue and its change notification. This depends on SecuritySystem.CurrentUser
        /// being set.
        /// </summary>
        protected override void OnSaving()
        {
            base.OnSaving();
            this.fLastUpdateUser = SecuritySystem.CurrentUser.ToString();
            this.fLastUpdateTime = DateTime.Now;
        }
        public District(Session session) : base(session) { }

        /// <summary>
        /// AfterConstruction is called only when a district is first created. OnLoaded is called
        /// only after stored values have been read, and it then calls Reset.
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
