/*
 * Records one driving session: a Driver, a Vehicle, start and end dates and a number of hours.
 * Unlike the lookup classes it derives from BaseObject, which supplies its own Oid key. The list
 * view is read-only with the new-item row at the top, under the Others navigation group. Whenever
 * the Vehicle reference changes outside loading or saving, and again on every save, the affected
 * vehicle's four Update methods are called with true. Vehicle statistics therefore track changes
 * both when the link moves and when the record is saved.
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
    using DevExpress.Persistent.BaseImpl;
    using DevExpress.ExpressApp.Model;
    using System.ComponentModel;
    
    [DefaultClassOptions()]
    [CustomAttribute("DefaultListViewAllowEdit", "False")]
    [CustomAttribute("DefaultListViewNewItemRowPosition", "Top")] // Top, Bottom, None, UserPreferences
    [CustomAttribute("DefaultListViewShowAutoFilterRow", "False")]
    [CustomAttribute("ImageName", "project")]
    [NavigationItem("Others")]
    
    
    public class DrivingHistory : BaseObject {
        /// <summary>
        /// BaseObject supplies the Guid key, so none of these fields is the identity and duplicate
        /// values are allowed.
        /// </summary>
        string fDriverHistoryInfo;
        DateTime fDrivingStartDate;
        DateTime fDrivingEndDate;
        Vehicle fVehicle;
        Driver fDriver;
        double fDrivingHour;
        string fDescription;
        string fLastUpdateUser;
        DateTime fLastUpdateTime;

        [ImmediatePostData]
        [VisibleInListView(true)]
        public string DriverHistoryInfo {
            get {
                return fDriverHistoryInfo;
            }
            set {
                SetPropertyValue<string>("DriverHistoryInfo", ref fDriverHistoryInfo, value);
            }
        }
        /// <summary>
        /// DisplayFormat shows a two-digit day, an abbreviated month name and a four-digit year
        /// separated by dashes. EditMask makes input use day/month/year with slashes.
        /// </summary>
        [ImmediatePostData]
        [CustomAttribute("DisplayFormat", "{0:dd-MMM-yyyy}")]
        [CustomAttribute("EditMask", "dd/MM/yyyy")]
        [VisibleInListView(true)]
        public DateTime DrivingStartDate {
            get {
                return fDrivingStartDate;
            }
            set {
                SetPropertyValue("DrivingStartDate", ref fDrivingStartDate, value);
            }
        }
        [ImmediatePostData]
        [CustomAttribute("DisplayFormat", "{0:dd-MMM-yyyy}")]
        [CustomAttribute("EditMask", "dd/MM/yyyy")]
        [VisibleInListView(true)]
        public DateTime DrivingEndDate {
            get {
                return fDrivingEndDate;
            }
            set {
                SetPropertyValue("DrivingEndDate", ref fDrivingEndDate, value);
            }
        }
        /// <summary>
        /// Other end of the Vehicle-DrivingHistorys collection on Vehicle.
        /// </summary>
        [ImmediatePostData]
        [Association("Vehicle-DrivingHistorys", typeof(Vehicle))]
        public Vehicle Vehicle {
            get {
                return fVehicle;
            }
            set {
                // The previous reference is saved before SetPropertyValue overwrites fVehicle,
                // because it is needed to decide which vehicle to refresh.
                Vehicle oldVehicle = fVehicle;
                SetPropertyValue<Vehicle>("Vehicle", ref fVehicle, value);
                // IsLoading skips the refresh while XPO fills the object from storage. IsSaving
                // skips it during a save, when OnSaving does the refresh instead. The inequality
                // check means both references can never be null inside the block.
                if (!IsLoading && !IsSaving && oldVehicle != fVehicle) {
                    // Picks the vehicle to refresh. Null to V1 refreshes V1. V1 to null refreshes
                    // V1. V1 to V2 refreshes only V1 here, and V2 is refreshed by OnSaving when
                    // the record is saved.
                    Vehicle objectToUpdate = oldVehicle ?? fVehicle;
                    objectToUpdate.UpdateLastDrivingStartDate(true);
                    objectToUpdate.UpdateLastDrivingEndDate(true);
                    objectToUpdate.UpdateLastDriver(true);
                    objectToUpdate.UpdateTotalDrivingHour(true);
                }
            }
        }
        /// <summary>
        /// A plain reference with no Association attribute, so Driver gets no collection of its
        /// histories from this property.
        /// </summary>
        [VisibleInListView(true)]
        [ImmediatePostData]
        public Driver Driver {
            get {
                return fDriver;
            }
            set {
                SetPropertyValue<Driver>("Driver", ref fDriver, value);
            }
        }
        [ImmediatePostData]
        [VisibleInListView(true)]
        public double DrivingHour {
            get {
                return fDrivingHour;
            }
            set {
                SetPropertyValue<double>("DrivingHour", ref fDrivingHour, value);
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
        /// Stamps the user and local time directly into the fields, skipping SetPropertyValue. It
        /// then calls the linked vehicle's four Update methods, which happens on every save,
        /// including saves where only Description changed. Nothing is called when Vehicle is null.
        /// A logged-on user is required, because ToString is called on SecuritySystem.CurrentUser.
        /// </summary>
        protected override void OnSaving()
        {
            base.OnSaving();
            this.fLastUpdateUser = SecuritySystem.CurrentUser.ToString();
            this.fLastUpdateTime = DateTime.Now;
            if (this.Vehicle != null)
            {
                this.Vehicle.UpdateLastDrivingStartDate(true);
                this.Vehicle.UpdateLastDrivingEndDate(true);
                this.Vehicle.UpdateLastDriver(true);
                this.Vehicle.UpdateTotalDrivingHour(true);
            }
        }
        public DrivingHistory(Session session) : base(session) { }

        /// <summary>
        /// AfterConstruction runs only for new records. OnLoaded runs after stored values are read
        /// and then calls Reset.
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
