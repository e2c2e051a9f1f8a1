/*
 * Stores a vehicle with its identity, registration, insurance and category data. It owns its
 * maintenance, odometer, driving-history and attachment records, and caches summary values derived
 * from those child collections. Each summary (last odometer reading and date, last driving start
 * and end, last driver, total maintenance fee, total driving hours) is a persisted private field
 * paired with a read-only property and an Update method. After loading, Reset puts every summary
 * field back to a not-computed marker; the getter rebuilds it from the collection on first read
 * outside loading and saving, and OnSaving rebuilds all of them so the stored columns match the
 * children. A static editor-state rule makes five identity fields read-only in the detail view for
 * users holding one role.
 */
using System;  
using DevExpress.Xpo;  
using System.ComponentModel; 
using DevExpress.Persistent.Base;
using DevExpress.Data.Filtering;
using WINAPP.Module;
using System.Reflection;
using DevExpress.ExpressApp;
using DevExpress.ExpressApp.ConditionalEditorState;
using DevExpress.Persistent.BaseImpl;
using System.Drawing;

namespace WINAPP.Module
{
    [NavigationItem("Main")]
    [DefaultClassOptions]
    [CustomAttribute("ImageName", "car")]
    [CustomAttribute("DefaultListViewAllowEdit", "False")]
    [CustomAttribute("DefaultListViewNewItemRowPosition", "Top")]
    [CustomAttribute("DefaultListViewShowAutoFilterRow", 
    "True")]
    public class Vehicle : XPLiteObject
    {
        private string vehicleID;
        private string vehicleName;
        private string vIN;
        private string make;
        private string model;
        private string color;
        private string plateNo;
        private DateTime renewalDate;
        private string engine;
        private string transmission;
        private string tireSize;
        private InsuranceCompany insuranceCompany;
        private string insuranceNo;
        private double premiumAmount;
        private DateTime dueDate;
        private MainCategory mainCategory;
        private Category category;
        private SubCategory subCategory;
        private VehicleStatus vehicleStatus;
        private Image vehiclePhoto;
        private string description;
        private string lastUpdateUser;
        private DateTime lastUpdateTime;

        public Vehicle(Session session)
            : base(session)
        {
        }
        /// <summary>
        /// Primary key, entered as text rather than generated.
        /// </summary>
        [Key]
        [VisibleInListView(true)]
        public String VehicleID
        {
            get { return vehicleID; }
            set { SetPropertyValue<string>("VehicleID", ref vehicleID, value); }
        }

        [VisibleInListView(true)]
        [ImmediatePostData]
        public String VehicleName
        {
            get { return vehicleName; }
            set { SetPropertyValue<string>("VehicleName", ref vehicleName, value); }
        }
        [VisibleInListView(true)]
        [ImmediatePostData]
        public String VIN
        {
            get { return vIN; }
            set { SetPropertyValue<string>("VIN", ref vIN, value); }
        }

        [ImmediatePostData]
        [VisibleInListView(false)]
        public String Make
        {
            get { return make; }
            set { SetPropertyValue<string>("Make", ref make, value); }
        }

        [ImmediatePostData]
        [VisibleInListView(false)]
        public String Model
        {
            get { return model; }
            set { SetPropertyValue<string>("Model", ref model, value); }
        }
        [ImmediatePostData]
        [VisibleInListView(false)]
        public String Color
        {
            get { return color; }
            set { SetPropertyValue<string>("Color", ref color, value); }
        }
        [ImmediatePostData]
        [VisibleInListView(false)]
        public String PlateNo
        {
            get { return plateNo; }
            set { SetPropertyValue<string>("PlateNo", ref plateNo, value); }
        }

        [CustomAttribute("EditMask", "dd/MM/yyyy")]
        [VisibleInListView(false)]
        [ImmediatePostData]
        [CustomAttribute("DisplayFormat", "{0:dd-MMM-yyyy}")]
        public DateTime RenewalDate
        {
            get { return renewalDate; }
            set { SetPropertyValue<DateTime>("RenewalDate", ref renewalDate, value); }
        }
        [VisibleInListView(false)]
        [ImmediatePostData]
        public String Engine
        {
            get { return engine; }
            set { SetPropertyValue<string>("Engine", ref engine, value); }
        }
        [ImmediatePostData]
        [VisibleInListView(false)]
        public String Transmission
        {
            get { return transmission; }
            set { SetPropertyValue<string>("Transmission", ref transmission, value); }
        }
        [ImmediatePostData]
        [VisibleInListView(false)]
        public String TireSize
        {
            get { return tireSize; }
            set { SetPropertyValue<string>("TireSize", ref tireSize, value); }
        }
        [VisibleInListView(false)]
        [ImmediatePostData]
        public InsuranceCompany InsuranceCompany
        {
            get { return insuranceCompany; }
            set { SetPropertyValue<InsuranceCompany>("InsuranceCompany", ref insuranceCompany, value); }
        }
        [ImmediatePostData]
        [VisibleInListView(false)]
        public String InsuranceNo
        {
            get { return insuranceNo; }
            set { SetPropertyValue<string>("InsuranceNo", ref insuranceNo, value); }
        }
        [VisibleInListView(false)]
        [ImmediatePostData]
        public double PremiumAmount
        {
            get { return premiumAmount; }
            set { SetPropertyValue<double>("PremiumAmount", ref premiumAmount, value); }
        }
        [VisibleInListView(false)]
        [CustomAttribute("EditMask", "dd/MM/yyyy")]
        [ImmediatePostData]
        [CustomAttribute("DisplayFormat", "{0:dd-MMM-yyyy}")]
        public DateTime DueDate
        {
            get { return dueDate; }
            set { SetPropertyValue<DateTime>("DueDate", ref dueDate, value); }
        }
        [ImmediatePostData]
        [VisibleInListView(false)]
        public MainCategory MainCategory
        {
            get { return mainCategory; }
            // Keeps the three-level category chain consistent. When the chosen Category does not
            // belong to the new MainCategory, it is cleared, and clearing it runs the Category
            // setter, which clears SubCategory as well. Example: switching MainCategory from M1 to
            // M2 while Category belongs to M1 sets both Category and SubCategory to null. If
            // Category already belongs to M2, both are kept.
            set
            {
                SetPropertyValue("MainCategory", ref mainCategory, value);
                if (Category != null && Category.MainCategory != value)
                {
                    Category = null;
                    OnChanged("Category");
                }

            }
        }

        /// <summary>
        /// The lookup offers only the categories of the selected MainCategory. With no MainCategory
        /// selected, SelectAll lists every category. ImmediatePostData posts the value at once, so
        /// the dependent SubCategory lookup refreshes.
        /// </summary>
        [DataSourceProperty("MainCategory.Categorys", DataSourcePropertyIsNullMode.SelectAll)]
        [ImmediatePostData]
        [VisibleInListView(false)]
        public Category Category
        {
            get { return category; }
            set
            {
                SetPropertyValue("Category", ref category, value);
                // Same rule one level down: a SubCategory whose Category differs from the new
                // value is cleared. Setting Category to null therefore clears any non-null
                // SubCategory.
                if (SubCategory != null && SubCategory.Category != value)
                {
                    SubCategory = null;
                    OnChanged("SubCategory");
                }
            }
        }
        [VisibleInListView(false)]
        [ImmediatePostData]
        [DataSourceProperty("Category.SubCategorys", DataSourcePropertyIsNullMode.SelectAll)]
        public SubCategory SubCategory
        {
            get
            {
                return subCategory;
            }
            set
            {
                SetPropertyValue("SubCategory", ref subCategory, value);
            }
        }
        [VisibleInListView(false)]
        [ImmediatePostData]
        public VehicleStatus VehicleStatus
        {
            get { return vehicleStatus; }
            set { SetPropertyValue<VehicleStatus>("VehicleStatus", ref vehicleStatus, value); }
        }
        /// <summary>
        /// Aggregated makes these maintenance records part of the vehicle, deleted with it.
        /// Maintenance.Vehicle is the other end, and UpdateTotalMaintenanceFee sums this
        /// collection.
        /// </summary>
        [Association("Vehicle-Maintenances", typeof(Maintenance))]
        [Aggregated]
        public XPCollection Maintenances
        {
            get { return GetCollection("Maintenances"); }
        }
        /// <summary>
        /// Scanned by UpdateLastOdometer and UpdateLastOdometerDate to find the newest reading.
        /// </summary>
        [Association("Vehicle-Odometers ", typeof(Odometer))]
        [Aggregated]
        public XPCollection Odometers
        {
            get { return GetCollection("Odometers"); }
        }
        /// <summary>
        /// Scanned by the driving-date, last-driver and driving-hour Update methods.
        /// </summary>
        [Association("Vehicle-DrivingHistorys", typeof(DrivingHistory))]
        [Aggregated]

        public XPCollection DrivingHistorys
        {

            get
            {
                return GetCollection("DrivingHistorys");
            }
        }
        /// <summary>
        /// ImageValueConverter converts the Image to and from a stored byte form, and Size
        /// Unlimited gives that column unbounded length.
        /// </summary>
        [ImageEditor(ListViewImageEditorCustomHeight = 60,
        DetailViewImageEditorMode = ImageEditorMode.PictureEdit,
        ListViewImageEditorMode = ImageEditorMode.PictureEdit)]
        [Size(SizeAttribute.Unlimited)]
        [ValueConverter(typeof(DevExpress.Xpo.Metadata.ImageValueConverter))]
        public Image VehiclePhoto
        {
            get
            {
                return vehiclePhoto;
            }
            set
            {
                SetPropertyValue("VehiclePhoto", ref vehiclePhoto, value);
            }
        }
        /// <summary>
        /// Typed collection paired with VehicleAttachment.Vehicle under the same association name.
        /// Aggregated, so attachments are deleted with the vehicle.
        /// </summary>
        [Association("Vehicle-VehicleAttachment", typeof(VehicleAttachment))]
        [Aggregated]
        public XPCollection<VehicleAttachment> FileAttachment
        {
            get
            {
                return GetCollection<VehicleAttachment>("FileAttachment");
            }
        }
        [Size(SizeAttribute.Unlimited)]
        [ImmediatePostData]
        [VisibleInListView(false)]
        public String Description
        {
            get { return description; }
            set { SetPropertyValue<string>("Description", ref description, value); }
        }
        /// <summary>
        /// Audit field written only by OnSaving through the backing field, and read-only in the UI.
        /// </summary>
        [CustomAttribute("AllowEdit", "false")]
        [VisibleInListView(false)]
        public String LastUpdateUser
        {
            get
            {
                return lastUpdateUser;
            }
            set
            {
                SetPropertyValue<String>("LastUpdateUser", ref lastUpdateUser, value);
            }
        }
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
        #region odometer/date/driver//last maintenance fee//last maintenance date//total maintenance fee/ total driving hour
        /// <summary>
        /// Cached value of the newest odometer reading, stored in the LastOdometer column. Null
        /// means it has not been computed since the object was loaded.
        /// </summary>
        [Persistent("LastOdometer")]
        private Double? lastOdometer = null;
        /// <summary>
        /// PersistentAlias maps the property to the stored field, so criteria and sorting on
        /// LastOdometer work even though the property has no setter.
        /// </summary>
        [PersistentAlias("lastOdometer")]
        [VisibleInListView(false)]
        public Double? LastOdometer
        {
            get
            {
                // Computed lazily on the first read while nothing is cached. During XPO loading or
                // saving, the getter returns the cached value without scanning.
                if (!IsLoading && !IsSaving && !lastOdometer.HasValue)
                {

                    UpdateLastOdometer(false);
                }
                if (!lastOdometer.HasValue) { lastOdometer = null; }
                return lastOdometer;
            }
        }
        /// <summary>
        /// Scans every Odometer and keeps the value of the record with the latest OdometerDate.
        /// Ties keep the first record met, because the comparison is strict. Example: readings (day
        /// 1, 100), (day 5, 250) and (day 3, 200) give 250. With no records the result is 0, not
        /// null. Passing true raises a change notification with the old and new values; the save
        /// path passes false.
        /// </summary>
        public void UpdateLastOdometer(bool forceChangeEvents)
        {
            // Starts at MinValue so that any real odometer date wins the first comparison.
            DateTime? tempLastOdometerDate = DateTime.MinValue;


            Double? backupLastOdometer = lastOdometer;
            double tempLastOdometer = 0;
            foreach (Odometer record in Odometers)
            {
                if (record.OdometerDate > tempLastOdometerDate)
                {
                    tempLastOdometer = record.OdometerValue;
                    tempLastOdometerDate = record.OdometerDate;

                }
            }
            lastOdometer = tempLastOdometer;

            if (forceChangeEvents)
            {
                OnChanged("LastOdometer", backupLastOdometer, lastOdometer);
            }

        }

        /// <summary>
        /// DateTime.MaxValue is the not-computed marker for this field; it is set here and by
        /// Reset.
        /// </summary>
        [Persistent("LastOdometerDate")]
        private DateTime? lastOdometerDate = DateTime.MaxValue;
        [PersistentAlias("lastOdometerDate")]
        [VisibleInListView(false)]
        public DateTime? LastOdometerDate
        {
            get
            {
                // Recomputes only while the marker is present and the object is not being loaded
                // or saved.
                if (!IsLoading && !IsSaving && lastOdometerDate == DateTime.MaxValue)
                {

                    UpdateLastOdometerDate(false);
                }
                // The marker is replaced by null, so a vehicle with no odometer records shows an
                // empty date. Because the field then no longer holds the marker, later reads skip
                // the rescan until the next load.
                if (lastOdometerDate == DateTime.MaxValue) { lastOdometerDate = null; }
                return lastOdometerDate;
            }
        }
        /// <summary>
        /// Finds the latest OdometerDate among the readings, using the same selection as
        /// UpdateLastOdometer. With no records the field stays at MaxValue; that is the value
        /// OnSaving stores, and the getter turns it into null on read.
        /// </summary>
        public void UpdateLastOdometerDate(bool forceChangeEvents)
        {
            DateTime? tempLastOdometerDate = DateTime.MinValue;


            DateTime? backupLastOdometerDate = lastOdometerDate;
            DateTime newLastOdometerDate = DateTime.MaxValue;
            foreach (Odometer record in Odometers)
            {
                if (record.OdometerDate > tempLastOdometerDate)
                {
                    newLastOdometerDate = record.OdometerDate;
                    tempLastOdometerDate = record.OdometerDate;

                }
            }
            lastOdometerDate = newLastOdometerDate;

            if (forceChangeEvents)
            {
                OnChanged("LastOdometerDate", backupLastOdometerDate, lastOdometerDate);
            }

        }

        [Persistent("LastDrivingStartDate")]
        private DateTime? lastDrivingStartDate = DateTime.MaxValue;
        [PersistentAlias("lastDrivingStartDate")]
        [VisibleInListView(false)]
        public DateTime? LastDrivingStartDate
        {
            get
            {
                if (!IsLoading && !IsSaving && lastDrivingStartDate == DateTime.MaxValue)
                {

                    UpdateLastDrivingStartDate(false);
                }
                if (lastDrivingStartDate == DateTime.MaxValue) { lastDrivingStartDate = null; }
                return lastDrivingStartDate;
            }
        }
        /// <summary>
        /// Latest DrivingStartDate over all driving histories. An empty collection leaves MaxValue,
        /// which the getter shows as null.
        /// </summary>
        public void UpdateLastDrivingStartDate(bool forceChangeEvents)
        {
            DateTime? tempLastDrivingStartDate = DateTime.MinValue;


            DateTime? backupLastDrivingStartDate = lastDrivingStartDate;
            DateTime newLastDrivingStartDate = DateTime.MaxValue;
            foreach (DrivingHistory record in DrivingHistorys)
            {
                if (record.DrivingStartDate > tempLastDrivingStartDate)
                {
                    newLastDrivingStartDate = record.DrivingStartDate;
                    tempLastDrivingStartDate = record.DrivingStartDate;

                }
            }
            lastDrivingStartDate = newLastDrivingStartDate;

            if (forceChangeEvents)
            {
                OnChanged("LastDrivingStartDate", backupLastDrivingStartDate, lastDrivingStartDate);
            }

        }

        [Persistent("LastDrivingEndDate")]
        private DateTime? lastDrivingEndDate = DateTime.MaxValue;
        [PersistentAlias("lastDrivingEndDate")]
        [VisibleInListView(false)]
        public DateTime? LastDrivingEndDate
        {
            get
            {
                if (!IsLoading && !IsSaving && lastDrivingEndDate == DateTime.MaxValue)
                {

                    UpdateLastDrivingEndDate(false);
                }
                if (lastDrivingEndDate == DateTime.MaxValue) { lastDrivingEndDate = null; }
                return lastDrivingEndDate;
            }
        }
        /// <summary>
        /// Latest DrivingEndDate, scanned independently of the start dates, so it can come from a
        /// different record than LastDrivingStartDate. Example: trips (start day 1, end day 9) and
        /// (start day 4, end day 5) give start day 4 but end day 9.
        /// </summary>
        public void UpdateLastDrivingEndDate(bool forceChangeEvents)
        {
            DateTime? tempLastDrivingEndDate = DateTime.MinValue;


            DateTime? backupLastDrivingEndDate = lastDrivingEndDate;
            DateTime newLastDrivingEndDate = DateTime.MaxValue;
            foreach (DrivingHistory record in DrivingHistorys)
            {
                if (record.DrivingEndDate > tempLastDrivingEndDate)
                {
                    newLastDrivingEndDate = record.DrivingEndDate;
                    tempLastDrivingEndDate = record.DrivingEndDate;

                }
            }
            lastDrivingEndDate = newLastDrivingEndDate;

            if (forceChangeEvents)
            {
                OnChanged("LastDrivingEndDate", backupLastDrivingEndDate, lastDrivingEndDate);
            }

        }

        /// <summary>
        /// An empty string marks the cached driver name as not yet computed; Reset restores this
        /// marker.
        /// </summary>
        [Persistent("LastDriver")]
        private string lastDriver = "";
        [PersistentAlias("lastDriver")]
        [VisibleInListView(false)]
        public string LastDriver
        {
            get
            {
                if (!IsLoading && !IsSaving && lastDriver == "")
                {

                    UpdateLastDriver(false);
                }
                // The marker becomes null, so a vehicle without driving history shows no driver
                // and later reads skip the rescan.
                if (lastDriver == "") { lastDriver = null; }
                return lastDriver;
            }
        }
        /// <summary>
        /// Takes the driver name from the record with the latest DrivingStartDate, picked the same
        /// way as in UpdateLastDrivingStartDate. Every record that becomes the running latest must
        /// have a Driver, because DriverName is read without a null check. With no records the
        /// marker stays, and the getter returns null.
        /// </summary>
        public void UpdateLastDriver(bool forceChangeEvents)
        {
            DateTime? tempLastDrivingStartDate = DateTime.MinValue;


            string backupLastDriver = lastDriver;
            string tempLastDriver = "";
            foreach (DrivingHistory record in DrivingHistorys)
            {

                if (record.DrivingStartDate > tempLastDrivingStartDate)
                {
                    tempLastDriver = record.Driver.DriverName;
                    tempLastDrivingStartDate = record.DrivingStartDate;

                }

            }
            lastDriver = tempLastDriver;

            if (forceChangeEvents)
            {
                OnChanged("LastDriver", backupLastDriver, lastDriver);
            }

        }


        /// <summary>
        /// Cached sum of maintenance fees; null means not computed since loading.
        /// </summary>
        [Persistent("TotalMaintenanceFee")]
        private Double? totalMaintenanceFee = null;
        [PersistentAlias("totalMaintenanceFee")]
        [VisibleInListView(false)]
        public Double? TotalMaintenanceFee
        {
            get
            {
                if (!IsLoading && !IsSaving && !totalMaintenanceFee.HasValue)
                {

                    UpdateTotalMaintenanceFee(false);
                }
                if (!totalMaintenanceFee.HasValue) { totalMaintenanceFee = null; }
                return totalMaintenanceFee;
            }
        }
        /// <summary>
        /// Adds up MaintenanceFee over every maintenance record. Example: fees 120 and 80.5 give
        /// 200.5, and no records give 0. Maintenance calls this with true, so open views see the
        /// new total.
        /// </summary>
        public void UpdateTotalMaintenanceFee(bool forceChangeEvents)
        {
            Double? backupTotalMaintenanceFee = totalMaintenanceFee;
            double tempTotalMaintenanceFee = 0;
            foreach (Maintenance record in Maintenances)
            {
                tempTotalMaintenanceFee = tempTotalMaintenanceFee + record.MaintenanceFee;

            }
            totalMaintenanceFee = tempTotalMaintenanceFee;

            if (forceChangeEvents)
            {
                OnChanged("TotalMaintenanceFee", backupTotalMaintenanceFee, totalMaintenanceFee);
            }

        }

        /// <summary>
        /// Cached sum of driving hours, using the same null marker as the fee total.
        /// </summary>
        [Persistent("TotalDrivingHour")]
        private Double? totalDrivingHour = null;
        [PersistentAlias("totalDrivingHour")]
        [VisibleInListView(false)]
        public Double? TotalDrivingHour
        {
            get
            {
                if (!IsLoading && !IsSaving && !totalDrivingHour.HasValue)
                {

                    UpdateTotalDrivingHour(false);
                }
                if (!totalDrivingHour.HasValue) { totalDrivingHour = null; }
                return totalDrivingHour;
            }
        }
        /// <summary>
        /// Adds up DrivingHour over every driving history. Example: 2.5 and 4 give 6.5, and an
        /// empty collection gives 0.
        /// </summary>
        public void UpdateTotalDrivingHour(bool forceChangeEvents)
        {
            Double? backupTotalDrivingHour = totalDrivingHour;
            double tempTotalDrivingHour = 0;
            foreach (DrivingHistory record in DrivingHistorys)
            {
                tempTotalDrivingHour = tempTotalDrivingHour + record.DrivingHour;

            }
            totalDrivingHour = tempTotalDrivingHour;

            if (forceChangeEvents)
            {
                OnChanged("TotalDrivingHour", backupTotalDrivingHour, totalDrivingHour);
            }

        }
        #endregion

        #region Edit Permission
        /// <summary>
        /// Editor-state rule for the VIN, Make, Model, Color and PlateNo editors in detail views.
        /// The returned Disabled state applies only when active is true. active becomes true when
        /// the current user, which must be a User, holds a role whose name compares equal to
        /// user_vehicle. Those users see the five fields read-only, and everyone else can edit
        /// them.
        /// </summary>
        [EditorStateRule("MyRuleVehicle", "VIN,Make,Model,Color,PlateNo",
          ViewType.DetailView)]
        public static EditorState MyRuleVehicle(out Boolean active)
        {
            active = false; // initially don't apply business rule
            foreach (Role r in ((User)SecuritySystem.CurrentUser).Roles)
            {
                if (r.Name.CompareTo("user_vehicle") == 0)
                {
                    active = true; // apply the rule
                }
            }

            return EditorState.Disabled;

        }
        #endregion
        #region on save
        /// <summary>
        /// Stamps the audit fields through their backing fields, then recomputes every cached
        /// summary without notifications, so the persisted columns reflect the child collections at
        /// save time. SecuritySystem.CurrentUser must be set, since ToString is called on it.
        /// </summary>
        protected override void OnSaving()
        {
            base.OnSaving();
            lastUpdateUser = SecuritySystem.CurrentUser.ToString();
            lastUpdateTime = DateTime.Now;
            UpdateLastOdometer(false);
            UpdateLastOdometerDate(false);
            UpdateLastDrivingStartDate(false);
            UpdateLastDrivingEndDate(false);
            UpdateLastDriver(false);
            UpdateTotalMaintenanceFee(false);
            UpdateTotalDrivingHour(false);





        }
        #endregion
        public override void AfterConstruction()
        {
            base.AfterConstruction();

        }
        /// <summary>
        /// Reset runs after XPO has filled the fields from the database. It discards the stored
        /// summaries, so the getters recompute them from the current children.
        /// </summary>
        protected override void OnLoaded()
        {
            base.OnLoaded();
            Reset();
        }
        /// <summary>
        /// Each marker here must match the check in its getter: null for the numeric summaries,
        /// MaxValue for the dates, and an empty string for the driver.
        /// </summary>
        private void Reset()
        {
            lastOdometer = null;
            lastOdometerDate = DateTime.MaxValue;
            lastDrivingStartDate = DateTime.MaxValue;
            lastDrivingEndDate = DateTime.MaxValue;
            lastDriver = "";
            totalMaintenanceFee = null;
            totalDrivingHour = null;



        }
    }
}
