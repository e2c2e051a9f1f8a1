/*
 * Records one maintenance job (name, date, part, type, fee and notes) against a vehicle, and keeps
 * the vehicle's cached maintenance total in step with it. When the vehicle is reassigned, the
 * previous vehicle's total is recomputed at once. Every save stamps the editing user and time,
 * then recomputes the current vehicle's total with change notifications. The class attributes
 * place the type under the Others navigation group, with a list view that is not edited in place
 * and has no auto filter row.
 */
using System;
using System.ComponentModel;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using DevExpress.Data.Filtering;
using DevExpress.Persistent.BaseImpl;
using DevExpress.Persistent.Base;
using DevExpress.ExpressApp;

namespace WINAPP.Module
{
    [DefaultClassOptions]
    [NavigationItem("Others")]
    [CustomAttribute("ImageName", "maintenancetime")]
    [CustomAttribute("DefaultListViewAllowEdit", "False")]
    [CustomAttribute("DefaultListViewNewItemRowPosition", "Top")]
    [CustomAttribute("DefaultListViewShowAutoFilterRow",
    "False")]
    public class Maintenance : BaseObject
    {
        private string maintenanceName;
        private DateTime maintenanceDate;
        private Vehicle vehicle;
        private Part part;
        private MaintenanceType maintenanceType;
        private double maintenanceFee;
        private string description;
        private string lastUpdateUser;
        private DateTime lastUpdateTime;

        public Maintenance(Session session)
            : base(session)
        {
        }

        [ImmediatePostData]
        [VisibleInListView(true)]
        public String MaintenanceName
        {
            get { return maintenanceName; }
            set { SetPropertyValue<string>("MaintenanceName", ref maintenanceName, value); }
        }
        [CustomAttribute("EditMask", "dd/MM/yyyy")]
        [ImmediatePostData]
        [VisibleInListView(true)]
        [CustomAttribute("DisplayFormat", "{0:dd-MMM-yyyy}")]
        public DateTime MaintenanceDate
        {
            get { return maintenanceDate; }
            set { SetPropertyValue<DateTime>("MaintenanceDate", ref maintenanceDate, value); }
        }

        /// <summary>
        /// Two-way link with Vehicle.Maintenances. Besides storing the reference, the setter
        /// refreshes the cached TotalMaintenanceFee on a vehicle.
        /// </summary>
        [Association("Vehicle-Maintenances", typeof(Vehicle))]
        [VisibleInListView(true)]
        [ImmediatePostData]
        public Vehicle Vehicle
        {
            get { return vehicle; }
            set
            {
                // The old reference is captured before SetPropertyValue overwrites the field, so
                // the vehicle that lost this record can still be told to recompute.
                Vehicle backupVehicle = vehicle;
                SetPropertyValue<Vehicle>("Vehicle", ref vehicle, value);
                // Skipped while XPO is loading or saving the object, and when the reference did
                // not change. Because the two values differ, at least one is non-null, so the ??
                // on the next line always yields a vehicle. If the record moves from vehicle A to
                // vehicle B, only A is recomputed here, and B's total is recomputed when this
                // record is saved. If there was no previous vehicle, the new one is recomputed
                // instead.
                if (!IsLoading && !IsSaving && backupVehicle != vehicle)
                {
                    backupVehicle = backupVehicle ?? vehicle;
                    backupVehicle.UpdateTotalMaintenanceFee(true);
                }
            }
        }
        [ImmediatePostData]
        [VisibleInListView(true)]
        public Part Part
        {
            get
            {
                return part;
            }
            set
            {
                SetPropertyValue("Part", ref part, value);
            }
        }
        [ImmediatePostData]
        [VisibleInListView(true)]
        public MaintenanceType MaintenanceType
        {
            get { return maintenanceType; }
            set { SetPropertyValue<MaintenanceType>("MaintenanceType", ref maintenanceType, value); }
        }
        /// <summary>
        /// Summed by Vehicle.UpdateTotalMaintenanceFee. Changing the fee alone does not refresh the
        /// vehicle total; that happens when this record is saved.
        /// </summary>
        [ImmediatePostData]
        [VisibleInListView(true)]
        public double MaintenanceFee
        {
            get { return maintenanceFee; }
            set { SetPropertyValue<double>("MaintenanceFee", ref maintenanceFee, value); }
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
        /// Filled in only by OnSaving, which writes the backing field directly. AllowEdit false
        /// keeps the field read-only in the UI.
        /// </summary>
        [VisibleInListView(false)]
        [CustomAttribute("AllowEdit", "false")]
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
        /// <summary>
        /// Runs before XPO writes the record. The audit values go straight into the backing fields
        /// and bypass SetPropertyValue, so no change notifications fire for them.
        /// SecuritySystem.CurrentUser must be set, because ToString is called on it without a
        /// check. The vehicle's total is then recomputed with change events, so an open vehicle
        /// view shows the new sum.
        /// </summary>
        protected override void OnSaving()
        {
            base.OnSaving();
            lastUpdateUser = SecuritySystem.CurrentUser.ToString();
            lastUpdateTime = DateTime.Now;
            if (Vehicle != null) Vehicle.UpdateTotalMaintenanceFee(true);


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
