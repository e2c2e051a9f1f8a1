/*
 * Category is a persisted XPO object with a user-assigned string key. It is listed under Settings
 * in an inline-editable list view with the new-item row at the bottom. It is the middle level of a
 * category tree: a MainCategory holds many Categories, and each Category holds many SubCategory
 * objects. XPO associations keep both links two-way, and their names must match on each side.
 * Every save writes the current security user and the local time into two read-only audit fields.
 */
using System;
using DevExpress.Xpo;
using DevExpress.ExpressApp;
using DevExpress.Persistent.Base;

namespace WINAPP.Module
{
    [DefaultClassOptions]
    [NavigationItem("Settings")]
    [CustomAttribute("ImageName", "sitemap")]
    [CustomAttribute("DefaultListViewShowAutoFilterRow", "False")]
    [CustomAttribute("DefaultListViewNewItemRowPosition", "Bottom")]
    [CustomAttribute("DefaultListViewAllowEdit", "True")]
    public class Category : XPLiteObject
    {
        public Category(Session session)
            : base(session)
        {
        }

        #region 分类资料

        /// <summary>
        /// The string key is not generated, so CategoryID must be filled in before the first save,
        /// and a second Category with the same ID collides on the primary key.
        /// </summary>
        string categoryID;
        [Key]
        [VisibleInListView(true)]
        public string CategoryID
        {
            get { return categoryID; }
            set { SetPropertyValue<string>("CategoryID", ref categoryID, value); }
        }

        string categoryName;
        [ImmediatePostData]
        [VisibleInListView(true)]
        public string CategoryName
        {
            get { return categoryName; }
            set { SetPropertyValue<string>("CategoryName", ref categoryName, value); }
        }

        /// <summary>
        /// Returns the SubCategory objects whose Category property points here; the association
        /// name must equal the one on SubCategory.Category, or XPO cannot pair the two ends.
        /// </summary>
        [Association("Category-SubCategorys", typeof(SubCategory))]
        public XPCollection SubCategorys
        {
            get
            {
                return GetCollection("SubCategorys");
            }
        }

        MainCategory mainCategory;
        [ImmediatePostData]
        [Association("MainCategory-Categorys", typeof(MainCategory))]
        public MainCategory MainCategory
        {
            get
            {
                return mainCategory;
            }
            set
            {
                // SetPropertyValue raises the change notification and also updates the other end
                // of the MainCategory-Categorys association on the MainCategory side.
                SetPropertyValue<MainCategory>("MainCategory", ref mainCategory, value);
            }
        }

        string description;
        [ImmediatePostData]
        [Size(SizeAttribute.Unlimited)]
        [VisibleInListView(false)]
        public string Description
        {
            get { return description; }
            set { SetPropertyValue<string>("Description", ref description, value); }
        }

        string lastUpdateUser;
        [CustomAttribute("AllowEdit", "false")]
        [VisibleInListView(false)]
        public string LastUpdateUser
        {
            get
            {
                return lastUpdateUser;
            }
            set
            {
                SetPropertyValue<string>("LastUpdateUser", ref lastUpdateUser, value);
            }
        }

        DateTime lastUpdateTime;
        [CustomAttribute("AllowEdit", "false")]
        [VisibleInListView(false)]
        public DateTime LastUpdateTime
        {
            get
            {
                return lastUpdateTime;
            }
            set
            {
                SetPropertyValue<DateTime>("LastUpdateTime", ref lastUpdateTime, value);
            }
        }
        /// <summary>
        /// Writes the backing fields directly, so the audit values change without raising
        /// property-changed events; SecuritySystem.CurrentUser must not be null at save time, or
        /// the ToString call throws.
        /// </summary>
        protected override void OnSaving()
        {
            base.OnSaving();
            this.lastUpdateUser = SecuritySystem.CurrentUser.ToString();
            this.lastUpdateTime = DateTime.Now;
        }

        #endregion

        public override void AfterConstruction()
        {
            base.AfterConstruction();
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            Reset();
        }

        void Reset()
        {
        }
    }
}
