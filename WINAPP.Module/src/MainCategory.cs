/*
 * Stores a top-level category as a row keyed by MainCategoryID. Through the MainCategory-Categorys
 * association it owns a collection of Category rows. Its attributes list it under Settings in an
 * inline-editable list that adds new rows at the bottom. Every save writes the current user's name
 * and the local time into two read-only audit properties.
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
    
    
    public class MainCategory : XPLiteObject {
        string fMainCategoryID;
        string fMainCategoryName;
        /// <summary>
        /// Matched by name to the Category side of the MainCategory-Categorys association. Both
        /// ends must use that exact string, and assigning the owner on a Category adds it here.
        /// </summary>
        [Association("MainCategory-Categorys", typeof(Category))]
        public XPCollection Categorys
        {
            get
            {
                return GetCollection("Categorys");
            }
        }
        
        string fDescription;
        string fLastUpdateUser;
        DateTime fLastUpdateTime;

        /// <summary>
        /// XPLiteObject has no built-in key, so this string is the primary key and must be unique.
        /// </summary>
        [VisibleInListView(true)]
        [Key()]
        public string MainCategoryID {
            get {
                return fMainCategoryID;
            }
            set {
                SetPropertyValue<string>("MainCategoryID", ref fMainCategoryID, value);
            }
        }
        [ImmediatePostData]
        [VisibleInListView(true)]
        public string MainCategoryName {
            get {
                return fMainCategoryName;
            }
            set {
                SetPropertyValue<string>("MainCategoryName", ref fMainCategoryName, value);
            }
        }
        /// <summary>
        /// Unlimited size maps to a large text column instead of the default bounded string length.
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
        /// Filled in by OnSaving. AllowEdit false makes the editor read-only.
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
        /// Called before the row is written, so the stamp is stored in that same save. The direct
        /// field assignments bypass SetPropertyValue, so no property-changed event fires for them.
        /// SecuritySystem.CurrentUser must be non-null, since ToString is called on it.
        /// </summary>
        protected override void OnSaving()
        {
            base.OnSaving();
            this.fLastUpdateUser = SecuritySystem.CurrentUser.ToString();
            this.fLastUpdateTime = DateTime.Now;
        }
        public MainCategory(Session session) : base(session) { }

        /// <summary>
        /// AfterConstruction runs for new objects only. OnLoaded runs only for objects read from
        /// the database, and then calls Reset.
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
