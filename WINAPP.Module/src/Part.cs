/*
 * Part is a persisted spare-part record keyed by a user-assigned string. It is listed under
 * Settings in an inline-editable list with the new-item row at the bottom. It records price, stock
 * quantity and manufacturer. It links two-way to a Vendor through the Vendor-Parts association and
 * points one-way to a PartType. Each save writes the current user and the local time into the
 * read-only audit fields.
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
    public class Part : XPLiteObject
    {
        public Part(Session session)
            : base(session)
        {
        }

        #region 配件资料

        /// <summary>
        /// PartID is not generated, so it must be set, and unique, before the first save.
        /// </summary>
        string partID;
        [Key]
        [VisibleInListView(true)]
        public string PartID
        {
            get { return partID; }
            set { SetPropertyValue<string>("PartID", ref partID, value); }
        }

        string partName;
        [ImmediatePostData]
        [VisibleInListView(true)]
        public string PartName
        {
            get { return partName; }
            set { SetPropertyValue<string>("PartName", ref partName, value); }
        }

        /// <summary>
        /// Price is a double, so amounts are binary floating point: 0.1 plus 0.2 gives
        /// 0.30000000000000004, not 0.3.
        /// </summary>
        double price;
        [ImmediatePostData]
        [VisibleInListView(true)]
        public double Price
        {
            get { return price; }
            set { SetPropertyValue<double>("Price", ref price, value); }
        }

        string manufacturer;
        [ImmediatePostData]
        [VisibleInListView(true)]
        public string Manufacturer
        {
            get { return manufacturer; }
            set { SetPropertyValue<string>("Manufacturer", ref manufacturer, value); }
        }

        Vendor vendor;
        [ImmediatePostData]
        [VisibleInListView(true)]
        [Association("Vendor-Parts", typeof(Vendor))]
        public Vendor Vendor
        {
            get
            {
                return vendor;
            }
            set
            {
                // Setting Vendor also updates the other end of the Vendor-Parts association on the
                // Vendor side.
                SetPropertyValue<Vendor>("Vendor", ref vendor, value);
            }
        }

        /// <summary>
        /// This is a plain reference with no Association attribute, so no association pairing is
        /// declared from this side.
        /// </summary>
        PartType partType;
        [ImmediatePostData]
        [VisibleInListView(true)]
        public PartType PartType
        {
            get { return partType; }
            set { SetPropertyValue<PartType>("PartType", ref partType, value); }
        }

        int quantity;
        [ImmediatePostData]
        [VisibleInListView(true)]
        public int Quantity
        {
            get { return quantity; }
            set { SetPropertyValue("Quantity", ref quantity, value); }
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
        /// The audit values go straight into the backing fields, so no change events fire.
        /// SecuritySystem.CurrentUser must be non-null at save time, and DateTime.Now records local
        /// time, not UTC.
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
