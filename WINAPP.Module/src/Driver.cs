/*
 * Driver is a persisted contact record for a driver, keyed by a user-assigned string. It appears
 * under Main with a filter row and a read-only list whose new-item row is at the top. Its address
 * runs down a four-level lookup chain: MyCountry, Province, City, District. Each level's lookup
 * list is limited to the children of the level above, and changing an upper level clears any lower
 * choice that no longer belongs to it. A photo is stored as an image column, and each save writes
 * the current user and time into the audit fields.
 */
using System;
using DevExpress.Xpo;
using DevExpress.ExpressApp;
using DevExpress.Persistent.Base;
using System.Drawing;
namespace WINAPP.Module
{
    [DefaultClassOptions]
    [NavigationItem("Main")]
    [CustomAttribute("ImageName", "people")]
    [CustomAttribute("DefaultListViewShowAutoFilterRow", "True")]
    [CustomAttribute("DefaultListViewNewItemRowPosition", "Top")]
    [CustomAttribute("DefaultListViewAllowEdit", "False")]
    public class Driver : XPLiteObject
    {
        public Driver(Session session)
            : base(session)
        {
        }

        #region 司机资料

        /// <summary>
        /// DriverID is not generated, so it must be set before the first save and must differ from
        /// every other driver's ID.
        /// </summary>
        string driverID;
        [Key]
        [VisibleInListView(true)]
        public string DriverID
        {
            get { return driverID; }
            set { SetPropertyValue<string>("DriverID", ref driverID, value); }
        }

        string driverName;
        [ImmediatePostData]
        [VisibleInListView(true)]
        public string DriverName
        {
            get { return driverName; }
            set { SetPropertyValue<string>("DriverName", ref driverName, value); }
        }

        /// <summary>
        /// Shown as day, abbreviated month and year, e.g. 05-Mar-1980, but typed as day/month/year,
        /// e.g. 05/03/1980; a birthday that was never set holds DateTime.MinValue.
        /// </summary>
        DateTime birthday;
        [VisibleInListView(false)]
        [ImmediatePostData]
        [CustomAttribute("DisplayFormat", "{0:dd-MMM-yyyy}")]
        [CustomAttribute("EditMask", "dd/MM/yyyy")]
        public DateTime Birthday
        {
            get { return birthday; }
            set { SetPropertyValue("Birthday", ref birthday, value); }
        }

        SexEnum sex;
        [ImmediatePostData]
        public SexEnum Sex
        {
            get { return sex; }
            set { SetPropertyValue<SexEnum>("Sex", ref sex, value); }
        }


        string eMail;
        [ImmediatePostData]
        [VisibleInListView(true)]
        public string EMail
        {
            get { return eMail; }
            set { SetPropertyValue<string>("EMail", ref eMail, value); }
        }

        string company;
        [ImmediatePostData]
        [VisibleInListView(false)]
        public string Company
        {
            get { return company; }
            set { SetPropertyValue<string>("Company", ref company, value); }
        }

        string title;
        [ImmediatePostData]
        [VisibleInListView(false)]
        public string Title
        {
            get { return title; }
            set { SetPropertyValue<string>("Title", ref title, value); }
        }

        string department;
        [ImmediatePostData]
        [VisibleInListView(false)]
        public string Department
        {
            get { return department; }
            set { SetPropertyValue<string>("Department", ref department, value); }
        }

        string address1;
        [ImmediatePostData]
        [VisibleInListView(false)]
        public string Address1
        {
            get { return address1; }
            set { SetPropertyValue<string>("Address1", ref address1, value); }
        }

        string address2;
        [ImmediatePostData]
        [VisibleInListView(false)]
        public string Address2
        {
            get { return address2; }
            set { SetPropertyValue<string>("Address2", ref address2, value); }
        }

        string address3;
        [ImmediatePostData]
        [VisibleInListView(false)]
        public string Address3
        {
            get { return address3; }
            set { SetPropertyValue<string>("Address3", ref address3, value); }
        }

        MyCountry myCountry;
        [ImmediatePostData]
        [VisibleInListView(false)]
        public MyCountry MyCountry
        {
            get { return myCountry; }
            set
            {
                SetPropertyValue<MyCountry>("MyCountry", ref myCountry, value);
                // The cascade is skipped while IsLoading is true, so values read from the database
                // are kept as stored. Example: a driver is in country A, province P of A, and city
                // C. Choosing country B finds that P.MyCountry is A, not B, so Province is set to
                // null. That setter then finds C.Province is P, not null, and clears City, whose
                // setter clears District in the same way.
                if (!IsLoading)
                    if (this.Province != null)
                        if (this.Province.MyCountry != value)
                        {
                            this.Province = null;
                            // Raises a change notification for Province so the editor shows the
                            // cleared value.
                            this.OnChanged("Province");
                        }

            }
        }

        /// <summary>
        /// With no country chosen, SelectAll mode offers every province instead of an empty list;
        /// otherwise the choices come from MyCountry.Provinces.
        /// </summary>
        Province province;
        [ImmediatePostData]
        [DataSourceProperty("MyCountry.Provinces", DataSourcePropertyIsNullMode.SelectAll)]
        [VisibleInListView(false)]
        public Province Province
        {
            get { return province; }
            set
            {
                SetPropertyValue<Province>("Province", ref province, value);
                // This is the same check one level down. A City whose Province differs from the
                // new value is cleared, including when the new value is null. That assignment runs
                // City's own setter, which in turn clears District.
                if (!IsLoading)
                    if (this.City != null)
                        if (this.City.Province != value)
                        {
                            this.City = null;
                            this.OnChanged("City");
                        }
            }
        }

        /// <summary>
        /// Lookup choices come from Province.Citys, or every city when Province is null.
        /// </summary>
        City city;
        [ImmediatePostData]
        [DataSourceProperty("Province.Citys", DataSourcePropertyIsNullMode.SelectAll)]
        [VisibleInListView(false)]
        public City City
        {
            get { return city; }
            set
            {
                SetPropertyValue<City>("City", ref city, value);
                if (!IsLoading)
                    if (this.District != null)
                        if (this.District.City != value)
                        {
                            this.District = null;
                            this.OnChanged("District");
                        }

            }
        }

        /// <summary>
        /// District is the bottom of the chain, so its setter clears nothing below it.
        /// </summary>
        District district;
        [ImmediatePostData]
        [DataSourceProperty("City.Districts", DataSourcePropertyIsNullMode.SelectAll)]
        [VisibleInListView(false)]
        public District District
        {
            get { return district; }
            set { SetPropertyValue<District>("District", ref district, value); }
        }

        string officePhone;
        [ImmediatePostData]
        [VisibleInListView(false)]
        public string OfficePhone
        {
            get { return officePhone; }
            set { SetPropertyValue<string>("OfficePhone", ref officePhone, value); }
        }

        string mobilePhone;
        [ImmediatePostData]
        [VisibleInListView(true)]
        public string MobilePhone
        {
            get { return mobilePhone; }
            set { SetPropertyValue<string>("MobilePhone", ref mobilePhone, value); }
        }


        string officeFax;
        [ImmediatePostData]
        [VisibleInListView(false)]
        public string OfficeFax
        {
            get { return officeFax; }
            set { SetPropertyValue<string>("OfficeFax", ref officeFax, value); }
        }

        /// <summary>
        /// ImageValueConverter turns the Image into stored data and back, the unlimited size keeps
        /// the column large enough to hold it, and the list view draws the picture 60 pixels high.
        /// </summary>
        Image contactPhoto;
        [ValueConverter(typeof(DevExpress.Xpo.Metadata.ImageValueConverter))]
        [Size(SizeAttribute.Unlimited)]
        [ImageEditor(ListViewImageEditorMode = ImageEditorMode.PictureEdit, DetailViewImageEditorMode = ImageEditorMode.PictureEdit, ListViewImageEditorCustomHeight = 60)]
         public Image ContactPhoto
        {
            get
            {
                return contactPhoto;
            }
            set
            {
                SetPropertyValue("ContactPhoto", ref contactPhoto, value);
            }
        }

        string description;
        [Size(SizeAttribute.Unlimited)]
        [ImmediatePostData]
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
        /// Runs as the object is saved and writes the audit values to the backing fields directly,
        /// so no change events fire; CurrentUser must not be null at that point, or ToString
        /// throws.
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
        /// Reset is empty, so a loaded Driver is left exactly as it was read.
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
