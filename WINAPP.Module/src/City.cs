/*
 * Stores a city as a row keyed by its own CityCode string. Paired XPO associations link it up to
 * one Province and down to many District rows. Its class attributes list it under the Settings
 * navigation group, in a list view that can be edited inline and that puts the new-item row at the
 * bottom. Each save stamps LastUpdateUser and LastUpdateTime in OnSaving, and both of those
 * properties are read-only in the UI.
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
    
    
    public class City : XPLiteObject {
        string fCityCode;
        string fCityName;
        /// <summary>
        /// Pairs with District.City through the shared name City-Districts, so setting a district's
        /// City adds that district to this collection. GetCollection loads the related rows when
        /// the collection is first read.
        /// </summary>
        [Association("City-Districts", typeof(District))]
        public XPCollection Districts
        {
            get
            {
                return GetCollection("Districts");
            }
        }
        
        Province fProvince;
        string fDescription;
        string fLastUpdateUser;
        DateTime fLastUpdateTime;

        /// <summary>
        /// XPLiteObject supplies no key of its own, so this code is the table's primary key and
        /// must be unique across cities.
        /// </summary>
        [VisibleInListView(true)]
        [Key()]
        public string CityCode {
            get {
                return fCityCode;
            }
            set {
                SetPropertyValue<string>("CityCode", ref fCityCode, value);
            }
        }
        [ImmediatePostData]
        [VisibleInListView(true)]
        public string CityName {
            get {
                return fCityName;
            }
            set {
                SetPropertyValue<string>("CityName", ref fCityName, value);
            }
        }
        /// <summary>
        /// Pairs with the Province-Citys collection on Province. ImmediatePostData writes the
        /// chosen province to the object as soon as the editor value changes, not when focus
        /// leaves.
        /// </summary>
        [ImmediatePostData]
        [Association("Province-Citys", typeof(Province))]
        public Province Province {
            get {
                return fProvince;
            }
            set {
                SetPropertyValue<Province>("Province", ref fProvince, value);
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
        /// Set by OnSaving. AllowEdit false makes the editor read-only in the application model.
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
        /// Runs just before the row is written, so the stamp goes out in the same save. The fields
        /// are set directly instead of through SetPropertyValue, so no change notification is
        /// raised. A user must be logged on, because ToString is called on
        /// SecuritySystem.CurrentUser. DateTime.Now gives local time.
        /// </summary>
        protected override void OnSaving()
        {
            base.OnSaving();
            this.fLastUpdateUser = SecuritySystem.CurrentUser.ToString();
            this.fLastUpdateTime = DateTime.Now;
        }
        public City(Session session) : base(session) { }

        /// <summary>
        /// AfterConstruction runs only for newly created cities. OnLoaded runs only for cities read
        /// from storage, so Reset is reached only for loaded rows.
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
