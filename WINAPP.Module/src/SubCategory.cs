/*
 * SubCategory is the lowest level of the category tree: a persisted record keyed by a
 * user-assigned string. It is listed under Settings in an inline-editable list with the new-item
 * row at the bottom. Its Category property is the many side of the Category-SubCategorys
 * association, so setting it adds the object to that Category's SubCategorys collection. Every
 * save writes the current user and the local time into the audit fields.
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
    public class SubCategory : XPLiteObject
    {
        public SubCategory(Session session)
            : base(session)
        {
        }

        #region 分类资料

        /// <summary>
        /// SubCategoryID is not generated, so it must be set, and unique, before the first save.
        /// </summary>
        string subCategoryID;
        [Key]
        [VisibleInListView(true)]
        public string SubCategoryID
        {
            get { return subCategoryID; }
            set { SetPropertyValue<string>("SubCategoryID", ref subCategoryID, value); }
        }

        string subCategoryName;
        [ImmediatePostData]
        [VisibleInListView(true)]
        public string SubCategoryName
        {
            get { return subCategoryName; }
            set { SetPropertyValue<string>("SubCategoryName", ref subCategoryName, value); }
        }

        /// <summary>
        /// The association name and target type must match Category.SubCategorys exactly; a null
        /// Category leaves the subcategory in no category's collection.
        /// </summary>
        Category category;
        [ImmediatePostData]
        [Association("Category-SubCategorys", typeof(Category))]
        public Category Category
        {
            get
            {
                return category;
            }
            set
            {
                SetPropertyValue<Category>("Category", ref category, value);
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
        /// Writes the audit fields directly on each save, so no change events fire; the current
        /// user must exist, or the ToString call throws.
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

        /// <summary>
        /// OnLoaded calls the empty Reset, so loading changes nothing beyond what the base class
        /// does.
        /// </summary>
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
