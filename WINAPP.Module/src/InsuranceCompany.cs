/*
 * Defines a persisted insurance company record, identified by a string key that the user types in
 * rather than by a generated id. It is listed under the Settings navigation group and edited
 * directly in the list. Name and description are freely editable. The last-update user and time
 * are read-only on screen and are stamped in OnSaving each time the object is saved.
 */
using System;
using DevExpress.Xpo;
using DevExpress.ExpressApp;
using DevExpress.Persistent.Base;
using System.ComponentModel;

namespace WINAPP.Module
{
    /// <summary>
    /// The model attributes make the list view editable in place, put the new-item row at the
    /// bottom and hide the auto-filter row.
    /// </summary>
    [NavigationItem("Settings")]
    
    [CustomAttribute("DefaultListViewShowAutoFilterRow", "False")]
    [DefaultClassOptions]
    [CustomAttribute("DefaultListViewAllowEdit", "True")]
    [CustomAttribute("DefaultListViewNewItemRowPosition", "Bottom")]
    [CustomAttribute("ImageName", "sitemap")]
    public class InsuranceCompany : XPLiteObject
    {
        public InsuranceCompany(Session session) : base(session) { }

        /// <summary>
        /// XPLiteObject adds no generated key, so this string is the object's only identity and
        /// must be filled in, and be unique, before commit.
        /// </summary>
        string insuranceCompanyID;
        // This property is the primary key
        [Key]
        [VisibleInListView(true)]
        public string InsuranceCompanyID
        {
            get
            {
                return insuranceCompanyID;
            }
            set
            {
                SetPropertyValue<string>("InsuranceCompanyID", ref insuranceCompanyID, value);
            }
        }

        private string insuranceCompanyName;
        [ImmediatePostData]
        [VisibleInListView(true)]
        public string InsuranceCompanyName
        {
            get { return insuranceCompanyName; }
            set { SetPropertyValue("InsuranceCompanyName", ref insuranceCompanyName, value); }
        }


        private string description;
        /// <summary>
        /// Unlimited size stores Description in a text column with no length cap; the name uses
        /// XPO's default string size.
        /// </summary>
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
        /// Runs while the session commits. The audit fields are assigned straight to their backing
        /// fields, so the stamp raises no property-change notification.
        /// </summary>
        protected override void OnSaving()
        {
            base.OnSaving();
            // Calls ToString on CurrentUser without a check, so a logged-on security user is
            // assumed; DateTime.Now records local time.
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
