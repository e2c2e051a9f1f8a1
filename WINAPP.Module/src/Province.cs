/*
 * Defines a persisted province, keyed by a user-entered province code. It sits between two
 * associations: one country owns many provinces, and each province owns a collection of cities. It
 * is listed under Settings with inline editing. As in the other lookup classes, OnSaving stamps
 * the current user and local time into read-only audit properties on every save.
 */
using System;
using DevExpress.Xpo;
using DevExpress.ExpressApp;
using DevExpress.Persistent.Base;
using System.ComponentModel;

namespace WINAPP.Module
{
    [NavigationItem("Settings")]
    [CustomAttribute("DefaultListViewAllowEdit", "True")]
    [CustomAttribute("DefaultListViewShowAutoFilterRow", "False")]
    [CustomAttribute("DefaultListViewNewItemRowPosition", "Bottom")]
    [CustomAttribute("ImageName", "sitemap")]
    [DefaultClassOptions]
    public class Province : XPLiteObject
    {
        public Province(Session session) : base(session) { }

        /// <summary>
        /// The code is the primary key; with XPLiteObject nothing generates it, so it must be
        /// assigned, and be unique, before commit.
        /// </summary>
        string provinceCode;
        // This property is the primary key
        [Key]
        [VisibleInListView(true)]
        public string ProvinceCode
        {
            get
            {
                return provinceCode;
            }
            set
            {
                SetPropertyValue<string>("ProvinceCode", ref provinceCode, value);
            }
        }

        private string provinceName;
        [ImmediatePostData]
        [VisibleInListView(true)]
        public string ProvinceName
        {
            get { return provinceName; }
            set { SetPropertyValue("ProvinceName", ref provinceName, value); }
        }



        /// <summary>
        /// GetCollection looks up the association by the property name "Citys", so renaming the
        /// property without changing that string breaks the lookup. City must declare the matching
        /// "Province-Citys" reference end.
        /// </summary>
        [Association("Province-Citys", typeof(City))]
        public XPCollection Citys
        {
            get { return GetCollection("Citys"); }
        }

        /// <summary>
        /// This is the reference end of "MyCountry-Provinces". Setting it through SetPropertyValue
        /// lets XPO keep the country's Provinces collection in step.
        /// </summary>
        [Association("MyCountry-Provinces", typeof(MyCountry))]
        [ImmediatePostData]
        public MyCountry MyCountry
        {
            get { return myCountry; }
            set { SetPropertyValue("MyCountry", ref myCountry, value); }
        }
        MyCountry myCountry;

        private string description;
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
        /// Every save overwrites both audit fields directly. The user stamp takes
        /// SecuritySystem.CurrentUser's string form, so a logged-on user is required.
        /// </summary>
        protected override void OnSaving()
        {
            base.OnSaving();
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
