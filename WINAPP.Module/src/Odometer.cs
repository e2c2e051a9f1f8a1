/*
 * Records an odometer reading, which has a date and a numeric value, and links it to a Vehicle.
 * Unlike the lookup classes it derives from BaseObject, so XPO supplies a generated key. Each
 * change that affects a vehicle makes that vehicle recompute its latest odometer value and date.
 * The Vehicle setter refreshes the vehicle the reading left, or the first vehicle it joins.
 * OnSaving refreshes whichever vehicle the reading belongs to at commit.
 */
using System;
using DevExpress.Xpo;
using DevExpress.ExpressApp;
using DevExpress.Persistent.Base;
using DevExpress.Persistent.BaseImpl;
using System.ComponentModel;

namespace WINAPP.Module
{
    /// <summary>
    /// The list is read-only in place, with new rows placed at the top, so readings are entered
    /// through the detail view.
    /// </summary>
    [DefaultClassOptions]
    [NavigationItem("Others")]

    [CustomAttribute("DefaultListViewNewItemRowPosition", "Top")]
    [CustomAttribute("ImageName", "applicationsutilities")]
    [CustomAttribute("DefaultListViewShowAutoFilterRow", "False")]
    [CustomAttribute("DefaultListViewAllowEdit", "False")]

    public class Odometer : BaseObject
    {
        public Odometer(Session session) : base(session) { }

        private string name;
        [ImmediatePostData]
        [VisibleInListView(true)]
        public string Name
        {
            get { return name; }
            set { SetPropertyValue("Name", ref name, value); }
        }

        /// <summary>
        /// The date is displayed as day, abbreviated month name and four-digit year separated by
        /// dashes, but typed as day/month/year. For example, the fifth of March shows as 05-Mar-…
        /// and is entered as 05/03/….
        /// </summary>
        [ImmediatePostData]
        [VisibleInListView(true)]
        [CustomAttribute("DisplayFormat", "{0:dd-MMM-yyyy}")]
        [CustomAttribute("EditMask", "dd/MM/yyyy")]
        public DateTime OdometerDate
        {
            get { return odometerDate; }
            set { SetPropertyValue("OdometerDate", ref odometerDate, value);}
        }
        
        private DateTime odometerDate;

        [VisibleInListView(true)]
        [ImmediatePostData]
        public double OdometerValue
        {
            get { return odometerValue; }
            set { SetPropertyValue("OdometerValue", ref odometerValue, value); }
        }
        
        private double odometerValue;
        
        /// <summary>
        /// The association name must match the one on Vehicle's collection exactly as written,
        /// trailing space included, or XPO cannot pair the two ends.
        /// </summary>
        [Association("Vehicle-Odometers ", typeof(Vehicle))]
        [ImmediatePostData]
        public Vehicle Vehicle
        {
            get { return vehicle; }
            set
            {
                // The previous vehicle is captured before the assignment so it can be refreshed
                // after the reading moves away.
                Vehicle oldVehicle = vehicle;
                SetPropertyValue("Vehicle", ref vehicle, value);
                // The refresh is skipped while the object is being loaded or saved, and when the
                // value did not change.
                if (!IsLoading && !IsSaving && oldVehicle != vehicle)
                {
                    // When the reading had no vehicle, the new one is refreshed instead; at this
                    // point it cannot be null, because the values differ. When moving from vehicle
                    // A to vehicle B, only A is refreshed here, and B is refreshed in OnSaving.
                    oldVehicle = oldVehicle ?? vehicle;
                    oldVehicle.UpdateLastOdometer(true);
                    oldVehicle.UpdateLastOdometerDate(true);
            }
            }
        }
        Vehicle vehicle;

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
        protected override void OnSaving()
        {
            base.OnSaving();
            lastUpdateUser = SecuritySystem.CurrentUser.ToString();
            lastUpdateTime = DateTime.Now;
            // A reading with no vehicle is saved without any recomputation.
            if (Vehicle != null)
            {
                Vehicle.UpdateLastOdometer(true);
                Vehicle.UpdateLastOdometerDate(true);
        }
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
